/// <summary>
/// Shuts down a dying hero's activity, lets any on-death skill play, then moves it to Dead. A
/// shapeshifted form instead calls returnShape on its original and stops there. On the first
/// executeState the Dead trigger decides what happens. HasNoAnimation waits 0.5 before dying.
/// HasAnimation runs the base skill and dies when it ends, or at once if it fails to start. Any
/// other result dies immediately.
/// </summary>
public class HeroState_LastWords : BaseState<Hero>
{
    /// <summary>
    /// Kept so the parameterless startDie can reach the hero.
    /// </summary>
    private Hero master;

    private bool hasReady;
    private bool hasLastShot;

    public override void enterState(Hero pStateEnt)
    {
        hasLastShot = false;

        master = pStateEnt;

        pStateEnt.unlockTarget();
        pStateEnt.timeManager.resumeHero();
        pStateEnt.timeManager.stopTimer();
        pStateEnt.skillManager.repealCurrentSkill();
        pStateEnt.skillManager.resetLiberator();
        pStateEnt.stopPersistentCure();

        // Returns before hasReady is set, so executeState does nothing further for a shaped form.
        if (master.isShaped)
        {
            master.originalShape.returnShape();
            return;
        }

        hasReady = true;
    }

    public override void executeState(Hero pStateEnt)
    {
        if (hasReady)
        {
            hasReady = false;

            SkillAnimationType deathFlag = pStateEnt.skillManager.triggerSkill(SkillTriggerType.Dead, null);
            if (deathFlag == SkillAnimationType.HasNoAnimation)
            {
                TimedDelayCall.startCalling(this.gameObject, 0.5f, startDie);
            }
            else if (deathFlag == SkillAnimationType.HasAnimation)
            {
                // The result says whether a last shot started; false leads straight to Dead.
                hasLastShot = pStateEnt.skillManager.liberateBaseSkill();

                if (!hasLastShot)
                {
                    startDie();
                }
            }
            else
            {
                startDie();
            }
        }

        // Death waits until the last shot stops liberating.
        if (hasLastShot && !pStateEnt.skillManager.isLiberating)
        {
            hasLastShot = false;

            startDie();
        }
    }

    public override void exitState(Hero pStateEnt)
    {
        // Cancels a pending startDie, so a hero that leaves this state is not later forced into
        // Dead.
        TimedDelayCall.stopCalling(this.gameObject, startDie);
    }

    void startDie()
    {
        master.stateManager.changeState(HeroStateType.Dead);
    }
}
