/*
 * Gives a Unity script instance methods that pass each call unchanged to the static NotifyManager,
 * so all scripts share one event table.
 */
using UnityEngine;

/// <summary>
/// A script that hears and raises NotifyManager events.
/// </summary>
public class MonoNotifier : MonoBehaviour
{
    public void AddEventHandler(string pEventName, NotifyManager.StandardDelegate pHandler)
    {
        NotifyManager.AddEventHandler(pEventName, pHandler);
    }

    public void RemoveEventHandler(string pEventName, NotifyManager.StandardDelegate pHandler)
    {
        NotifyManager.RemoveEventHandler(pEventName, pHandler);
    }

    /// <summary>
    /// Handlers run at once, before this call returns.
    /// </summary>
    public void RaiseEvent(string pEventName, params object[] args)
    {
        NotifyManager.RaiseEvent(pEventName, args);
    }
}
