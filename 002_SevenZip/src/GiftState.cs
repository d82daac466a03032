/// <summary>
/// Implicit values 0 to 7, so member order defines each state's number.
/// </summary>
public enum GiftState
{
	UnComplete, //未完成
	Competed,   //完成
	Gained,	 //已领取
	TimeOver,   //时间已到
	VIP,		//VIP等级
	Charge,		//是否充值
	CountOver,	//大于领取次数
	Buy,		//是否购买
}
