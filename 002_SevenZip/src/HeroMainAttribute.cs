/// <summary>
/// None is -1; the base attributes take 0 to 2 and the damage kinds take 10 and 20.
/// </summary>
public enum HeroMainAttribute
{
	None = -1,	//不知到属性
	Power = 0,		// 力量
	Agility =1,		// 敏捷
	Intelligence=2,		// 智力
	Physical = 10,   //物理
	Magical = 20, //魔法
}
