/*
 * Fills one row of the arena ranking list from a RankData entry, and opens the competitor info
 * window for that entry's TargetID when the row is clicked. The frame sprite is picked from the
 * rank. The background sprite changes when the entry's rank equals the myRank passed in, which
 * marks the viewing player's own row.
 */
using UnityEngine;

public class CompeteRankItem : MonoBehaviour {
    public UILabel RankLabel;
    
    public UILabel NameLabel;
    
    public UILabel LevelLabel;
    
    public UILabel ScoreLabel;
    
    public UILabel CombatLabel;
    
    public UITexture IconSprite;
    
    public UISprite FrameSprite;
    
    public UISprite BGSprite;

    /// <summary>
    /// Kept so the click handler knows which player this row shows.
    /// </summary>
    RankData mRankData;

    public void InitItem(RankData rankData, int myRank)
    {
        mRankData = rankData;
        RankLabel.text = rankData.Rank.ToString();
        NameLabel.text = rankData.PlayerName;
        LevelLabel.text = Tools.ToLevelString(rankData.Level);
        ScoreLabel.text = rankData.Score.ToString();
        CombatLabel.text = rankData.CombatValue.ToString();
        IconSprite.mainTexture = ResourceLoader.loadHeroIcon(rankData.Avatar);
        FrameSprite.spriteName = NounMapper.GetCompeteRankItemBG(rankData.Rank);

        if (rankData.Rank == myRank)
        {
            BGSprite.spriteName = "tongyong_touminghui02";
        }
        else
        {
            BGSprite.spriteName = "tujian_background_kapai02";
        }
    }

    public void OnItemClick()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.CompetitorInfoPanel, mRankData.TargetID);
    }
}
