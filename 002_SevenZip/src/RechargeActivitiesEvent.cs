/// <summary>
/// Recharge activity response event kinds, numbered 0 to 2 in order.
/// </summary>
public enum RechargeActivitiesEvent
{
	RechargeActivitiesInfoResponse,
	RechargeActivitiesGiftResponse,
	RechargeLotteryResponse,
}
