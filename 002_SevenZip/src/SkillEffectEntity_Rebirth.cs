/*
 * Puts the target into the Rebirth state; the base class lets this effect reach dead heroes.
 */
using UnityEngine;

public class SkillEffectEntity_Rebirth : SkillEffectEntity 
{
    protected override void activeLogic()
    {
        base.activeLogic();

        master.stateManager.changeState(HeroStateType.Rebirth);
    }
}
