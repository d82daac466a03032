/// <summary>
/// The tab the VIP window opens on, passed as its first argument: 0 the VIP page, 1 recharge and 2
/// the welfare page.
/// </summary>
public enum eVipEnumType
{
    NormalVip = 0,  //VIP特权
    RechargeVip = 1,//充值
    GoldExchange = 2,//福利
}
