// Replaces NGUI's EventDelegate: a callback (a C# delegate, or a target script and method name) kept in the
// lists that buttons, toggles, inputs and tweens run.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [NonSerialized] Callback mCallback;
    public bool oneShot;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        Engine.Call(mTarget, mMethodName, null, out bool found);
        return found;
    }

    bool Same(Callback call) { return mCallback != null && mCallback.Equals(call); }
    /// <summary>
    /// Comparing with null gives false here, while NGUI's Equals gives true for null when the
    /// delegate holds neither a callback nor a target and method name.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is Callback c) return Same(c);
        if (!(obj is EventDelegate d)) return false;
        if (mCallback != null) return d.Same(mCallback);
        return d.mCallback == null && (object)mTarget == (object)d.mTarget && mMethodName == d.mMethodName;
    }
    public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : (mMethodName ?? "").GetHashCode(); }

    // Runs every delegate of the list; a callback may change the list while it runs. One-shot entries are dropped.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate d = list[i];
            if (d == null) { ++i; continue; }
            // A callback that throws ends the loop here and the exception reaches the caller,
            // while NGUI catches and logs it and goes on with the rest of the list.
            d.Execute();
            if (i >= list.Count) break;
            if (list[i] != d) continue;
            if (d.oneShot) { list.RemoveAt(i); continue; }
            ++i;
        }
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        EventDelegate d = new EventDelegate(callback);
        list.Clear(); list.Add(d);
        return d;
    }
    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear(); list.Add(del);
    }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list) if (d != null && d.Same(callback)) return d;
        EventDelegate n = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(n);
        return n;
    }
    public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev != null && ev.oneShot); }
    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate d in list) if (d != null && d.Equals(ev)) return;
        EventDelegate n = new EventDelegate { mTarget = ev.mTarget, mMethodName = ev.mMethodName, mCallback = ev.mCallback, oneShot = oneShot };
        list.Add(n);
    }
    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i) if (list[i] != null && list[i].Same(callback)) { list.RemoveAt(i); return true; }
        return false;
    }
    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i) if (list[i] != null && list[i].Equals(ev)) { list.RemoveAt(i); return true; }
        return false;
    }
}
