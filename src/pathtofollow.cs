/*
 * Moves this object toward the current waypoint of followPath at speed units per second while
 * turning smoothly toward it. It advances to the next waypoint when within reachDistance and loops
 * back to the first after the last.
 */
using UnityEngine;

public class pathtofollow : MonoBehaviour
{
    public pathHolderScript followPath;
    public int CurrentWayPointID;
    public string pathName;

    private Vector3 lastPosition;
    private Vector3 currentPosition;

    public float speed = 5f;

    private float reachDistance = 1f;

    public float rotationSpeed = 5f;
    // Start is called before the first frame update
    void Start()
    {
        lastPosition = transform.position;   
    }

    // Update is called once per frame
    void Update()
    {
        // The distance is taken before this frame's move, so the arrival check uses the position
        // from the start of the frame.
        float distance = Vector3.Distance(followPath.path_objs[CurrentWayPointID].position, transform.position);
        transform.position = Vector3.MoveTowards(transform.position, followPath.path_objs[CurrentWayPointID].position, Time.deltaTime * speed);

        var rotation = Quaternion.LookRotation(followPath.path_objs[CurrentWayPointID].position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);
        if (distance <= reachDistance)
        {
            CurrentWayPointID++;
        }

        // Wrapping to 0 makes the route a closed loop: with 3 waypoints, ID 2 advances to 3 and
        // then resets to 0.
        if(CurrentWayPointID >= followPath.path_objs.Count)
        {
            CurrentWayPointID = 0;
        }

    }
}
