/// <summary>
/// LuckyTavern is 0 and Treasure is 1, taken implicitly from declaration order.
/// </summary>
public enum CardShowType
{
	LuckyTavern,//神秘酒馆 累计奖励卡牌弹出
	Treasure,   //聚宝盆 累计奖励卡牌弹出
}
