using UnityEngine;

/// <summary>
/// Flies along +x until it is maxLaunchDistance from launchPosition, then stops and waits for
/// targets.
/// </summary>
public class XmitDrone : MonoBehaviour
{
    /// <summary>
    /// Units per second along x; the default holds until SetSpeed is called.
    /// </summary>
    private float movementSpeed = 12f; 
    private bool reachedPoint = false;

    //these are to measure the destination for the drone: Max 15 (probably less)
    public Vector3 launchPosition = new Vector3();
    private float distanceFromPlayer = 0.0f;
    /// <summary>
    /// At the default of 0 the first distance check already passes, so the drone stops on its first
    /// frame unless SetLaunchDistance runs first.
    /// </summary>
    private float maxLaunchDistance = 0.0f;
    
        
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(!reachedPoint)
        {
            Vector3 pos = transform.position;
            // Moves in world x only, so the distance grows at this speed as long as launchPosition
            // lies on the same horizontal line.
            pos.x += Time.deltaTime * movementSpeed;
            transform.position = pos;
            CalculateDistanceFromLaunch();
        }
    }

    public void SetLaunchPosition(Vector3 launchPos)
    {
        launchPosition = launchPos;
    }

    public void SetLaunchDistance(float newMaxLaunchDistance)
    {
        maxLaunchDistance = newMaxLaunchDistance;
    }

    public void SetSpeed(float nSpeed)
    {
        movementSpeed = nSpeed;
    }

    public float GetSpeed()
    {
        return movementSpeed;
    }

    private void CalculateDistanceFromLaunch()
    {
        distanceFromPlayer = Vector3.Distance(transform.position, launchPosition);

        // After this the flag never resets, so the sound plays once and the drone stays still
        // until it is destroyed.
        if(distanceFromPlayer >= maxLaunchDistance)
        {
            //player xmit function will be told...
            reachedPoint = true;
            //xmit drone is ready 
            GameSFXController.instance.PlayXmitDroneReachedDestination(false);
        }
    }

    public bool GetReachedPoint()
    {
        return reachedPoint;
    }

    public void DestoryDrone()
    {
        Destroy(gameObject);
    }
}
