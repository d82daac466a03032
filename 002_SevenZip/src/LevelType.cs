/// <summary>
/// LevelTypeNone is 0, and the rest follow implicitly as 1 to 4.
/// </summary>
public enum LevelType
{
	LevelTypeNone=0,//空类型
	LevelTypeNormal,//普通关卡
	LevelTypeElite,//精英关卡
	LevelTypeResource,//资源关卡
	LevelTypeEquip,//装备关卡
};
