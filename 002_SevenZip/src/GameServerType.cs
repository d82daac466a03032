/// <summary>
/// Server status values -1, 1, 2 and 3; none is 0, so default(GameServerType) matches no member.
/// </summary>
public enum GameServerType
{
	//火爆
	ServerStatusRepait = -1,
	ServerStatusNormal = 1,
	ServerStatusFull = 2,
	ServerStatusRecommend = 3,
}
