/// <summary>
/// Rank response event kinds, implicitly numbered 0 to 5.
/// </summary>
public enum RankDataEvent
{
    RankCombatResponse,                  //战斗力排行榜
    RankCompeteResponse,                 //竞技场排行榜
    RankPlayerLevelResponse,             //玩家等级排行榜
    RankSocilatyResponse,            //公会排行榜
    RankEndlessResponse,            //无尽之路排行榜
    RankRelicResponse,            //圣域争霸 排行榜
}
/// <summary>
/// RankType numbers differ from RankDataEvent's order: Combat is 2 here but 0 there, and None is
/// -1.
/// </summary>
public enum RankType
{
    None = -1,
    Compete = 0,
    PlayerLevel = 1,
    Combat = 2,
}
