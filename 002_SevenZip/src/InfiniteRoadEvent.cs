//无尽之路协议
public enum InfiniteRoadEvent
{
	/// <summary>
	/// Values follow declaration order, starting from 0 for InfiniteRoadCheck.
	/// </summary>
	InfiniteRoadCheck,
	InfiniteRoadChoose,
	InfiniteRoadFinalReward,
	InfiniteRoadSweepOnce,
	InfiniteRoadSweepAll
}
