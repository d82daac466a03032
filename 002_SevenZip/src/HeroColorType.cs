/// <summary>
/// Explicit values 0 to 3; White is 0 and so the default colour.
/// </summary>
public enum HeroColorType
{
	White = 0,		// 白色
	Green = 1,		// 绿色	
	Blue = 2,		// 蓝色	
	Purple = 3,		// 紫色
}
