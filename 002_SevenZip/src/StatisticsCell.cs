/*
 * One hero row in the damage statistics, driven by HurtStatisticsPanel. InitCell shows the row and
 * portrait, SetValue fills the bar and the damage label, and the kill helpers show first-blood and
 * multi-kill text only when kill display is on.
 */
using UnityEngine;

public class StatisticsCell : MonoBehaviour {
    public UILabel PercentLabel;
    public UILabel HurtValueLabel;

    public FormationCell tHeroCell;

    public UISlider Slider;

    public GameObject ShowObject;

    public GameObject FirstBlood;

    public UILabel KillCount;

    public void InitCell(string pHeroName, string pIconName, int pStarCount, int pQuality, int pLevel)
    {
        ShowObject.SetActive(true);
        tHeroCell.configFormationCell(pHeroName, pIconName, pStarCount, pQuality, pLevel);

    }

    public void SetValue(float hurtValue, float maxValue)
    {
        // The bar shows damage as a fraction of the largest damage. A maximum of zero gives an
        // empty bar instead of a division by zero. Example: 250 out of 1000 fills to 0.25, and the
        // label shows 250.
        Slider.value = maxValue > 0f ? hurtValue / maxValue : 0f;
        PercentLabel.text = string.Empty;
        HurtValueLabel.text = Mathf.Round(hurtValue).ToString();

    }

    public void SetNoData()
    {
        ShowObject.SetActive(false);
    }

    /// <summary>
    /// The marker is hidden whenever kill display is off, whatever bShow says.
    /// </summary>
    public void SetFirstBlood(bool bShowKill,bool bShow)
    {
        if (bShowKill)
        {
            FirstBlood.gameObject.SetActive(bShow);
        }
        else
        {
            FirstBlood.gameObject.SetActive(false);
        }
    }


    public void SetKillCount(bool bShowKill, int pCount)
    {
        if (bShowKill)
        {
            KillCount.gameObject.SetActive(true);
            KillCount.text = GetKillDescrible(pCount);
            KillCount.color = GetColor(pCount);
        }
        else
        {
            KillCount.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Counts below 2 give an empty string, so the label stays active but blank. Counts 2, 3 and 4
    /// and counts of 5 or more each map to their own localization key.
    /// </summary>
    private string GetKillDescrible (int pCount)
    {
        string tDescrible = string.Empty;
        if (pCount == 2)
        {
            tDescrible = Localization.Get("InGame_DoubleKill");
        }
        else if (pCount == 3)
        {
            tDescrible = Localization.Get("InGame_ThrebleKill");
        }
        else if (pCount == 4)
        {
            tDescrible = Localization.Get("InGame_CrazyKill");
        }
        else if (pCount >= 5)
        {
            tDescrible = Localization.Get("InGame_RageKill");
        }

        return tDescrible;
    }

    /// <summary>
    /// Uses the same thresholds as GetKillDescrible, so text and colour change together; counts
    /// below 2 stay white.
    /// </summary>
    private Color GetColor(int pCount)
    {
        Color tColor = Color.white;

        if (pCount == 2)
        {
            tColor = UsefulMath.color256(127f, 198f, 245f, 255f);
        }
        else if (pCount == 3)
        {
            tColor = UsefulMath.color256(246f, 174f, 234f, 255f);
        }
        else if (pCount == 4)
        {
            tColor = UsefulMath.color256(249f, 210f, 162f, 255f);
        }
        else if (pCount >= 5)
        {
            tColor = UsefulMath.color256(247f, 145f, 143f, 255f);
        }

        return tColor;
    }
}
