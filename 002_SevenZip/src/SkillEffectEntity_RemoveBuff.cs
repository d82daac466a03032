/*
 * Removes buffs by meta ID when effectValue is nonzero, else by buff type when relativeAttributeID
 * is nonzero; when both are zero nothing happens.
 */
using UnityEngine;

/// <summary>
/// 移除一个debuff状态
/// </summary>
public class SkillEffectEntity_RemoveBuff : SkillEffectEntity 
{
    protected override void activeLogic()
    {
        base.activeLogic();

        if (effect.effectValue != 0)
        {
            master.buffManager.removeAllBuffOfMetaID(effect.effectValue);
        }
        else
        {
            if (effect.relativeAttributeID != 0)
            {
                master.buffManager.removeAllBuffOfType((BuffType)effect.relativeAttributeID);
            }
        }
    }
}
