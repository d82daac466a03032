/*
 * Fills one entry of the arena defence log from BattleData and offers revenge and profile actions.
 * The revenge button sets the target, the revenge flag, the revenge ID and a revenge mark, then
 * switches to the arena battle state.
 */
using UnityEngine;
using System;

public class FightLogItem : MonoBehaviour {

    public UILabel PlayerNameLabel;

    public UILabel LevelLabel;

    public UILabel ScoreLabel;

    public UILabel CombatLabel;

    public UITexture Icon;

    public UISprite BGSprite;

    public UILabel TimeLabel;

    public UILabel ScoreChangeLabel;

    public UILabel Result;

    public GameObject RevengeButton;

    private BattleData mBattleData;

    public void Init(BattleData tBattleData)
    {
        mBattleData = tBattleData;
        PlayerNameLabel.text = tBattleData.PlayerName;
        LevelLabel.text = Tools.ToLevelString(tBattleData.Level);
        ScoreLabel.text = tBattleData.Score.ToString();
        CombatLabel.text = tBattleData.CombatValue.ToString();
        Icon.mainTexture = ResourceLoader.loadHeroIcon(tBattleData.Avatar);

        // BattleTime is divided by 1000 to match ConvertDateTimeInt's units before the difference
        // is taken. The label then shows whole hours, so a difference of 7199 shows 1.
        int tHourTime = Tools.ConvertDateTimeInt(DateTime.Now) - (int)(tBattleData.BattleTime / 1000);

        TimeLabel.text = (tHourTime / 3600).ToString() + Localization.Get("HoursAgo");
        // Only a positive score change counts as a win; zero or a negative change is shown in red
        // as a loss.
        bool tWin = tBattleData.ScoreChange > 0;

        ScoreChangeLabel.text = tWin ? Tools.ChangeColor(tBattleData.ScoreChange.ToString(), TextColor.Green) : Tools.ChangeColor(tBattleData.ScoreChange.ToString(), TextColor.Red);
        string tResult = tWin ? Tools.ChangeColor(Localization.Get("Win"), TextColor.Green) : Tools.ChangeColor(Localization.Get("Lose"), TextColor.Red);
        Result.text = tResult;
        // Revenge is offered only when IsRevenge is 0.
        RevengeButton.gameObject.SetActive(tBattleData.IsRevenge == 0);
    }

    public void OnRevengeButton()
    {
        // All revenge values are set before the state change, so the battle state can read them
        // when it runs.
        CompeteMark.GetInstance().BRevengeBattle = true;
        GameCore.singleTon().targetPlayerID = mBattleData.TargetId;
        GameCore.singleTon().isRevenge = true;
        GameCore.singleTon().revengeID = mBattleData.RevengeId;
        Singleton<GameStateManager>.Instance.changeState(GameStateType.ArenaBattleMapState);
    }

    public void OnIconButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.CompetitorInfoPanel, mBattleData.TargetId);
    }
}
