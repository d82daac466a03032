// Replaces the SWP TimeWarp plug-in's time group controller: a numbered group whose members' clocks it pauses,
// resumes and scales (each member reads its delta time through its group).
using System.Collections.Generic;
using UnityEngine;

public class SWP_TimeGroupController : MonoBehaviour
{
    public int GroupID;
    [SerializeField] float groupTimeScale = 1f;
    [SerializeField] bool groupPaused;

    /// <summary>How fast the members' clocks run against game time: 0 while the group is paused.</summary>
    public float TimeFactor() { return groupPaused ? 0f : groupTimeScale; }

    /// <summary>Pauses each listed member except the one given.</summary>
    public void pauseList(List<SWP_InternalTimedGameObject> members, SWP_InternalTimedGameObject except = null)
    {
        foreach (SWP_InternalTimedGameObject m in members.ToArray()) if (m != null && m != except) m.setPause();
    }

    /// <summary>Resumes each listed member except the one given.</summary>
    public void resumeList(List<SWP_InternalTimedGameObject> members, SWP_InternalTimedGameObject except = null)
    {
        foreach (SWP_InternalTimedGameObject m in members.ToArray()) if (m != null && m != except) m.setResume();
    }

    /// <summary>The live group with this ID, or null.</summary>
    public static SWP_TimeGroupController Find(int groupID)
    {
        foreach (SWP_TimeGroupController g in FindObjectsOfType<SWP_TimeGroupController>()) if (g.GroupID == groupID) return g;
        return null;
    }
}
