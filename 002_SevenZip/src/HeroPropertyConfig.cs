/*
 * Carries the inputs that HeroProperty.initProperty reads. Four static factories build it from a
 * hero card, a monster table row, an existing HeroProperty, or just a hero id at base level. The
 * two equipment lists are parallel, one sagecraft level per equipment id. They stay null unless a
 * factory assigns them, and this includes the early returns on null input.
 */
using System.Collections.Generic;

public class HeroPropertyConfig
{
    public int heroID;
    public int heroLevel = 1;
    public int heroStar;
    public int heroQuality;
    public int heroColor;
    public int heroAvatarIndex;

    public int uniqueSkillLevel = 1;
    public int secondSkillLevel = 1;
    public int thirdSkillLevel = 1;
    public int forthSkillLevel = 1;
    public List<int> equipmentIDs;
    public List<int> equipSagecraftLevels;

    public HeroPropertyConfig()
    {
    }

    /// <summary>
    /// Skill levels are clamped to 0 through 10, so 12 becomes 10.
    /// </summary>
    public static HeroPropertyConfig configFromHeroCard(HeroCardUnitData pHeroCard)
    {
        HeroPropertyConfig heroConfig = new HeroPropertyConfig();
        if (pHeroCard == null)
        {
            return heroConfig;
        }

        heroConfig.heroID = pHeroCard.heroBaseData.heroId;
        heroConfig.heroAvatarIndex = pHeroCard.heroBaseData.avatarIndex;
        heroConfig.heroLevel = pHeroCard.heroBaseData.heroLevel;
        heroConfig.heroStar = pHeroCard.heroBaseData.star;
        heroConfig.heroQuality = pHeroCard.heroBaseData.quality;
        heroConfig.heroColor = Formulas.getColor(heroConfig.heroQuality);

        heroConfig.uniqueSkillLevel = UnityEngine.Mathf.Clamp(pHeroCard.skillLevelData.skill1Level, 0, 10);
        heroConfig.secondSkillLevel = UnityEngine.Mathf.Clamp(pHeroCard.skillLevelData.skill2Level, 0, 10);
        heroConfig.thirdSkillLevel = UnityEngine.Mathf.Clamp(pHeroCard.skillLevelData.skill3Level, 0, 10);
        heroConfig.forthSkillLevel = UnityEngine.Mathf.Clamp(pHeroCard.skillLevelData.skill4Level, 0, 10);

        HeroMetadata heroData = HeroDataStore.getDataByHeroID(heroConfig.heroID);
        // Uses the scheme for the current quality only. HeroProperty adds the schemes of lower
        // qualities on its own, as fully worn.
        EquipSchemeMetadata scheme = EquipSchemeDataStore.getData(heroData.equipmentStrategyIDs[heroConfig.heroQuality]);
        heroConfig.equipmentIDs = new List<int>();
        heroConfig.equipSagecraftLevels = new List<int>();
        // Each equipped slot adds its scheme item and that slot's sagecraft level together, which
        // keeps the two lists aligned. Empty slots are skipped. Example: with slots 1 and 4
        // equipped, equipmentIDs is [equipment1ID, equipment4ID].
        if (pHeroCard.bEquipedByPos(1))
        {
            heroConfig.equipmentIDs.Add(scheme.equipment1ID);
            heroConfig.equipSagecraftLevels.Add(pHeroCard.getEquipSagecraftLevelByPos(1));
        }

        if (pHeroCard.bEquipedByPos(2))
        {
            heroConfig.equipmentIDs.Add(scheme.equipment2ID);
            heroConfig.equipSagecraftLevels.Add(pHeroCard.getEquipSagecraftLevelByPos(2));
        }

        if (pHeroCard.bEquipedByPos(3))
        {
            heroConfig.equipmentIDs.Add(scheme.equipment3ID);
            heroConfig.equipSagecraftLevels.Add(pHeroCard.getEquipSagecraftLevelByPos(3));
        }

        if (pHeroCard.bEquipedByPos(4))
        {
            heroConfig.equipmentIDs.Add(scheme.equipment4ID);
            heroConfig.equipSagecraftLevels.Add(pHeroCard.getEquipSagecraftLevelByPos(4));
        }

        if (pHeroCard.bEquipedByPos(5))
        {
            heroConfig.equipmentIDs.Add(scheme.equipment5ID);
            heroConfig.equipSagecraftLevels.Add(pHeroCard.getEquipSagecraftLevelByPos(5));
        }
        
        if (pHeroCard.bEquipedByPos(6))
        {
            heroConfig.equipmentIDs.Add(scheme.equipment6ID);
            heroConfig.equipSagecraftLevels.Add(pHeroCard.getEquipSagecraftLevelByPos(6));
        }
        return heroConfig;
    }

