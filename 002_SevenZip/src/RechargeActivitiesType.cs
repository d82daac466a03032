public enum RechargeActivitiesType
{
	None = 0,
	FirstRecharge,//首充截至
	Level, //等级截至
	Weekly, // 每周商品
	Vip,	//VIP等级截至
	RechargeLimit,//充值金额截至
	ConsumeLimit,//消耗金额截至
	Lottery,//抽卡截至
	AmountLimit, //限购
	Arthas, //员工回馈
	VipBuy, //VIP购买
	LevelUpdate, //开服冲级活动
	DailyRecharge, //客户回馈 从无到有
	InviteCode, //分享得奖励  邀请码
	/// <summary>
	/// The Common types jump to 20, leaving 14 to 19 unused.
	/// </summary>
	CommonLogin = 20, //每日登录
	CommonTotalRecharge = 21, //累计充值
	CommonTotalConsume = 22, //累计消费
	CommonDailyRecharge = 23, //每日充值
	CommonFirstDailyRecharge = 24, //每日首充
	CommonTotalDailyRecharge = 25, //累计每日充值
}
