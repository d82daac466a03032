/// <summary>
/// Implicit values 0 to 19; the response events come first, followed by the data-change and attack
/// events.
/// </summary>
public enum RelicDefendEvent
{
    ViewRelicDefendResponse,    //请求可防守队伍
    ViewRelicTeamResponse,     //请求防守对象队伍
    JoinRelicDefendResponse,    //是否加入圣域争霸防守
    ViewRelicBattleInfoResponse,//查看圣域争霸扫荡信息
    RelicBackToCastleResponse, //圣域争霸 时候终止扫荡
    RelicRecoveryHeroResponse,//圣域争霸 时候恢复队伍
    RelicRebirthTeamResponse,//圣域争霸 时候复活队伍
    RelicBattleEndResponse, //结束扫荡信息
    RelicGetImmortalShieldResponse,//获得免死令牌
    RelicBattleLogResponse,//查看战斗日志
    ViewKillRankDataResponse,//查看排行
    RuneDataChange,//更新符文
    BattleInfoDataChange,//更新战场信息
    RelicAttackTowerResponse, //塔攻击信息
    RelicAttackTowerResultResponse,//塔攻击结果
    RelicAttackMonsterResponse,//妖仙信息
    RelicAttackMonsterResultResponse,//妖仙结果
    RelicAttackRoushanResponse, //肉山信息
    RelicAttackRoushanResultResponse,//肉山结果
    RelicAttackResultError, //攻击结果错误
}

//圣域争霸建筑类型
public enum RelicBuildingType
{
    /// <summary>
    /// Tower ids pair per lane, with Sentinel on the odd ids and Scourge on the even ids from 1 to
    /// 6; 7 and 8 are the neutral points.
    /// </summary>
    SentinelTopTower = 1,
    ScourgeTopTower = 2,
    SentinelCenterTower = 3,
    ScourgeCenterTower = 4,
    SentinelDownTower = 5,
    ScourgeDownTower = 6,
    MonsterPoint = 7,   //妖仙
    RoushanPoint = 8,   //肉山
}
