/// <summary>
/// Default is 0 and means no platform; Ios is 1 and Android is 2.
/// </summary>
public enum GamePlatform
{
	/// <summary>
	/// 无
	/// </summary>
	Default,
	/// <summary>
	/// IOS
	/// </summary>
	Ios,
	/// <summary>
	/// Android
	/// </summary>
	Android
};
