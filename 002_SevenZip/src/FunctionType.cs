/// <summary>
/// Function ids (uiID of the function table) that FunctionDataStore.isFunctionOpen checks. They are
/// ints so that they pass as ids without a cast. Key 29 is the exchange code entry, Bulletin 61 the
/// announcement, Comment 65 the rating prompt, ScoreBattle 77 and BossBattle 78 the guild battles
/// WorldUI opens; no caller names the ids of the others, which take the next free ids after 78.
/// </summary>
public static class FunctionType
{
    public const int Key = 29;              //兑换码
    public const int Bulletin = 61;         //公告
    public const int Comment = 65;          //评论
    public const int ScoreBattle = 77;      //积分战
    public const int BossBattle = 78;       //公会boss
    public const int TerritoryBattle = 79;  //领地战
    public const int GuildSkill = 80;       //公会科技
    public const int Welfare = 81;          //福利
    public const int ActivityAD = 82;       //活动广告图
}
