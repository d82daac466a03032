// Replaces the FingerGestures plug-in: the global gesture events the game listens to. There is no touch device, so
// the host delivers each gesture through the Raise... methods, which fire the events to the game's handlers.
using System;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    public enum SwipeDirection { Right, Left, Up, Down }

    public delegate void SwipeEventHandler(Vector2 startPos, SwipeDirection direction, float velocity);
    public delegate void TapEventHandler(Vector2 fingerPos, int tapCount);
    public delegate void DragBeginEventHandler(Vector2 fingerPos, Vector2 startPos);
    public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);
    public delegate void DragEndEventHandler(Vector2 fingerPos);
    public delegate void PinchMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);

    public static event SwipeEventHandler OnSwipe;
    public static event TapEventHandler OnTap;
    public static event DragBeginEventHandler OnDragBegin;
    public static event DragMoveEventHandler OnDragMove;
    public static event DragEndEventHandler OnDragEnd;
    public static event PinchMoveEventHandler OnPinchMove;

    // ---- host entry points: the host's way to deliver a gesture (screen positions in pixels) ----

    public static void RaiseSwipe(Vector2 startPos, SwipeDirection direction, float velocity) { Fire(OnSwipe, startPos, direction, velocity); }
    public static void RaiseTap(Vector2 fingerPos, int tapCount = 1) { Fire(OnTap, fingerPos, tapCount); }
    public static void RaiseDragBegin(Vector2 fingerPos, Vector2 startPos) { Fire(OnDragBegin, fingerPos, startPos); }
    public static void RaiseDragMove(Vector2 fingerPos, Vector2 delta) { Fire(OnDragMove, fingerPos, delta); }
    public static void RaiseDragEnd(Vector2 fingerPos) { Fire(OnDragEnd, fingerPos); }
    public static void RaisePinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta) { Fire(OnPinchMove, fingerPos1, fingerPos2, delta); }

    // Each handler runs in turn; one that throws is logged, as Unity logs a script's exception, and the rest still run.
    static void Fire(Delegate handlers, params object[] args)
    {
        if (handlers == null) return;
        foreach (Delegate h in handlers.GetInvocationList())
        {
            try { h.DynamicInvoke(args); }
            catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }
    }
}
