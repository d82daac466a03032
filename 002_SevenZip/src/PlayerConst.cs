/// <summary>
/// Attribute ids start at 1, so 0 matches no attribute.
/// </summary>
public enum PlayerAttributeType
{
    Level = 1,//玩家等级
    Experience = 2,//玩家经验
    Name = 3,//玩家名字
    Avatar = 4,//玩家头像
    CurrentEnergy = 5,//当前体力值
    MaxEnergy = 6,//最大体力值
    LastRecoveryTime = 7,//上次体力恢复的时间
    Gold = 8,//玩家金币
    Diamond = 9,//玩家钻石
    VIPLevel = 10,//VIP等级
}

public enum PlayerDataEvent
{
    PlayerDetailEvent = 0,//角色详细
    PlayerReadyEnterEvent = 1,//准备进入
}
