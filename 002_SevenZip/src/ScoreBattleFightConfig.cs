/*
 * Turns ScoreBattleCheckData into a view config for the score battle screen. Two factories build
 * it: one for a battle in progress and one for a finished result. The lookup methods search the
 * copied report and lock lists by attacker, defender or target.
 */
using System.Collections.Generic;

public class ScoreBattleFightConfig {
    public bool         isResult;
    public bool         isInBattle;
    public long         timeLeft;
    //battle result
    public int          gainStars;
    //battle state
    public int          attackCount;
    //battle detail
    public int          friendStars;
    public int          enemyStars;
    public string       friendName;
    public string       enemyName;
    public List<GuildGarrison> friendGarrisons;
    public List<GuildGarrison> enemyGarrisons;
    public List<LockCouple>    lockList;
    public List<ReportItem>    reportList;

    /// <summary>
    /// In-battle view. attackCount becomes the attacks left out of 2: a server count of 0 gives 2
    /// and a count of 1 gives 1. Outside a battle it is 0.
    /// </summary>
    public static ScoreBattleFightConfig configScoreBattleFightWithData(ScoreBattleCheckData pCheckData) {
        ScoreBattleFightConfig re = new ScoreBattleFightConfig();

        re.isResult = false;
        re.isInBattle = pCheckData.isInBattle;
        re.timeLeft = pCheckData.timeLeft;

        re.gainStars = pCheckData.gainStar;
        re.attackCount = re.isInBattle ? 2 - pCheckData.attackCount : 0;

        re.friendStars = pCheckData.battleDetail.friendCamp.totalStar;
        re.enemyStars = pCheckData.battleDetail.enemyCamp.totalStar;
        re.friendName = pCheckData.battleDetail.friendCamp.guildName;
        re.enemyName = pCheckData.battleDetail.enemyCamp.guildName;
        // The lists are copied into new List objects, so adding or removing entries here leaves
        // the check data's lists unchanged. The elements themselves are shared.
        re.friendGarrisons = new List<GuildGarrison>(pCheckData.battleDetail.friendCamp.garrisonList);
        re.enemyGarrisons = new List<GuildGarrison>(pCheckData.battleDetail.enemyCamp.garrisonList);
        re.lockList = new List<LockCouple>(pCheckData.battleDetail.lockList);
        re.reportList = new List<ReportItem>(pCheckData.battleDetail.reportList);

        return re;
    }

    /// <summary>
    /// Result view. It is never in battle and has no attacks left, but it carries the same star
    /// totals, garrisons, locks and reports as the in-battle view.
    /// </summary>
    public static ScoreBattleFightConfig configScoreBattleResultWithData(ScoreBattleCheckData pCheckData) {
        ScoreBattleFightConfig re = new ScoreBattleFightConfig();

        re.isResult = true;
        re.isInBattle = false;
        re.timeLeft = pCheckData.timeLeft;

        re.gainStars = pCheckData.gainStar;
        re.attackCount = 0;

        re.friendStars = pCheckData.battleDetail.friendCamp.totalStar;
        re.enemyStars = pCheckData.battleDetail.enemyCamp.totalStar;
        re.friendName = pCheckData.battleDetail.friendCamp.guildName;
        re.enemyName = pCheckData.battleDetail.enemyCamp.guildName;
        re.friendGarrisons = new List<GuildGarrison>(pCheckData.battleDetail.friendCamp.garrisonList);
        re.enemyGarrisons = new List<GuildGarrison>(pCheckData.battleDetail.enemyCamp.garrisonList);
        re.lockList = new List<LockCouple>(pCheckData.battleDetail.lockList);
        re.reportList = new List<ReportItem>(pCheckData.battleDetail.reportList);

        return re;
    }

    //PUBLIC METHOD
    public ReportItem getFirstAttackOfAttacker(long pAttackerID) {
        ReportItem tReport = null;
        foreach (ReportItem tItem in reportList) {
            if (tItem.attackerID == pAttackerID && tItem.attackNumber == 1) {
                tReport = tItem;
            }
        }
        return tReport;
    }

    public ReportItem getSecondAttackOfAttacker(long pAttackerID) {
        ReportItem tReport = null;
        foreach (ReportItem tItem in reportList)
        {
            if (tItem.attackerID == pAttackerID && tItem.attackNumber == 2)
            {
                tReport = tItem;
            }
        }
        return tReport;
    }

    /// <summary>
    /// Keeps the report with the most stars against this defender. On a tie, the earlier report
    /// stays because only a strictly higher star replaces it. It returns null if the defender has
    /// no reports.
    /// </summary>
    public ReportItem getEnemyBestAttackOfDefender(long pDefenderID) {
        ReportItem tReport = null;
        foreach (ReportItem tItem in reportList) {
            if (tItem.defenderID == pDefenderID) {
                if (tReport == null) {
                    tReport = tItem;
                } else if (tItem.star > tReport.star) {
                    tReport = tItem;
                }
            }
        }
        return tReport;
    }

    public bool isTargetUnderAttack(long pTargetID) {
        //最多只会有一个该TID的信息
        return lockList.Find((obj) => { return obj.targetID == pTargetID; }) == null ? false : true;
    }

    /// <summary>
    /// Names the friendly player who holds the lock on this target. The result is "None" when
    /// nothing is locked, or "Unknown" when the lock's player is not among the friend garrisons.
    /// </summary>
    public string attackerNameOfTarget(long pTargetID) {
        //最多只会有一个该TID的信息
        LockCouple tCouple = lockList.Find((obj) => { return obj.targetID == pTargetID; });
        if (tCouple == null) {
            return "None";
        }
        //最多只有一个该pid的信息
        GuildGarrison tGarrison = friendGarrisons.Find((obj) => { return obj.player.playerID == tCouple.playerID; });
        if (tGarrison == null) {
            //应该不会出现
            return "Unknown";
        }
        
        return tGarrison.player.playerName;
    }
}
