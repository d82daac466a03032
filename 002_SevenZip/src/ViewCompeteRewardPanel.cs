/*
 * Shows the player's rank and the rewards worked out from the current arena score, opening and
 * closing with a scale tween.
 */
using UnityEngine;

public class ViewCompeteRewardPanel : UIWindow {

    public TweenScale mTweenScale;
    
    public UILabel GainDiamond;

    public UILabel GainCoin;

    public UILabel GainDebris;

    public UILabel GainItem;

    public UILabel RankLabel;

    private int mScore;

    protected override void OnOpen(params object[] args)
    {
        PlayerCompeteData mPlayerCompeteData = Singleton<DataManager>.Instance.getData<PlayerCompeteData>();
        RankLabel.text = mPlayerCompeteData.ArenaData.Rank.ToString();
        mScore = mPlayerCompeteData.ArenaData.Score;
        GainDiamond.text = "x" + GetGainDiamondNum(mScore);
        GainCoin.text = "x" + GetGainCoinNum(mScore);
        GainDebris.text = "x" + GetGainDebrisNum(mScore);
        GainItem.text = "x" + GetGainItemNum(mScore);
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    public void OnCloseButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    int GetGainCoinNum(int score)
    {
        // The score term uses integer division, so the multiplier is whole. Score 1200 gives 35 ×
        // 1200 / 2400 = 17, so a multiplier of 18, and score 0 gives 1. The product is rounded up.
        // Diamond and debris use the same shape with 46 and 22.
        return Mathf.CeilToInt(ConstDataStore.getDefault().conArenaBaseGoldReward * (1 + 35 * score / (1200 + score)));
    }

    int GetGainDiamondNum(int score)
    {
        return Mathf.CeilToInt(ConstDataStore.getDefault().conArenaBaseDiamondReward * (1 + 46 * score / (1200 + score)));
    }

    int GetGainDebrisNum(int score)
    {
        return Mathf.CeilToInt(ConstDataStore.getDefault().conArenaBaseDebrisReward * (1 + 22 * score / (1200 + score)));
    }

    int GetGainItemNum(int score)
    {
        // Any positive score gives 1 here, because score to the power 0.01 stays below 2 across
        // the int range. Score 0 gives 0.
        return Mathf.FloorToInt(Mathf.Pow((float)score,0.01f));
    }
}
