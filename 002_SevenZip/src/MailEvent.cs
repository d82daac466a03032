/// <summary>
/// Explicit values 0 to 2, matching declaration order.
/// </summary>
public enum MailEvent
{
	MailDataResponse = 0,	//返回邮件数据
	ReadMailResponse = 1, // 阅读邮件
	GetMailRewardResponse = 2,	// 领取邮件奖励
}
