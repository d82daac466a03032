/*
 * Walks a newly placed hero forward for a fixed entrance period, then lets it show its normal
 * skill once if one is ready before handing over to Move. enterState resets timer, cure and
 * liberator, turns the hero toward its group forward, and schedules markEntered with a 2.5 delay.
 * Until markEntered runs, each executeState walks the hero along the group forward; friendly
 * heroes are also steered toward their judgeLine. Afterwards the hero either liberates the ready
 * normal skill and waits for it to finish, or goes to Move at once.
 */
using UnityEngine;

public class HeroState_Born : BaseState<Hero>
{
    private bool hasEntered;
    private bool hasShowed;

    public override void enterState(Hero pStateEnt)
    {
        hasEntered = false;
        hasShowed = false;

        pStateEnt.timeManager.startTimer();
        pStateEnt.startPersistentCure();
        pStateEnt.skillManager.resetLiberator();
        pStateEnt.actionManager.stand();

        // One step along the group forward with y set to 0, so LookTo turns the hero level when it
        // stands at height 0.
        Vector3 dest = pStateEnt.transform.position + Singleton<HeroManager>.Instance.getHeroForwardOfGroup(pStateEnt.myGroup);
        dest.y = 0;
        iTween.LookTo(pStateEnt.gameObject, dest, 0.5f);

        // markEntered is the only thing that ends the walking phase; exitState cancels it if the
        // state is left early.
        TimedDelayCall.startCalling(this.gameObject, 2.5f, markEntered);
    }

    public override void executeState(Hero pStateEnt)
    {
        if (!hasEntered)
        {
            pStateEnt.actionManager.walk();

            Vector3 destPosition = pStateEnt.transform.position + Singleton<HeroManager>.Instance.getHeroForwardOfGroup(pStateEnt.myGroup);

            // Friendly heroes also drift toward the point judgeLine units along world right. An
            // offset with sqrMagnitude of 0.01 or less (a length of 0.1) adds nothing, so a hero
            // already on the line is not pulled.
            if (pStateEnt.myGroup == HeroGroup.Friend)
            {
                Vector3 destLinePosition = Singleton<GameStateManager>.Instance.getWorldRight() * pStateEnt.judgeLine;
                Vector3 curLinePosition = Singleton<GameStateManager>.Instance.getProjectOnWorldRight(pStateEnt.transform.position);
                Vector3 lineOffset = destLinePosition - curLinePosition;
                if (lineOffset.sqrMagnitude > 0.01f)
                {
                    // Adds a unit vector, so forward (0,0,1) plus an offset straight to the right
                    // gives a diagonal heading of (1,0,1).
                    destPosition += lineOffset.normalized;
                }
            }

            destPosition.y = 0;
            // Normalizing keeps the step at speed × timeDelta, whatever the distance to
            // destPosition.
            pStateEnt.transform.Translate((destPosition - pStateEnt.transform.position).normalized * pStateEnt.property.speed * pStateEnt.timeManager.timeDelta(), Space.World);
        }

        // If no normal skill is ready once the entrance ends, the show is skipped and the hero
        // moves at once.
        if (hasEntered && !hasShowed)
        {
            if (pStateEnt.skillManager.hasReadyNormalSkill())
            {
                hasShowed = true;
                pStateEnt.skillManager.liberateNormalSkill();
            }
            else
            {
                pStateEnt.stateManager.changeState(HeroStateType.Move);
            }
        }

        // Move is requested once the normal skill started above has stopped liberating.
        if (hasShowed && !pStateEnt.skillManager.isLiberating)
        {
            pStateEnt.stateManager.changeState(HeroStateType.Move);
        }
    }

    public override void exitState(Hero pStateEnt)
    {
        TimedDelayCall.stopCalling(this.gameObject, markEntered);
    }

    void markEntered()
    {
        hasEntered = true;
    }
}
