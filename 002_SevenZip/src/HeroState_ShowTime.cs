/*
 * Runs a hero's unique skill. Entry cancels the current skill, spends all MP, clears Vigorous,
 * calls showStart and liberates the unique skill. Each showStart is matched by one showOver, sent
 * when a focusable hero loses focus or else on exit. When liberating ends, the hero goes to Stay
 * or Move depending on whether a target is in its attack area.
 */
using UnityEngine;

public class HeroState_ShowTime : BaseState<Hero>
{
    private bool hasStarted;
    private bool hasFocus;
    /// <summary>
    /// Records that showOver has already been sent, so exitState does not send it a second time.
    /// </summary>
    private bool isPairFinish;

    public override void enterState(Hero pStateEnt)
    {
        hasStarted = false;
        hasFocus = false;

        pStateEnt.skillManager.repealCurrentSkill();
        pStateEnt.changeMP(-pStateEnt.property.maxMp, false);
        pStateEnt.Vigorous = false;
        pStateEnt.timeManager.showStart();
        pStateEnt.skillManager.liberateUniqueSkill();

        hasStarted = true;

        // Only heroes that are focusable at entry watch for loss of focus.
        hasFocus = pStateEnt.isFocusable;
        isPairFinish = false;
    }

    public override void executeState(Hero pStateEnt)
    {
        if (hasFocus)
        {
            if (!pStateEnt.isInFocus)
            {
                hasFocus = false;
                isPairFinish = true;
                
                pStateEnt.timeManager.showOver();
            }
        }

        // Waits for the unique skill to stop liberating before choosing the next state, once per
        // entry.
        if (hasStarted && !pStateEnt.skillManager.isLiberating)
        {
            hasStarted = false;
            if (pStateEnt.hasTargetInAttackArea())
            {
                pStateEnt.stateManager.changeState(HeroStateType.Stay);
            }
            else
            {
                pStateEnt.stateManager.changeState(HeroStateType.Move);
            }
        }
    }

    public override void exitState(Hero pStateEnt)
    {
        if (!isPairFinish)
        {
            isPairFinish = true;
            pStateEnt.timeManager.showOver();
        }
    }
}
