/// <summary>
/// Declares buy and open-buy responses, one pair for coin and one for energy.
/// </summary>
public enum BuyResourceEvent
{
    BuyCoinDataResponse,
    OpenBuyCoinDataResponse,
    BuyEnergyDataResponse,
    OpenBuyEnergyDataResponse
}
