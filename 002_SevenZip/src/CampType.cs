/// <summary>
/// Values don't follow declaration order: Scourge is 1 and Empty is 2.
/// </summary>
public enum CampType
{
	// 天灾
	Sentinel = 0,	
	// 中立
	Empty = 2,
	// 亡灵
	Scourge = 1,			
}
