/*
 * Holds per-hero battle statistics for display. BasicStaticData.ParseData copies one hero's name,
 * rank values, first-kill flag, kill count and damage totals from a HeroProperty. StaticUIData
 * groups these into one list for friends and one for enemies.
 */
using System.Collections.Generic;

public class BasicStaticData
{
    public string heroName;                 //HERO NAME
    public string heroIcon;                 //HERO ICON
    public int heroStar;                    // current star count
    public int heroQuality;                 // hero quality
    public int heroLevel;                   // hero level
    public bool bFirstBlood;                // first blood
    public int KillCount;
    public float totalDamage;               // total damage to enemies
    public float phyDamage;                 // physical damage to enemies
    public float magDamage;                 // magic damage to enemies

    public static BasicStaticData ParseData(HeroProperty tProperty)
    {
        return new BasicStaticData()
        {
            heroIcon = HeroDataStore.getIconOfAvatarIndex(HeroDataStore.getDataByHeroID(tProperty.heroID), tProperty.heroAvatarIndex),
            heroName = tProperty.heroName,
            heroStar = tProperty.heroStar,
            heroQuality = tProperty.heroQuality,
            heroLevel = tProperty.heroLevel,
            bFirstBlood = tProperty.isFirstKiller,
            KillCount = tProperty.killCount,
            totalDamage = tProperty.totalDamage,
            phyDamage = tProperty.physicalDamage,
            magDamage = tProperty.magicalDamage
        };
    }
}

public class StaticUIData
{
    public List<BasicStaticData> friendDataList;
    public List<BasicStaticData> emeryDataList;

    /// <summary>
    /// Both lists start empty, so callers can add entries without null checks.
    /// </summary>
    public StaticUIData()
    {
        friendDataList = new List<BasicStaticData>();
        emeryDataList = new List<BasicStaticData>();
    }
}
