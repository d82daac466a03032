/// <summary>
/// Explicit values 0 to 3; default(ColorType) is Red.
/// </summary>
public enum ColorType
{
	/// <summary>
	/// 红色
	/// </summary>
	Red = 0,
	/// <summary>
	/// 绿色
	/// </summary>
	Green = 1,
	/// <summary>
	/// 蓝色
	/// </summary>
	Blue = 2,
	/// <summary>
	/// 黄色
	/// </summary>
	Yellow = 3,
};
