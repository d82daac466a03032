/*
 * Builds a display record for one hero skill slot. GetHeroSkillData resolves the slot's level and
 * skill id from the hero's card and metadata. The private constructor then fills in the localized
 * name and icon from the skill prototype. Slots run from 1 to 4, and slot 1 uses the unique skill
 * of the hero's current avatar index.
 */
using UnityEngine;

public class HeroSkillData
{
    public int skillPos;
    public int skillId;
    public int skillLevel;
    public string skillName;
    public string skillIcon;

    private HeroSkillData(int pos, int level, int tSkillId)
    {
        skillPos = pos;
        skillId = tSkillId;
        skillLevel = level;
        SkillMetadata skillMetadata = SkillDataStore.getDataByLevelAndPrototypeID(level, skillId);
        SkillPrototypeMetadata prototypeData = SkillPrototypeDataStore.getDataByID(skillId);
        // When no prototype exists for the id, including the -1 returned for an unknown slot,
        // skillName and skillIcon stay null.
        if (prototypeData != null)
        {
            skillName = Localization.Get(prototypeData.skillNameID.ToString());
            skillIcon = prototypeData.skillIcon;
        }
    }      
    
    public static HeroSkillData GetHeroSkillData(int pos, int heroId)
    {
        // Each helper fetches the hero card on its own, so the card is looked up twice per call.
        return new HeroSkillData(pos, GetSkillLevelByPos(pos, heroId), GetSkillIdByPos(pos, heroId));
    }

    private static int GetSkillLevelByPos(int pos, int heroId)
    {
        HeroCardUnitData unitCard = HeroCardData.getHeroCardUnitData(heroId);
        switch (pos)
        {
            case 1:
                return unitCard.skillLevelData.skill1Level;
            case 2:
                return unitCard.skillLevelData.skill2Level;
            case 3:
                return unitCard.skillLevelData.skill3Level;
            case 4:
                return unitCard.skillLevelData.skill4Level;
            // Any slot outside 1..4 yields level -1, and GetSkillIdByPos matches this with id -1.
            default:
                return -1;
        }
    }

    private static int GetSkillIdByPos(int pos, int heroId)
    {
        HeroCardUnitData unitCard = HeroCardData.getHeroCardUnitData(heroId);
        HeroMetadata heroData = HeroDataStore.getDataByHeroID(heroId);
        switch (pos)
        {
            case 1:
                return HeroDataStore.getUniqueSkillIdOfAvatarIndex(heroData, unitCard.heroBaseData.avatarIndex);
            case 2:
                return HeroDataStore.getSecondSkillIdOfAvatarIndex(heroData, unitCard.heroBaseData.avatarIndex);
            case 3:
                return HeroDataStore.getThirdSkillIdOfAvatarIndex(heroData, unitCard.heroBaseData.avatarIndex);
            case 4:
                return HeroDataStore.getForthSkillIdOfAvatarIndex(heroData, unitCard.heroBaseData.avatarIndex);
            default:
                return -1;
        }
    }
}
