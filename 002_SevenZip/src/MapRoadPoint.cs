/*
 * Tags a map object with the road point type set in the inspector.
 */
using UnityEngine;

public class MapRoadPoint : MonoBehaviour 
{
    public RoadPointType pointType;
}
