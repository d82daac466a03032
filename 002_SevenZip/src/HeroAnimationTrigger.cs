/*
 * Relays named moments of a hero's animation, such as skill stages, death and rebirth, as C#
 * events that other components subscribe to. Each private method raises its event only when it has
 * subscribers. Unity animation events can call parameterless methods like these by name.
 */
using UnityEngine;

public class HeroAnimationTrigger : MonoBehaviour
{
    public event EventWithNoArgs skillAniBeginEvent;
    public event EventWithNoArgs skillAniReadyEvent;
    public event EventWithNoArgs skillAniActiveEvent;
    public event EventWithNoArgs skillAniOverEvent;
    public event EventWithNoArgs heroDieEvent;
    public event EventWithNoArgs heroRebirthEvent;

    private void skillAniBegin()
    {
        if (skillAniBeginEvent != null)
        {
            skillAniBeginEvent();
        }
    }

    private void skillAniReady()
    {
        if (skillAniReadyEvent != null)
        {
            skillAniReadyEvent();
        }
    }

    private void skillAniActive()
    {
        if (skillAniActiveEvent != null)
        {
            skillAniActiveEvent();
        }
    }

    private void skillAniOver()
    {
        if (skillAniOverEvent != null)
        {
            skillAniOverEvent();
        }
    }

    private void heroDie()
    {
        if (heroDieEvent != null)
        {
            heroDieEvent();
        }
    }

    private void heroRebirth()
    {
        if (heroRebirthEvent != null)
        {
            heroRebirthEvent();
        }
    }
}
