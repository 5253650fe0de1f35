using UnityEngine;

/// <summary>
/// Follows the player, or the Xmit drone while one is set.
/// </summary>
public class MoveCamera : MonoBehaviour
{
    public GameObject player = null;

    //the drone to follow instead of the player during an xmit move
    private GameObject xmitDrone = null;

    //where the camera sits from what it follows
    public Vector3 offset = new Vector3(0, 0, -10);

    // Update is called once per frame
    void Update()
    {
        GameObject target = xmitDrone != null ? xmitDrone : player;
        transform.position = target.transform.position + offset;
    }

    public void SetXmitDrone(GameObject nDrone)
    {
        xmitDrone = nDrone;
    }

    //let go of the drone and come back to the player
    public void ClearXmitDrone()
    {
        xmitDrone = null;
        transform.position = player.transform.position + offset;
    }
}
