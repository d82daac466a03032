/*
 * Fills one leaderboard row with rank, name, icon and maxWave, frames it by rank, and opens the
 * competitor info window for that player when clicked.
 */
using UnityEngine;

public class RankEndlessItem : MonoBehaviour
{
    public UILabel RankLabel;
    public UILabel NameLabel;
    public UITexture IconSprite;
    public UISprite BGFrameSprite;
    public UISprite BGSprite;
    public UILabel MaxWaveLabel;
    private BaseRankEndlessData mData;

    public void InitItem(BaseRankEndlessData tData)
    {
        mData = tData;
        IconSprite.mainTexture = ResourceLoader.loadHeroIcon(tData.Icon);
        RankLabel.text = tData.rank.ToString();
        BGFrameSprite.spriteName = NounMapper.GetRankBGSprite(tData.rank);
        // The row whose playerId matches the current player gets a different background sprite
        // from the other rows.
        BGSprite.spriteName = tData.playerId == PlayerDetailData.getCurrent().playerID ? "tongyong_touminghui02" : "tujian_background_kapai02";
        NameLabel.text = tData.name;
        MaxWaveLabel.text = tData.maxWave.ToString();
        IconSprite.mainTexture = ResourceLoader.loadHeroIcon(tData.Icon);
    }

    public void OnClickItem()
    {
        // Uses the player id stored by InitItem, so InitItem must run before a click.
        UIWindowManager.Instance.OpenWindow(WindowID.CompetitorInfoPanel, mData.playerId);
    }
}
