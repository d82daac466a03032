/// <summary>
/// Five crusade event kinds, numbered 0 to 4 in declaration order.
/// </summary>
public enum CrusadeEvent
{
	CrusadeCheck,
	CrusadeEnemy,
	CrusadeChest,
	CrusadeResurge,
	CrusadeSwept
}
