/*
 * Arena screen that requests the player's arena data on open, shows a wait dialog, and refreshes
 * its defend, rank and challenger groups as response events arrive. On reopening after a battle it
 * shows one result dialog built from the stored revenge or challenge result, then clears that
 * result. Creating a defend team goes through the formation panel and ends by requesting fresh
 * arena data, which comes back through the same refresh handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class CompetePanel : UIWindow
{ 
    public DefendGroup mDefendGroup;
    public RankGoup mRankGroup;
    public PlayersGroup mPlayersGroup;
    public UILabel ChallengeNum;//剩余挑战次数

    public override void Init()
    {
        AddEventHandler(CompeteEvent.PlayerCompeteDataResponse.ToString(), RefreshCompeteInfo);
        AddEventHandler(CompeteEvent.SaveDefendTeamResponse.ToString(), RefreshDefendInfo);
        AddEventHandler(CompeteEvent.CreateDefendTeam.ToString(), CreateDefendTeamHandle);
        AddEventHandler(CompeteEvent.CreateDefendTeamResponse.ToString(), CreateDefenTeamResponseHandle);
        AddEventHandler(CompeteEvent.BuyChallengeDataRespose.ToString(), RefreshChallengeNum);
        AddEventHandler(CompeteEvent.ChallengerListDataResponse.ToString(), ChangeChallengerListHandle);
    }

    protected override void OnOpen(params object[] args)
    {
        //calling network
        PlayerCompeteData.RequestPlayerCompeteData();
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        // Shows the bag count of item 20000148; RefreshChallengeNum rewrites it after a purchase
        // response.
        ChallengeNum.text = BagData.GetItemCount(20000148).ToString();

        // BMark is set true at the end of every open and cleared only by OnCloseButton, so the
        // result dialog appears only when the panel is reopened without having been closed through
        // its close button.
        if (CompeteMark.GetInstance().BMark)
        {
            bool brevenge = CompeteMark.GetInstance().BRevengeBattle;
            if (brevenge)
            {
                // 玩家挑战成功或者失败后弹出战斗记录面板
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.FightLogPanel);
                
                RevengeResultData revengedata = Singleton<DataManager>.Instance.getData<RevengeResultData>();
                if (revengedata != null)
                {
                    // A positive ScoreChange counts as success and shows green "+12" for 12; zero
                    // or negative uses the fail text in red, e.g. "-5".
                    string reuslt = revengedata.ScoreChange > 0 ? string.Format(Localization.Get("RevengeSuccee"), Tools.ChangeColor("+" + revengedata.ScoreChange, TextColor.Green))
                                                               : string.Format(Localization.Get("RevengeFail"), Tools.ChangeColor(revengedata.ScoreChange.ToString(), TextColor.Red));
                    // The new-rank line, with its leading newline, is added only when diamonds
                    // were earned.
                    string earnDiamond = revengedata.EarnDiamond > 0 ? "\n" + string.Format(Localization.Get("CompeteNewRank"), revengedata.Rank, revengedata.EarnDiamond) : string.Empty;
                    // Clearing the stored result keeps the same dialog from showing on a later
                    // open.
                    Singleton<DataManager>.Instance.setData<RevengeResultData>(null);
                    DlgYesNoUIData yesnoData = new DlgYesNoUIData(null, string.Empty,
                                                         reuslt + earnDiamond, DlgYesNoType.Close);
                    Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, yesnoData);
                }
            }
            else
            {
                ChallengeResultData challengedata = Singleton<DataManager>.Instance.getData<ChallengeResultData>();
                if (challengedata != null)
                {
                    string result = challengedata.ScoreChange > 0 ? string.Format(Localization.Get("ChallengeSuccee"), Tools.ChangeColor("+" + challengedata.ScoreChange, TextColor.Green))
                                                                 : string.Format(Localization.Get("ChallengeFail"), Tools.ChangeColor(challengedata.ScoreChange.ToString(), TextColor.Red));
                    string earnDiamond = challengedata.EarnDiamond > 0 ? "\n" + string.Format(Localization.Get("CompeteNewRank"), challengedata.Rank, challengedata.EarnDiamond) : string.Empty;
                    Singleton<DataManager>.Instance.setData<ChallengeResultData>(null);
                    DlgYesNoUIData yesnoData = new DlgYesNoUIData(null, string.Empty,
                                                         result + earnDiamond, DlgYesNoType.Close);
                    Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, yesnoData);
                }
            }
        }
        CompeteMark.GetInstance().BMark = true;
        // Reset so the next stored result is read as a normal challenge unless the revenge flag is
        // set again.
        CompeteMark.GetInstance().BRevengeBattle = false;
    }

    private void RefreshCompeteInfo(params object[] args)
    {
        mDefendGroup.RefreshGroup();
        mRankGroup.RefreshGroup();
        mPlayersGroup.RefreshGroup();
       
    }

    private void ChangeChallengerListHandle(params object[] args)
    {
        mPlayersGroup.RefreshGroup();
    }

    private void RefreshDefendInfo(params object[] args)
    {
        mDefendGroup.RefreshGroup();
    }

    private void CreateDefendTeamHandle(params object[] args)
    {
        // Confirm sends the chosen heroes to the server; exit closes this panel as well.
        FormationPanelRoot panel = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.FormationPanel) as FormationPanelRoot;
        panel.initFormationPanel(BattleFormationType.ArenaDefence);
        panel.sureEvent += RequestCreateDefendTeam;
        panel.exitEvent += CancelCreateDefendTeam;
    }

    private void RequestCreateDefendTeam(List<int> heroList)
    {
        CreateDefendTeamData.RequestCreateDefendTeam(heroList);
    }

    private void CancelCreateDefendTeam()
    {
        // The close runs 0.1 s later instead of inside the formation panel's exit callback.
        TimedDelayCall.startCalling(this.gameObject, 0.1f, OnCloseButton);
    }

    private void CreateDefenTeamResponseHandle(params object[] args)
    {
        //成功重新请求数据，更新页面
        PlayerCompeteData.RequestPlayerCompeteData();
    }

    private void RefreshChallengeNum(params object[] args)
    {
        ChallengeNum.text = BagData.GetItemCount(20000148).ToString();
    }

    public void OnCloseButton()
    {
        // Clearing BMark means the next open skips the battle result dialog.
        CompeteMark.GetInstance().BMark = false;
        CloseWindow();
    }
}
