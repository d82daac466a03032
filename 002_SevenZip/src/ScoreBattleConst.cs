public enum ScoreBattleEvent
{
    Check = 0,       //检查玩家积分战信息
    SetDefence,     //布防
    SignUp,         //报名参战
    CheckAllied,    // 检查看有无同盟
    CheckGarrison,  //检查驻军信息
    RankList,       //击杀排行榜
}

//积分战状态，跟据此状态，判断玩家能执行的操作         
public enum ScoreBattleState
{
    /// <summary>
    /// None is 999, outside 0 to 4, so it never collides with a real state.
    /// </summary>
    None = 999,
    SignUp = 0, //报名状态(具有战斗资格，可报名参战)
    Match = 1,  //匹配状态(为等待匹配状态，显示匹配界面，再重新请求服务器)
    Fight = 2,  //战斗状态(为战斗中状态，需显示主界面,可与boss进行战斗)
    Over = 3,   //战斗已结束状态(为战斗已结束状态，显示结束界面,再显示结束界面2秒后重新请求服务器)
    Wait = 4,   //等待开启状态(为玩家可报名时间已过5分钟时，则玩家报名无效，需要显示等待开启界面,需刷新下一场比赛时间)
}