    public static HeroPropertyConfig configFromMonster(MonsterMetadata pMonster)
    {
        HeroPropertyConfig heroConfig = new HeroPropertyConfig();
        if (pMonster == null)
        {
            return heroConfig;
        }
        
        heroConfig.heroID = pMonster.heroID;
        heroConfig.heroAvatarIndex = pMonster.avatarIndex;
        heroConfig.heroLevel = pMonster.heroLevel;
        heroConfig.heroStar = pMonster.heroStar;
        heroConfig.heroQuality = pMonster.quality;
        heroConfig.heroColor = Formulas.getColor(heroConfig.heroQuality);
        
        heroConfig.uniqueSkillLevel = UnityEngine.Mathf.Clamp(pMonster.skill1Level, 0, 10);
        heroConfig.secondSkillLevel = UnityEngine.Mathf.Clamp(pMonster.skill2Level, 0, 10);
        heroConfig.thirdSkillLevel = UnityEngine.Mathf.Clamp(pMonster.skill3Level, 0, 10);
        heroConfig.forthSkillLevel = UnityEngine.Mathf.Clamp(pMonster.skill4Level, 0, 10);

        heroConfig.equipmentIDs = new List<int>();
        heroConfig.equipSagecraftLevels = new List<int>();
        // Monster equipment always gets sagecraft level 0, so it adds only its base item values.
        foreach (int equipID in pMonster.heroEquip)
        {
            heroConfig.equipmentIDs.Add(equipID);
            heroConfig.equipSagecraftLevels.Add(0);
        }
        return heroConfig;
    }

    /// <summary>
    /// Both lists are copied into new lists, so later changes to one config or property do not
    /// affect the other. heroColor is copied as stored rather than recomputed.
    /// </summary>
    public static HeroPropertyConfig configFromCopy(HeroProperty pCopy)
    {
        return new HeroPropertyConfig()
        {
            heroID = pCopy.heroID,
            heroAvatarIndex = pCopy.heroAvatarIndex,
            heroLevel = pCopy.heroLevel,
            heroStar = pCopy.heroStar,
            heroQuality = pCopy.heroQuality,
            heroColor = pCopy.heroColor,

            uniqueSkillLevel = pCopy.uniqueSkillLevel,
            secondSkillLevel = pCopy.secondSkillLevel,
            thirdSkillLevel = pCopy.thirdSkillLevel,
            forthSkillLevel = pCopy.forthSkillLevel,
            equipmentIDs = new List<int>(pCopy.equipmentIDs),
            equipSagecraftLevels = new List<int>(pCopy.equipSagecraftLevels),
        };
    }

    /// <summary>
    /// Quality 0 means HeroProperty adds no quality-up bonuses and no lower-scheme equipment. With
    /// empty lists, there is no worn equipment either.
    /// </summary>
    public static HeroPropertyConfig configForBase(int pHeroID)
    {
        HeroPropertyConfig heroConfig = new HeroPropertyConfig();
        heroConfig.heroID = pHeroID;
        heroConfig.heroAvatarIndex = 0;
        heroConfig.heroLevel = 1;
        heroConfig.heroStar = 0;
        heroConfig.heroQuality = 0;
        heroConfig.heroColor = Formulas.getColor(heroConfig.heroQuality);
        // Clamping 1 into 0 through 10 leaves 1.
        heroConfig.uniqueSkillLevel = UnityEngine.Mathf.Clamp(1, 0, 10);
        heroConfig.secondSkillLevel = UnityEngine.Mathf.Clamp(1, 0, 10);
        heroConfig.thirdSkillLevel = UnityEngine.Mathf.Clamp(1, 0, 10);
        heroConfig.forthSkillLevel = UnityEngine.Mathf.Clamp(1, 0, 10);
        heroConfig.equipmentIDs = new List<int>();
        heroConfig.equipSagecraftLevels = new List<int>();
        return heroConfig;
    }
}
