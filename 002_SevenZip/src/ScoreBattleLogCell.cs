/*
 * Builds one row of the score battle log from a ReportItem. The config decides which side attacked
 * and how many stars were dimmed, and the cell shows either the friend or the enemy layout of
 * BattleLogItem.
 */
using UnityEngine;

public class ScoreBattleLogCellConfig {
    public bool     isFriend;
    public string   friendName;
    public string   enemyName;
    public int      star;
    public int      fakeStar;

    /// <summary>
    /// isFriend is true when the report's guild matches the current player's guild. fakeStar is the
    /// number of stars earned but not newly gained: star 3 with gainStar 1 gives 2 dimmed stars.
    /// </summary>
    public static ScoreBattleLogCellConfig configScoreBattleLogCell(ReportItem pItem) {
        return new ScoreBattleLogCellConfig {
            isFriend = pItem.guildID == SocialityInfoData.getCurrent().guildID,
            friendName = pItem.attackerName,
            enemyName = pItem.defenderName,
            star = pItem.star,
            fakeStar = pItem.star - pItem.gainStar,
        };
    }
}

public class ScoreBattleLogCell : ListCell {
    private ScoreBattleLogCellConfig config;

    public BattleLogItem friendItem;
    public BattleLogItem enemyItem;

    public void initScoreBattleLogCell(ScoreBattleLogCellConfig pConfig) {
        config = pConfig;

        friendItem.gameObject.SetActive(config.isFriend);
        // Only one item is visible, but both are filled below, with the enemy item taking the
        // names in swapped order.
        enemyItem.gameObject.SetActive(config.isFriend == false);

        friendItem.initBattleLogItem(config.friendName, config.enemyName, config.star, config.fakeStar);
        enemyItem.initBattleLogItem(config.enemyName, config.friendName, config.star, config.fakeStar);
    }
}
