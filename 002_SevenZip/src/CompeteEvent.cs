/// <summary>
/// Values are implicit, so inserting a member mid-list shifts every later value.
/// </summary>
public enum CompeteEvent
{
	CreateDefendTeam,	// 创建防守队伍
	CreateDefendTeamResponse,  //竞技场创建防守队伍返回

	PlayerCompeteDataResponse,  // 竞技场详细
	ChallengerListDataResponse, // 可挑战列表返回
	QueryCompetitorDataResponse, //请求挑战玩家
	SaveDefendTeamResponse, //保存防守队伍返回
	CompeteRankDataResponse,	//查看排行榜
	FightLogResponse,	//查看日志
	BuyChallengeDataRespose,    //购买挑战次数
}
