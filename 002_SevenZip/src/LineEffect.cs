/*
 * Draws a two-point line between a source and a hit point, and schedules its game object for
 * destruction one second after Start.
 */
using UnityEngine;

public class LineEffect : MonoBehaviour 
{
    private LineRenderer line;

    private void Start()
    {
        TimedDelayDestroy.delayDestroy(this.gameObject, 1);
    }

    public void setPoints(Vector3 pStart, Vector3 pEnd)
    {
        line = GetComponent<LineRenderer>();
        line.SetVertexCount(2);
        line.SetPosition(0, pStart);
        line.SetPosition(1, pEnd);
    }
}
