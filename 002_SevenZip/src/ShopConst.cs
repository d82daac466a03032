public enum ShopEvent
{
    ShopDataRespose,    //获取商店返回
    BuyItemResponse,    //购买物品返回
    ResetItemResponse,  //重置商店返回
    EnterLuckTavern,    //进入神秘酒馆
    EnterTreasure,      //进入聚宝盆
    LuckTavernBuyTime,  //购买神秘酒馆次数
    TreasureBuyTime,    //购买聚宝盆次数
    LuckTavernReward,   //神秘酒馆奖励累计
    TreasureReward,     //聚宝盆奖励累计
    EnterElfTreasures , //进入精灵之井
    ResetElfTreasures , //重置精灵之井次数
    BuyElfTreasures , // 精灵之井进行 抽卡
    ElfTreasuresMayDrop, //精灵之井 查看每种元素每个英雄可抽取的概率
}

/// <summary>
/// RandomShop is 1, so HonourShop is 2 and SocialityShop_n is n plus 2, which gives 3 to 12.
/// </summary>
public enum ShopType
{
	RandomShop = 1,			// 随机商店
	HonourShop,				// 荣耀商店
	SocialityShop_1,		// 公会商店
	SocialityShop_2,
	SocialityShop_3,
	SocialityShop_4,
	SocialityShop_5,
	SocialityShop_6,
	SocialityShop_7,
	SocialityShop_8,
    SocialityShop_9,
    SocialityShop_10,
}
