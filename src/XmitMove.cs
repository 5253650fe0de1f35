using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs one warp sequence: after a hang delay it moves through three tapped points and then the
/// drone, and finally destroys them all.
/// </summary>
public class XmitMove : MonoBehaviour
{
    private GameMode gameMode;

    //the points to travel to
    private List<GameObject> xmitMoveLocations = new List<GameObject>();

    //keep track of which point is being visited at which time
    private int currentXmitAction = 0;
    /// <summary>
    /// The count 3 in AddXmitMoveToList decides when the sequence starts; this field is not read.
    /// </summary>
    private int maxXmitActions = 3;

    private bool maxXmitActionsSet = false;

    //the drone info for this move set:
    private GameObject drone = null;

    //A Transform for the current destination:
    private Transform currentDestination = null;

    //how close to drone gets to currentDestination
    private float howCloseToDestination = 0;

    /// <summary>
    /// Arrival radius; it must stay above 0, because the lerp only gets near the target and may
    /// never reach it exactly.
    /// </summary>
    public float AcceptableCloseDistance = 1.0f;
    public float xmitWarpSpeed = 10.0f;

    //the camera follows the drone
    public GameObject cam = null;

    //TimerFor start time
    private float currentTimer = 0.0f;
    public float hangTimerLength = 2.5f;
    private bool hangComplete = false;

    // Start is called before the first frame update
    void Start()
    {
        gameMode = GameMode.instance;
    }

    // Update is called once per frame
    void Update()
    {
        if(maxXmitActionsSet)
        {
            XmitMoveAction();
        }
    }

    public void AddXmitMoveToList(GameObject xmitMoveLocation)
    {
        xmitMoveLocations.Add(xmitMoveLocation);

        // On the third point the drone is added as the final stop, giving four stops; later points
        // would be ignored because input is blocked once the flag is set.
        if(xmitMoveLocations.Count == 3)
        {
            xmitMoveLocations.Add(drone);
            maxXmitActionsSet = true;
            hangComplete = false;
            GameSFXController.instance.PlayXmitCompleteSFX(false);
        }
    }

    //wherever the drone that was launched, it will process to each location until the end
    private void XmitMoveAction()
    {
        //no immediate movement, there is a relative delay
        if (currentTimer < hangTimerLength)
        {
            // Scaled time, so pausing also stretches the hang delay.
            currentTimer += Time.deltaTime;
            if (currentTimer >= hangTimerLength)
            {
                hangComplete = true;
            }
        }

        if (hangComplete)
        {
            //current destination is the selected point UNLESS its null
            if (currentDestination == null)
            {
                // A null destination means a new sequence, so it restarts at the first point.
                currentXmitAction = 0;
                currentDestination = xmitMoveLocations[currentXmitAction].transform;
            }

            //howCloseToDestination check
            howCloseToDestination = Vector3.Distance(transform.position, currentDestination.position);

            // Each frame either steps to the next target or moves, never both, so arrival is
            // checked against the position from the last frame.
            if (howCloseToDestination <= AcceptableCloseDistance)
            {
                //do the next move
                GameSFXController.instance.PlayXmitLocationReachedSFX(false);
                currentXmitAction++;
                // Count includes the drone, so this fires when the drone is reached.
                if (currentXmitAction == xmitMoveLocations.Count)
                {
                    Debug.Log("Xmit Move Action Complete");
                    //Cleanup
                    CleanUpXmitMove();
                    //Done.
                }
                else
                {
                    //set to next destination
                    currentDestination = xmitMoveLocations[currentXmitAction].transform;
                }
            }
            else
            {
                //lerp to the next point
                transform.position = Vector3.LerpUnclamped(transform.position, currentDestination.position, xmitWarpSpeed * Time.deltaTime);
                
            }
        }


    }

    //set and get the drone for this Move set.
    public void SetDrone(GameObject nDrone)
    {
        drone = nDrone;
    }

    public GameObject GetDrone()
    {
        return drone;
    }

    //get the state of maxXmitActionsSett
    public bool GetMaxXmitActionsSet()
    {
        return maxXmitActionsSet;
    }

    //cleanup all stuff related to this move ser
    private void CleanUpXmitMove()
    {
        //get rid of all the destinations/points inside the move set that were destination points
        foreach (GameObject go in xmitMoveLocations)
        {
            // The drone is in this list too, so it is destroyed here as well as through
            // DestoryDrone just below.
            Destroy(go);
        }

        currentDestination = null;
        xmitMoveLocations.Clear();
        maxXmitActionsSet = false;
        currentXmitAction = 0;
        // Requires a drone with XmitDrone; SetDrone must have been called before the third point
        // arrives.
        drone.GetComponent<XmitDrone>().DestoryDrone();
        drone = null;
        //bring camera back to player and unlock the can from xmit drone
        cam.GetComponent<MoveCamera>().ClearXmitDrone();
        //the sequence is over, so leave xmit mode; a player who died meanwhile stays dead
        if(gameMode.mode == GameMode.GMode.Xmit)
        {
            gameMode.mode = GameMode.GMode.Normal;
        }

        //for start delay
        hangComplete = false;
        // Resetting both allows the next sequence to start with a full hang delay.
        currentTimer = 0.0f;
    }
}
