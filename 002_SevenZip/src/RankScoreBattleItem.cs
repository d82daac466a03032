/*
 * Renders one ranking row, either from score-battle data or from sociality rank data, and
 * remembers that entry's id for clicks. Only the top three ranks show a rank icon. The level label
 * appears only for sociality data. OnClickItem passes the stored id to ClickItemEvent.
 */
using UnityEngine;

public class RankScoreBattleItem : MonoBehaviour
{
    public UILabel RankLabel;
    public UILabel NameLabel;
    public UISprite BGFrameSprite;
    public UISprite BGSprite;
    public UISprite RankIcon;
    public UILabel ScoreLabel;
    public UILabel ServerNameLabel;
    public UILabel LevelLabel;

    /// <summary>
    /// A plain delegate field. Assigning it replaces any previous handler rather than adding one.
    /// </summary>
    public EventWithOneArg<long> ClickItemEvent;

    private long mSocialityId;

    public void InitItemByScoreBattleData(ScoreBattleRankData tData)
    {
        mSocialityId = tData.allianceID;

        RankLabel.text = tData.Rank.ToString();      
        ServerNameLabel.text = tData.serverName;
        NameLabel.text = tData.allianceName;
        BGFrameSprite.spriteName = NounMapper.GetRankBGSprite(tData.Rank);
        BGSprite.gameObject.SetActive(true);
        RankIcon.spriteName = RankItemBase.GetRankIcon(tData.Rank);
        // The rank icon sprite is always assigned, but it is shown only for ranks 1 to 3.
        RankIcon.gameObject.SetActive(tData.Rank <= 3);
        RankIcon.MakePixelPerfect();
        ScoreLabel.text = tData.Score.ToString();
        ScoreLabel.gameObject.SetActive(true);
        // Score-battle rows have no level, so the level label left from an earlier sociality fill
        // is hidden.
        LevelLabel.gameObject.SetActive(false);
    }

    public void InitItemBySocialityRankData(BaseRankSocialityData tData)
    {
        mSocialityId = tData.SocialityID;

        RankLabel.text = tData.Rank.ToString();
       
        NameLabel.text = tData.SocialityName;       
        BGFrameSprite.spriteName = NounMapper.GetRankBGSprite(tData.Rank);
        BGSprite.gameObject.SetActive(true);
        RankIcon.spriteName = RankItemBase.GetRankIcon(tData.Rank);
        RankIcon.gameObject.SetActive(tData.Rank <= 3);
        RankIcon.MakePixelPerfect();
        ScoreLabel.text = tData.SocialityScore.ToString();
        LevelLabel.text = Tools.ToLevelString(tData.SocialityLevel);
        ScoreLabel.gameObject.SetActive(true);
        LevelLabel.gameObject.SetActive(true);
	}
	#region 按钮事件
	public void OnClickItem()
	{
		if(ClickItemEvent != null)
		{
			// Passes the allianceID or SocialityID stored by whichever Init method ran last.
			ClickItemEvent(mSocialityId);
		}
	}
	#endregion
}
