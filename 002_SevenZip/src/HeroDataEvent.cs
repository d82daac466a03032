/// <summary>
/// Implicit values; inserting a member renumbers every event after it.
/// </summary>
public enum HeroDataEvent
{
	HeroListDataResponse,
	HeroListDataChange,         // 英雄卡牌列表变化了
	SingleHeroDataChange,		// 英雄数据变化
	WearEqipmentSuccess,		// 穿戴装备成功
	ComposeEquipSuccess,		// 合成装备成功
	ComposeItemSuccess,			// 合成装备说明成功
	EquipmentSagecraftResponse,//圣器装备
	UpdateStarResponse,			//升星响应
	UpdateQualityResponse,			//进阶响应
	UpdateHeroLevelResponse,			//升级响应
	ResolveHeroResponse,		//分解英雄
    ViewHandBookListResponse,    //查看图鉴
	CallHeroResponse,//召唤英雄
	HeroBuyAvatar,           //购买英雄头像
	HeroChangeAvatar,           //切换英雄头像
	HeroLevelChange,			//英雄等级变化
}
