/// <summary>
/// Applies a hero star upgrade: closes the wait dialog, stores the reply and removes each listed
/// item from the bag. It then passes Gold to UpdatePlayerResource and raises UpdateStarResponse
/// with the upgraded card.
/// </summary>
public class UpdateHeroStarDataHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		UpdateHeroStarData mData = UpdateHeroStarData.parseUpdateHeroStarData(pJsonNode);
		Singleton<DataManager>.Instance.setData<UpdateHeroStarData>(mData);
		foreach(var item in mData.ItemDataList)
			BagData.RemoveItem(item.ToBagItemData());
		ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold,mData.Gold);
		RaiseEvent(HeroDataEvent.UpdateStarResponse.ToString(),mData.CardUnitData);
	}
}
