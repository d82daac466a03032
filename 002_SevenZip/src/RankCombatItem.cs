/*
 * Fills one combat-power leaderboard row with rank, name, level, power and icon, styles its
 * background and water sprite by rank, and opens the competitor info window for that player when
 * clicked.
 */
using UnityEngine;

public class RankCombatItem : MonoBehaviour
{
    public UILabel RankLabel;
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel CombatLabel;
    public UITexture IconSprite;
    public UISprite BGSprite;
    public UISprite WaterSprite;
    private BaseRankCombatData mBaseRankCombatData;

    public void InitItem(BaseRankCombatData tData)
    {
        mBaseRankCombatData = tData;
        RankLabel.text = tData.rank.ToString();
        // The background sprite and the water colour both depend only on the rank value.
        BGSprite.spriteName = NounMapper.GetRankBGSprite(tData.rank);
        NameLabel.text = tData.name;
        LevelLabel.text = Tools.ToLevelString(tData.level);
        CombatLabel.text = tData.battlePower.ToString();
        IconSprite.mainTexture = ResourceLoader.loadHeroIcon(tData.Icon);
        WaterSprite.color = NounMapper.GetRankWaterColor(tData.rank);
    }

    public void OnClickItem()
    {
        // Uses the player id stored by InitItem, so InitItem must run before a click.
        UIWindowManager.Instance.OpenWindow(WindowID.CompetitorInfoPanel, mBaseRankCombatData.playerId);
    }
}
