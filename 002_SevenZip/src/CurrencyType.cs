/// <summary>
/// RMB is 0 and is therefore the default currency.
/// </summary>
public enum CurrencyType
{
	// 货币
	RMB,
	/// <summary>
	/// 美元
	/// </summary>
	Dollar
}
