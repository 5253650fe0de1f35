using UnityEngine;

/// <summary>
/// Sits on an invisible hitbox and turns a click into a target point while the game is in Xmit
/// mode.
/// </summary>
public class XmitMovementInputReturn : MonoBehaviour
{
    private GameMode gameMode;

    //This script is attached to the cube objects, which are the invisible hitboxes. For each cube, collect the input touch x and y, and render to the prefab. then send the 
    //x and y to the selection... only one point will be sent... 

    //input locations
    private float inputX = 0;
    private float inputY = 0;

    //assets that will be things that get created as XmitMoveLocation
    public GameObject pointPrefab = null;

    //hold the points created
    public GameObject xmitMovementPointHolder = null;

    //The xmitmove script to advance the points established.
    public XmitMove xmitMove = null;

    // Start is called before the first frame update
    void Start()
    {
        gameMode = GameMode.instance;
    }

    private void OnMouseOver()
    {
        if(gameMode.mode == GameMode.GMode.Xmit)
        {
            if (xmitMove.GetDrone() != null)
            {
                // Taps only count once the drone has stopped, so the player cannot pick targets
                // while it is still flying.
                if (xmitMove.GetDrone().GetComponent<XmitDrone>().GetReachedPoint())
                {
                    //three beacons and the isdrone variable will be set to false, so the xmit move can start.
                    if (!xmitMove.GetMaxXmitActionsSet())
                    {
                        // OnMouseOver runs every frame while the pointer is over the box;
                        // GetMouseButtonDown makes each press add only one point.
                        if (Input.GetMouseButtonDown(0))
                        {
                            //Cast a ray from mouse position
                            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                                Debug.DrawRay(ray.origin, ray.direction * 10000000, Color.green, 10);
                            RaycastHit hit;

                            //Hit -- from touch input
                            if (Physics.Raycast(ray, out hit, 100000000))
                            {
                                // Only x and y are logged; the point itself uses the full hit
                                // position, including z on the hitbox surface.
                                inputX = hit.point.x;
                                inputY = hit.point.y;

                                Debug.Log("Mouse Click at location: (X:" + inputX + " Y:" + inputY + ")");

                                //instant 
                                GameObject tempPoint = Instantiate(pointPrefab, hit.point, Quaternion.identity);

                                //hold in the holder
                                tempPoint.transform.SetParent(xmitMovementPointHolder.transform);

                                //send data to the selector... and return... this could be a lot so only do it after the points will reach max!
                                xmitMove.AddXmitMoveToList(tempPoint);
                                // Plays after the list update, so the third tap plays both the
                                // complete sound and this one.
                                GameSFXController.instance.PlayXmitLocationSelectionSFX(false);
                            }
                        }
                    }
                }
            }
        }
    }
}
