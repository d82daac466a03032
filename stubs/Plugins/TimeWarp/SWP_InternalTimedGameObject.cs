// Replaces the SWP TimeWarp plug-in's base of timed objects: a member of a time group that can be paused on its own
// and reads its delta time scaled by its group (SWP_TimedGameObject and SWP_TimediTween derive from it).
using System;
using UnityEngine;

public class SWP_InternalTimedGameObject : MonoBehaviour
{
    public int ControllerGroupID;
    public SWP_TimeGroupController TimeGroupController;
    [SerializeField] bool paused;
    [NonSerialized] int lookupFrame = -1;

    public virtual void setPause() { paused = true; ApplyTimeFactor(); }
    public virtual void setResume() { paused = false; ApplyTimeFactor(); }

    /// <summary>The group this object follows: the one set, else the live group of ControllerGroupID.</summary>
    public SWP_TimeGroupController Group
    {
        get
        {
            if (TimeGroupController == null && lookupFrame != Time.frameCount)
            {
                lookupFrame = Time.frameCount;
                TimeGroupController = SWP_TimeGroupController.Find(ControllerGroupID);
            }
            return TimeGroupController;
        }
    }

    /// <summary>How fast this object's clock runs against game time: 0 while it or its group is paused.</summary>
    public float TimeFactor()
    {
        if (paused) return 0f;
        SWP_TimeGroupController g = Group;
        return g == null ? 1f : g.TimeFactor();
    }

    /// <summary>This frame's delta time on this object's clock.</summary>
    public float TimedDeltaTime() { return Time.deltaTime * TimeFactor(); }

    /// <summary>Brings what this object drives in line with its clock; called on pause, resume and every frame.</summary>
    protected virtual void ApplyTimeFactor() { }

    protected virtual void Update() { ApplyTimeFactor(); }
}
