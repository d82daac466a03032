/// <summary>
/// Shows the hero with the Invisible material from enterSign until exitSign restores the Normal
/// one.
/// </summary>
public class HeroControlledSign_Nihility : HeroControlledSign
{
    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        pMaster.changeMat(HeroMaterialType.Invisible);
    }

    public override void exitSign(Hero pMaster)
    {
        pMaster.changeMat(HeroMaterialType.Normal);
    }
}
