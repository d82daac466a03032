/// <summary>
/// Explicit ids are not in listed order: HeroExp is 2, BattleFieldFeat is 8 and VIPExp is 11.
/// </summary>
public enum ResourceType
{
    None = 0,
    PlayerExp = 1,//玩家经验
    VIPExp = 11,//VIP经验
    Gold = 3,//金币
    Diamond = 4,//钻石
    Energy = 5,//体力
    Honour = 6,//荣耀(格斗场积分)
    Contribution = 7,//贡献
    Item = 9, //道具
    Hero = 10, //英雄
    Package = 12, //礼包
    HeroExp = 2, //英雄经验
    BattleFieldFeat = 8,    //战功
}
