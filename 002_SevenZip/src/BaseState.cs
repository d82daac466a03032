using UnityEngine;

/// <summary>
/// One state of an entity's state machine: entered, run each frame, then exited.
/// </summary>
public class BaseState<T> : MonoBehaviour
{
    public virtual void enterState(T pStateEnt)
    {
    }

    public virtual void executeState(T pStateEnt)
    {
    }

    public virtual void exitState(T pStateEnt)
    {
    }
}
