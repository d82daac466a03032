/*
 * Collects the Transforms under this object into the static waypoints array that FlyCam reads, and
 * draws them as gizmos in the editor.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour {

    /// <summary>
    /// Because it is static, it holds whichever list was gathered last, by Awake or OnDrawGizmos.
    /// </summary>
    public static Transform[] waypoints;
    public Color WaypointsColor = new Color(1,0,0,1);
    public bool draw = true;

    void Awake()
    {
        // Includes this object's own Transform along with its children's.
        waypoints = gameObject.GetComponentsInChildren<Transform>();
    }

    void OnDrawGizmos()
    {
        if (draw)
        {
            waypoints = gameObject.GetComponentsInChildren<Transform>();

            foreach (Transform waypoint in waypoints)
            {
                Gizmos.color = WaypointsColor;
                // Each point gets a solid sphere of radius 1 inside a wire sphere of radius 6.
                Gizmos.DrawSphere(waypoint.position, 1);
                Gizmos.color = WaypointsColor;
                Gizmos.DrawWireSphere(waypoint.position, 6);
            }
        }
    }
}
