/// <summary>
/// Applies a hero quality upgrade: closes the wait dialog, stores the reply, passes Gold to
/// UpdatePlayerResource, and records the hero's id and new quality in the handbook. Returned items
/// are shown in the reward dialog only when the list is non-empty. They are added to the bag, and
/// the upgraded card is passed with UpdateQualityResponse.
/// </summary>
public class UpdateHeroQualityDataHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		UpdateHeroQualityData mData = UpdateHeroQualityData.parseUpdateHeroQualityData(pJsonNode);
		Singleton<DataManager>.Instance.setData<UpdateHeroQualityData>(mData);
		ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold,mData.Gold);
		ViewHandBookData.AddNewHandBookData(new HandBookData{heroId = mData.CardUnitData.heroBaseData.heroId,quality = mData.CardUnitData.heroBaseData.quality });
		if(mData.ItemDataList.Count > 0)
			Singleton<UIWindowManager>.Instance.OpenWindow (WindowID.DlgGetReward,RewardDataType.ItemData,mData.ItemDataList);
		foreach(var item in mData.ItemDataList)
			BagData.AddItem(item.ToBagItemData());
		RaiseEvent(HeroDataEvent.UpdateQualityResponse.ToString(),mData.CardUnitData);
	}
}
