/*
 * Stores one multicast delegate per event name in a static dictionary shared by the whole program;
 * adding combines onto it, removing deletes the entry once the chain is empty, and raising invokes
 * the chain synchronously.
 */
using System.Collections.Generic;

/// <summary>
/// Named events: handlers are added and removed by event name, and RaiseEvent calls each handler
/// of that name with the arguments given.
/// </summary>
public static class NotifyManager
{
    public delegate void StandardDelegate(params object[] args);

    private static Dictionary<string, StandardDelegate> eventDic = new Dictionary<string, StandardDelegate>();

    public static void AddEventHandler(string pEventName, StandardDelegate pHandler)
    {
        StandardDelegate tHandlers;
        // A name not yet present leaves tHandlers null, and null plus a handler is just that
        // handler.
        eventDic.TryGetValue(pEventName, out tHandlers);
        eventDic[pEventName] = tHandlers + pHandler;
    }

    public static void RemoveEventHandler(string pEventName, StandardDelegate pHandler)
    {
        StandardDelegate tHandlers;
        if (eventDic.TryGetValue(pEventName, out tHandlers))
        {
            // Delegate subtraction takes off the last matching occurrence, so a handler added
            // twice must be removed twice.
            tHandlers -= pHandler;
            if (tHandlers == null)
            {
                eventDic.Remove(pEventName);
            }
            else
            {
                eventDic[pEventName] = tHandlers;
            }
        }
    }

    public static void RaiseEvent(string pEventName, params object[] args)
    {
        StandardDelegate tHandlers;
        if (eventDic.TryGetValue(pEventName, out tHandlers))
        {
            tHandlers(args);
        }
    }

    public static void clearAllEvent()
    {
        eventDic.Clear();
    }
}
