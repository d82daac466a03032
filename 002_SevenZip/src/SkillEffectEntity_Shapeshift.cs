/*
 * Applies the shapeshift as the buff identified by effectValue, the same call AddBuff makes.
 */
using UnityEngine;

public class SkillEffectEntity_Shapeshift : SkillEffectEntity 
{
    protected override void activeLogic()
    {
        base.activeLogic();

        master.buffManager.addABuff(effect.effectValue, attackSkill, effect);
    }
}
