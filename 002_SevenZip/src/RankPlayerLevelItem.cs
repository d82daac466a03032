/*
 * Fills one player-level leaderboard row from a rank entry, with the background and water tint
 * picked by rank through NounMapper. It keeps the entry so a click opens the competitor info
 * window for that player's ID.
 */
using UnityEngine;

public class RankPlayerLevelItem : MonoBehaviour
{
	public UILabel RankLabel;
	public UILabel NameLabel;
	public UILabel LevelLabel;
	public UITexture IconSprite;
	public UISprite BGSprite;
	public UISprite WaterSprite;
	BaseRankData mBaseData;

	public void InitItem(BaseRankData tData)
	{
		mBaseData = tData;
		RankLabel.text = tData.rank.ToString();
		BGSprite.spriteName = NounMapper.GetRankBGSprite(tData.rank);
		NameLabel.text = tData.name;
		LevelLabel.text = Tools.ToLevelString(tData.level);
		IconSprite.mainTexture = ResourceLoader.loadHeroIcon( tData.Icon );
		WaterSprite.color  = NounMapper.GetRankWaterColor(tData.rank);
	}



	public void OnClickItem()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.CompetitorInfoPanel,mBaseData.playerId);
	}		 
}
