/*
 * Builds and shows one kill notice. KillTipConfig.configKillTip copies icon, star, quality and
 * level from the killer and victim properties and adds the first-blood, ace, side and kill-count
 * flags. KillTip.initKillTip then picks the friend or enemy background, the ace sign, the kill
 * text and both hero icons.
 */
using UnityEngine;

public class KillTipConfig
{
    public bool isFirstBlood;
    public bool isFriend;
    public bool isAce;
    public int killNumber;
    public string killerIcon;
    public int killerStar;
    public int killerQuality;
    public int killerLevel;
    public string suffererIcon;
    public int suffererStar;
    public int suffererQuality;
    public int suffererLevel;

    /// <summary>
    /// Copies values out of both HeroProperty objects, so later changes to them do not affect the
    /// tip.
    /// </summary>
    public static KillTipConfig configKillTip(
            bool pIsFirstBlood,
            bool pIsFriend,
            bool pIsAce,
            int pKillNumber,
            HeroProperty pKiller,
            HeroProperty pSufferer
        )
    {
        return new KillTipConfig()
        {
            isFirstBlood = pIsFirstBlood,
            isFriend = pIsFriend,
            isAce = pIsAce,
            killNumber = pKillNumber,
            killerIcon = pKiller.heroIcon,
            killerLevel = pKiller.heroLevel,
            killerQuality = pKiller.heroQuality,
            killerStar = pKiller.heroStar,
            suffererIcon = pSufferer.heroIcon,
            suffererLevel = pSufferer.heroLevel,
            suffererQuality = pSufferer.heroQuality,
            suffererStar = pSufferer.heroStar
        };
    }
}

public class KillTip : MonoBehaviour
{
    private KillTipConfig config;

    public GameObject friendBK;
    public GameObject enemyBK;

    public GameObject aceSign;

    public UILabel labelKillNumber;
    public HeroIconItem killerIcon;
    public HeroIconItem suffererIcon;

    public void initKillTip(KillTipConfig pConfig)
    {
        config = pConfig;

        // Exactly one of the two backgrounds is active, chosen by isFriend.
        friendBK.SetActive(config.isFriend);
        enemyBK.SetActive(!config.isFriend);
        aceSign.SetActive(config.isAce);

        // First blood replaces the kill-count text, whatever killNumber is.
        if (config.isFirstBlood)
        {
            labelKillNumber.text = Tools.ChangeColor(Localization.Get("FirstKill"), TextColor.Yellow);
        }
        else
        {
            labelKillNumber.text = getTextOfKill(config.killNumber);
        }

        killerIcon.configHeroIconItem(config.killerIcon, config.killerStar, config.killerQuality, config.killerLevel);
        suffererIcon.configHeroIconItem(config.suffererIcon, config.suffererStar, config.suffererQuality, config.suffererLevel);
    }

    /// <summary>
    /// Counts 1 to 5 get their own localized text and color. Any other count, such as 0 or 7, falls
    /// back to the plain, uncolored OneKill text.
    /// </summary>
    public string getTextOfKill(int pKillCount)
    {
        string text = Localization.Get("OneKill");

        if (pKillCount == 1)
        {
            text = Tools.ChangeColor(Localization.Get("OneKill"), TextColor.White);
        }
        else if (pKillCount == 2)
        {
            text = Tools.ChangeColor(Localization.Get("TwoKill"), TextColor.FriendColor);
        }
        else if (pKillCount == 3)
        {
            text = Tools.ChangeColor(Localization.Get("ThreeKill"), TextColor.Green);
        }
        else if (pKillCount == 4)
        {
            text = Tools.ChangeColor(Localization.Get("FourKill"), TextColor.Yellow);
        }
        else if (pKillCount == 5)
        {
            text = Tools.ChangeColor(Localization.Get("FiveKill"), TextColor.Red);
        }

        return text;
    }
}
