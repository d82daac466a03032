/*
 * Displays a relic battle result: victory or defeat art, the winning camp, the honour figures and
 * each camp's MVP, with buttons that open the MVP team details.
 */
using UnityEngine;

/// <summary>
/// Wrapper expected as args[0] by RelicBattleEndPanel.OnOpen.
/// </summary>
public class RelicBattleEndUIData
{
    public RelicBattleEndData mResultData;

    public RelicBattleEndUIData(RelicBattleEndData tResultData)
    {
        mResultData = tResultData;
    }
}

public class RelicBattleEndPanel : UIWindow
{
    public UISprite TitleLabel;
    public UITexture ResultTexture;

    public UILabel CampWinLabel;
    public UILabel MVPRatioLabel;
    public UILabel WinRatioLabel;
    public UILabel FinalHonourLabel;
    public UILabel BattleHonourLabel;

    public UITexture SentinelMVPIcon;
    public UITexture ScourgeMVPIcon;

    public UILabel SougeMVPLabel;
    public UILabel SentinelMVPLabel;

    public GameObject SentinelMVPObject;
    public GameObject ScourgeMVPObject;

    public RelicBattleEndUIData uiData = null;
    public RelicMvpTeamPanel MVPTeamPanel;

    public event EventWithNoArgs exitEvent;

    protected override void OnOpen(params object[] args)
    {
        // When the relic main panel is open this panel sits three depths above it, and the MVP
        // team panel sits two above this one.
        if (Singleton<UIWindowManager>.Instance.GetWindow(WindowID.ReliceDefendMainPanle) != null)
        {
            myPanel.depth = Singleton<UIWindowManager>.Instance.GetWindowDepth(WindowID.ReliceDefendMainPanle) + 3;
        }
        if (MVPTeamPanel != null)
        {
            MVPTeamPanel.GetComponent<UIPanel>().depth = myPanel.depth + 2;
        }
        // args[0] must be a RelicBattleEndUIData; any other type throws on the cast.
        uiData = (RelicBattleEndUIData)args[0];

        // Victory means the winning camp equals the camp id the player joined with.
        bool isVictory = uiData.mResultData.WinCamp == Singleton<DataManager>.Instance.mRelicDefendData.mJoinRelicDefendData.CampId;
        TitleLabel.spriteName = isVictory ? "zhandou_shengli_wenzi" : "zhandou_shibai_wenzi";
        TitleLabel.MakePixelPerfect();
        ResultTexture.mainTexture = isVictory ? ResourceLoader.loadWinTexture() : ResourceLoader.loadLoseTexture();
        ResultTexture.MakePixelPerfect();

        // Winning camp id 1 is labelled Scourge, and any other value Sentinel.
        string campString = uiData.mResultData.WinCamp == 1 ? Localization.Get("Scourge") : Localization.Get("Sentinel");
        CampWinLabel.text = campString + Localization.Get("Win");
        BattleHonourLabel.text = uiData.mResultData.BattleTotalHonour.ToString();
        MVPRatioLabel.text = uiData.mResultData.MVPHonourRate.ToString();
        WinRatioLabel.text = uiData.mResultData.WinHonourRate.ToString();
        // Final honour is the product of battle total honour, win rate and MVP rate, e.g. 100 × 2
        // × 3 = 600.
        FinalHonourLabel.text = (uiData.mResultData.BattleTotalHonour * uiData.mResultData.WinHonourRate * uiData.mResultData.MVPHonourRate).ToString();

        // A camp with no MVP has its MVP object hidden.
        if (uiData.mResultData.SentinelMVP != null)
        {
            SentinelMVPObject.SetActive(true);
            SentinelMVPLabel.text = uiData.mResultData.SentinelMVP.Name;
            SentinelMVPIcon.mainTexture = ResourceLoader.loadHeroIcon(uiData.mResultData.SentinelMVP.Icon);
        }
        else
        {
            SentinelMVPObject.SetActive(false);
        }

        if (uiData.mResultData.ScourgeMVP != null)
        {
            ScourgeMVPObject.SetActive(true);
            SougeMVPLabel.text = uiData.mResultData.ScourgeMVP.Name;
            ScourgeMVPIcon.mainTexture = ResourceLoader.loadHeroIcon(uiData.mResultData.ScourgeMVP.Icon);
        }
        else
        {
            ScourgeMVPObject.SetActive(false);
        }
    }

    /// <summary>
    /// Subscribers to exitEvent run before the window closes.
    /// </summary>
    public void OnCloseButton()
    {
        if (exitEvent != null)
            exitEvent();
        CloseWindow();
    }

    public void OnScourgeMVPButton()
    {
        // Needs both the MVP team panel and the result data; otherwise the click does nothing.
        if(MVPTeamPanel != null && uiData != null)
        {
            MVPTeamPanel.OpenMvpInfoPanel(uiData.mResultData.ScourgeMVP);
        }
    }

    public void OnSentinelMVPButton()
    {
        if (MVPTeamPanel != null && uiData != null)
        {
            MVPTeamPanel.OpenMvpInfoPanel(uiData.mResultData.SentinelMVP);
        }
    }
}
