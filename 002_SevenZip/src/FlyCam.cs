/*
 * Flies this object along the static waypoint list that WaypointCam fills. Each frame it turns
 * toward the current waypoint and moves forward at a fixed speed. When it comes within
 * magnitudeMax of that waypoint, it moves on to the next one, and after the last it wraps back to
 * the first. Because the rotation eases in through Slerp, the object follows curves toward each
 * waypoint rather than snapping to face it.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour {

    int currentWaypoint=0;
    public float rotateSpeed = 1;
    public float moveSpeed = 10;
    public float magnitudeMax=10;

    // Update is called once per frame
    void Update()
    {
        // Does nothing while the waypoint array is empty.
        if (WaypointCam.waypoints.Length > 0)
        {
            // diff is the target in this object's local space, and only its length is used, in the
            // arrival check below.
            Vector3 diff = transform.InverseTransformPoint(new Vector3(WaypointCam.waypoints[currentWaypoint].position.x, WaypointCam.waypoints[currentWaypoint].position.y, WaypointCam.waypoints[currentWaypoint].position.z));
            Vector3 d = new Vector3(WaypointCam.waypoints[currentWaypoint].position.x, WaypointCam.waypoints[currentWaypoint].position.y, WaypointCam.waypoints[currentWaypoint].position.z);
            Quaternion rotation = Quaternion.LookRotation(d - transform.position);


            // The Slerp factor is deltaTime*rotateSpeed: at 60 fps with rotateSpeed 1, each frame
            // closes about 1/60 of the remaining angle.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotateSpeed);

            Vector3 forward = transform.TransformDirection(Vector3.forward);
            // Moves along its own facing, not straight at the target, so the path bends while it
            // turns; with moveSpeed 10 it covers 10 units per second.
            transform.position += forward * moveSpeed*Time.deltaTime;

            if (diff.magnitude < magnitudeMax)
            {
                currentWaypoint ++;

                // Wraps to zero after the last waypoint, so the route loops.
                if (currentWaypoint >= WaypointCam.waypoints.Length)
                {
                    currentWaypoint = 0;
                }
            }
        }
    }
}
