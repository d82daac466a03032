/// <summary>
/// 英雄阵营
/// </summary>
public enum HeroGroup
{
	/// <summary>
	/// All has no explicit value and follows Enemy, so it is 3.
	/// </summary>
	None = 0,	
	Friend = 1,	
	Enemy = 2,
	All,
}
