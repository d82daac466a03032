// Replaces the SWP TimeWarp plug-in's timed iTween: a time-group member that runs the iTween tweens on its object
// on its clock (they stop while it or its group is paused, and follow the group's time scale).
using UnityEngine;

public class SWP_TimediTween : SWP_InternalTimedGameObject
{
    protected override void ApplyTimeFactor()
    {
        float f = TimeFactor();
        foreach (iTween t in GetComponents<iTween>()) t.timeScale = f;
    }
}
