/// <summary>
/// Implicit values 0 to 2, following declaration order.
/// </summary>
public enum SignEvent
{
	OpenSignDataResponse, // 签到主界面
	SignDataResponse, // 签到
    RetroactiveDataResponse, // 补签
}
