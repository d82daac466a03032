/*
 * Base class for control signs. Subclasses override the empty enter and exit hooks, and a counter
 * is raised and lowered one step at a time, with no bound at either end.
 */
using UnityEngine;

public class HeroControlledSign : MonoBehaviour
{
    private int count;

    public virtual void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        
    }

    public virtual void exitSign(Hero pMaster)
    {

    }

    public int currentCount()
    {
        return this.count;
    }

    public void increaseOnce()
    {
        this.count++;
    }

    public void reduceOnce()
    {
        this.count--;
    }
}
