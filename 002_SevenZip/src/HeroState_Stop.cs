/*
 * Holds a hero, with its current skill cancelled, until the signs that disable it are gone, then
 * releases it to Stay.
 */
using UnityEngine;

public class HeroState_Stop : BaseState<Hero>
{
    public override void enterState(Hero pStateEnt)
    {
        pStateEnt.skillManager.repealCurrentSkill();
    }

    public override void executeState(Hero pStateEnt)
    {
        // FloatUp or Throwed keeps the hero in Stop whatever other signs it holds.
        if (pStateEnt.signManager.hasControlledSign(HeroControlledSignType.FloatUp) ||
            pStateEnt.signManager.hasControlledSign(HeroControlledSignType.Throwed))
        {
            return;
        }

        // Release needs Dizzy, Frozen and Petrified all to be absent.
        if (!pStateEnt.signManager.hasControlledSign(HeroControlledSignType.Dizzy) &&
           !pStateEnt.signManager.hasControlledSign(HeroControlledSignType.Frozen) &&
           !pStateEnt.signManager.hasControlledSign(HeroControlledSignType.Petrified))
        {
            pStateEnt.stateManager.changeState(HeroStateType.Stay);
        }
    }

    public override void exitState(Hero pStateEnt)
    {

    }
}
