/*
 * Computes and shows a hero's experience gain after battle. HeroResultConfig.configWithHeroID
 * compares the stored experience with the new total to get the level before and after, plus the
 * bar fractions. It writes the new level and, unless experience was already full, the new
 * experience back to the hero card, then saves the card. HeroResultCell takes such a config and
 * animates the experience bar: it either fills to the top, marks the level-up and refills, or
 * slides once from the old fraction to the new one.
 */
using UnityEngine;
using System.Collections;

public class HeroResultConfig
{
    public int heroID;

    public int heroLevel;
    public int heroStar;
    public int heroQuality;
    public int heroAvatarIndex;

    public int currentExp;
    public int addExp;
    public int newLevel;
    public int leftExp;
    public int leftExpAfterAdd;

    public int totalExp;

    public bool isLevelUp;
    public bool isExpFull;

    public SkillOpenUIData skillUnlockData;

    /// <summary>
    /// pCurrentExp is the hero's total experience after battle. The gain is its difference from the
    /// stored value, so stored 900 and passed 1000 give addExp 100.
    /// </summary>
    public static HeroResultConfig configWithHeroID(int pHeroID, int pCurrentExp)
    {
        HeroResultConfig config = new HeroResultConfig();

        HeroCardUnitData heroData = HeroCardData.getHeroCardUnitData(pHeroID);
        config.heroID = pHeroID;
        config.heroLevel = heroData.heroBaseData.heroLevel;
        config.heroStar = heroData.heroBaseData.star;
        config.heroQuality = heroData.heroBaseData.quality;
        config.heroAvatarIndex = heroData.heroBaseData.avatarIndex;
        config.currentExp = heroData.heroBaseData.heroExp;
        config.addExp = pCurrentExp - heroData.heroBaseData.heroExp;

        int tLeftExp;
        // Only the leftover experience is used here; the level returned for the old total is
        // discarded.
        HeroLevelUpgradeDataStore.getLevelAndLeftExpByExp(config.currentExp, config.heroQuality, config.heroStar, out tLeftExp);
        config.leftExp = tLeftExp;
        int tLeftExpAfterAdd;

        config.newLevel = HeroLevelUpgradeDataStore.getLevelAndLeftExpByExp(config.currentExp + config.addExp, config.heroQuality, config.heroStar, out tLeftExpAfterAdd);
        config.leftExpAfterAdd = tLeftExpAfterAdd;
        // The new level's requirement is the denominator for both bar fractions, before and after,
        // in HeroResultCell.
        config.totalExp = HeroLevelUpgradeDataStore.getRequiredExpOfLevel(config.newLevel);

        config.isLevelUp = (config.heroLevel < config.newLevel);

        // The card's level is updated before the checks below, which still use the old level held
        // in config.heroLevel.
        heroData.heroBaseData.heroLevel = config.newLevel;

        config.isExpFull = HeroLevelUpgradeDataStore.isFull(config.heroLevel, config.currentExp, config.heroQuality, config.heroStar);

        // If the old level and experience already count as full, the stored experience is left
        // unchanged.
        if (!HeroLevelUpgradeDataStore.isFull(config.heroLevel, config.currentExp, config.heroQuality, config.heroStar))
        {
            heroData.heroBaseData.heroExp = config.currentExp + config.addExp;
        }

        // Saves the updated card and keeps what it returns as the skill-unlock data for this
        // result.
        config.skillUnlockData = HeroCardData.UpdateHeroCard(heroData);

        return config;
    }
}

public class HeroResultCell : MonoBehaviour
{
    [SerializeField] private GameObject ExpFullObj;
    [SerializeField] private GameObject levelUpSign;
    [SerializeField] private ProgressBarController expBar;
    [SerializeField] private NumberRoller labelExpAdd;
    [SerializeField] private HeroIconItem heroIcon;

    private HeroResultConfig config;

    public void configHeroResultCell(HeroResultConfig pConfig)
    {
        config = pConfig;

        // A gain of 0 or less hides the gain label entirely.
        if (config.addExp > 0)
        {
            labelExpAdd.gameObject.SetActive(true);
            labelExpAdd.prefix = "EXP +";
            labelExpAdd.rollNumber(config.addExp, 1.0f, 1);
        }
        else
        {
            labelExpAdd.gameObject.SetActive(false);
        }

        HeroMetadata tHeroMetadata = HeroDataStore.getDataByHeroID(config.heroID);
        heroIcon.configHeroIconItem(HeroDataStore.getIconOfAvatarIndex(tHeroMetadata, config.heroAvatarIndex), config.heroStar, config.heroQuality, config.heroLevel);

        // The level-up sign starts hidden; only playWithLevelUp turns it on.
        levelUpSign.SetActive(false);
        if (config.isLevelUp)
        {
            // The coroutines are started by name, so these strings must match the method names.
            StartCoroutine("playWithLevelUp");
        }
        else
        {
            StartCoroutine("playWithoutLevelUp");
        }

        ExpFullObj.SetActive(config.isExpFull);
    }

    protected IEnumerator playWithLevelUp()
    {
        // First fills from the old fraction to full in 0.5 s. The 0.51 s wait lets that slide
        // finish before the bar restarts at 0, rises to the new leftover fraction, and the icon
        // and sound show the new level.
        expBar.slideTo(1.0f, 0.5f, (float)config.leftExp / (float)config.totalExp);
        yield return new WaitForSeconds(0.51f);
        levelUpSign.SetActive(true);
        expBar.slideTo((float)config.leftExpAfterAdd / (float)config.totalExp, 0.5f, 0.0f);

        HeroMetadata tHeroMetadata = HeroDataStore.getDataByHeroID(config.heroID);
        
        heroIcon.configHeroIconItem(HeroDataStore.getIconOfAvatarIndex(tHeroMetadata, config.heroAvatarIndex), config.heroStar, config.heroQuality, config.newLevel);

        Singleton<SoundManager>.Instance.playEffectSound(EffectSoundType.HeroUpgrade);
    }

    protected IEnumerator playWithoutLevelUp()
    {
        // Slides once from the old fraction to the new one, both measured against the new level's
        // requirement.
        expBar.slideTo((float)config.leftExpAfterAdd / (float)config.totalExp, 0.5f, (float)config.leftExp / (float)config.totalExp);
        yield return new WaitForSeconds(0.0f);
    }
}
