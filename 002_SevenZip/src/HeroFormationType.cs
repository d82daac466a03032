/// <summary>
/// 界面英雄布阵
/// </summary>
public enum HeroFormationType
{
    /// <summary>
    /// 未设置
    /// </summary>
    None,

    /// <summary>
    /// 主线布阵
    /// </summary>
    MainLine,

    /// <summary>
    /// 竞技场进攻布阵
    /// </summary>
    ArenaAttack,

    /// <summary>
    /// 远征布阵
    /// </summary>
    BurningCrusade,
    /// <summary>
    /// 无尽之路
    /// </summary>
    InfiniteRoad,

    /// <summary>
    /// 好友切磋
    /// </summary>
    FriendFight,
    /// <summary>
    /// 竞技场防守
    /// </summary>
    ArenaDefence,
    /// <summary>
    /// 积分赛防守
    /// </summary>
    ScoreBattleDefence,
    /// <summary>
    /// 所有英雄
    /// </summary>
    AllHeroes,
}
