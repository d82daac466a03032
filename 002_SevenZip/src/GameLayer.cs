/// <summary>
/// Unity layer indices must stay within 0 to 31. As a mask, UI is 1 &lt;&lt; 31, which is negative
/// as an int.
/// </summary>
public enum GameLayer
{
	Default = 0,
	SceneLayer = 8,  //场景层
	HeroLayer = 9,  //英雄层
	EffectLayer = 10, //特效层
	SpecialHeroLayer = 11, //特属英雄层
	RelicLayer = 25,   //圣域争霸层
	TransitionLayer = 26,  //切屏层
	TreasureLayer = 27, //聚宝盆层
	UITips = 28,		//飘字层
	MaskUI = 29,  //遮罩层
	SpecialLayer = 30,  //新手们层
	UI = 31,  //ui层
}
