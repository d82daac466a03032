/*
 * Shows the player's arena rank and score and a season countdown, and its buttons open the
 * ranking, rules, fight log and reward windows. RefreshGroup starts a once-per-second countdown
 * unless one is already running, and a later call only resets the remaining time.
 */
using UnityEngine;

public class RankGoup : MonoBehaviour
{

    public UILabel RankLabel;

    public UILabel ScoreLabel;

    public UILabel OverTime;

    public UILabel RewardLable;

    private long mShowTime;

    private PlayerCompeteData mPlayerCompeteData;

    public void RefreshGroup()
    {
        mPlayerCompeteData = Singleton<DataManager>.Instance.getData<PlayerCompeteData>();
        if (mPlayerCompeteData == null)
        {
            return;
        }
        RankLabel.text = mPlayerCompeteData.ArenaData.Rank.ToString();
        ScoreLabel.text = mPlayerCompeteData.ArenaData.Score.ToString();
        // The countdown takes 1000 from this value each second, so it is handled as milliseconds.
        mShowTime = mPlayerCompeteData.SeasonData.seasonTime;
        if (!IsInvoking("CountDownSeasonTime"))
        {
            InvokeRepeating("CountDownSeasonTime", 0, 1);
        }
    }

    private void CountDownSeasonTime()
    {
        // Once time runs out, it restarts at three days in milliseconds, 259,200,000. The label is
        // not updated on that tick.
        if (mShowTime <= 0)
        {
            mShowTime = 3 * 24 * 60 * 60 * 1000;
        }
        else
        {
            mShowTime -= 1000;
            OverTime.text = Tools.AddTimeZone(UsefulMath.getTime(mShowTime) + "\n");
        }
    }

    public void OnRankButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.CompeteRankPanel);
    }

    public void OnRuleButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RulePanel, RuleType.CompeteRule);
    }

    public void OnFightLogButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.FightLogPanel);
    }

    public void OnViewRewardButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.ViewCompeteRewardPanel);
    }
}
