/// <summary>
/// Implicit values 0 to 6, following declaration order.
/// </summary>
public enum RuleType
{
    CompeteRule,        //竞技场
    RelicDefendRule,    //圣域争霸
    WarpWorldRule,      //异界入侵
    BurningCrusadeRule, //燃烧圣境
    GuildRule,        //公会
    GuildContestRule,        //公会战
    GuildBossChallengeRule,        //公会boss战
}
