using UnityEngine;

/// <summary>
/// Holds the latest reply of each relic defence message; each field stays null until that reply
/// arrives.
/// </summary>
public class RelicDefendData
{	
    /// <summary>
    /// A小队信息
    /// </summary>
    public ViewRelicDefendData mViewRelicDefendData;

    /// <summary>
    /// 己方小队信息
    /// </summary>
    public ViewRelicTeamData mViewRelicTeamData;

    /// <summary>
    /// 点击加入遗迹战
    /// </summary>
    public JoinRelicDefendData mJoinRelicDefendData;

    /// <summary>
    /// 实时战况
    /// </summary>
    public ViewRelicBattleInfoData mViewRelicBattleInfoData;

    /// <summary>
    /// 回城
    /// </summary>
    public RelicBackToCastleData mRelicBackToCastleData;

    /// <summary>
    /// 瞬间恢复
    /// </summary>
    public RelicRecoveryHeroData mRelicRecoveryHeroData;

    /// <summary>
    /// 复活
    /// </summary>
    public RelicRebirthTeamData mRelicRebirthTeamData;

    /// <summary>
    /// 遗迹战结束
    /// </summary>
    public RelicBattleEndData mRelicBattleEndData;

    /// <summary>
    /// 获取免死盾
    /// </summary>
    public RelicGetImmortalShieldData mRelicGetImmortalShieldData;

    /// <summary>
    /// 攻打箭塔
    /// </summary>
    public RelicAttackTowerData mRelicAttackTowerData;
    /// <summary>
    /// Attack data subclasses read their target lists back from these fields, so they must hold the
    /// parsed replies.
    /// </summary>
    public RelicAttackTowerResultData mRelicAttackTowerResuletData;

    public RelicAttackMonsterData mRelicAttackMonsterData;
    public RelicAttackMonsterResultData mRelicAttackMonsterResultData;
    /// <summary>
    /// 攻打肉山
    /// </summary>
    public RelicAttackRoushanData mRelicAttackRoushanData;
    public RelicAttackRoushanResultData mRelicAttackRoushanResultData;

    /// <summary>
    /// 遗迹战战况记录
    /// </summary>
    public RelicBattleLogData mRelicBattleLogData;

    public ViewKillRankData mViewKillRankData;

    public RelicBuildingType AttackPoint;

    public RelicDefendData()
    {
    }
    /// <summary>
    /// Returns -1 before the join reply is stored, so -1 means not joined.
    /// </summary>
    public int GetMyCamp()
    {
        if (mJoinRelicDefendData != null)
            return mJoinRelicDefendData.CampId;
        else
            return -1;
    }
}
