/*
 * Fills one relic leaderboard row with rank, name, icon and total honour, marking the current
 * player's row with a different background. It keeps the entry so a click opens the competitor
 * info window for that player's ID.
 */
using UnityEngine;

public class RankRelicItem : MonoBehaviour
{
	public UILabel RankLabel;
	public UILabel NameLabel;
	public UITexture IconSprite;
	public UISprite BGFrameSprite;
	public UISprite BGSprite;
	public UILabel HonourLabel;
	
	BaseRankRelicData mData;

	
	public void InitItem(BaseRankRelicData tData)
	{
		mData = tData;
		IconSprite.mainTexture = ResourceLoader.loadHeroIcon(tData.Icon);
		RankLabel.text = tData.rank.ToString();
		
		BGFrameSprite.spriteName = NounMapper.GetRankBGSprite(tData.rank);
		BGSprite.spriteName = tData.playerId == PlayerDetailData.getCurrent().playerID ? "tongyong_touminghui02" : "tujian_background_kapai02";
		NameLabel.text = tData.name;
		HonourLabel.text = tData.TotalHonor.ToString();
		IconSprite.mainTexture = ResourceLoader.loadHeroIcon( tData.Icon );
	}
	
	public void OnClickItem()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.CompetitorInfoPanel,mData.playerId);
	}
}
