/// <summary>
/// Item table "type" values that sort the bag's tabs. The hero items keep the ItemType ids
/// (Equip 1, HeroSoul 6, HeroUpgrade 7, Expend 9); the crusade boss and arena items have no
/// ItemType member and take the ids after it, 12 to 15.
/// </summary>
public enum BagItemType
{
    HeroEquip = 1,              //英雄装备
    HeroSoul = 6,               //英雄灵魂石
    HeroBreakItem = 7,          //英雄进阶道具
    HeroExpItem = 9,            //英雄经验道具
    CrusadeBossChest = 12,      //焚风峡谷宝箱
    CrusadeBossKey = 13,        //焚风峡谷钥匙
    CrusadeBossChestRandom = 14,//焚风峡谷随机宝箱
    ArenaToken = 15,            //竞技场代币
}
