/*
 * Handles opening a crusade chest: it stores the reply, applies the rewards and records the chest
 * id on the current check data.
 */
using SimpleJSON;

public class CrusadeChestDataHandler:BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		CrusadeChestData pChestData = CrusadeChestData.parseCrusadeChestData(pJsonNode);
		DataManager.Instance.setData<CrusadeChestData>(pChestData);
		// CrusadeChest listeners run before the rewards and chestID are applied; CrusadeCheck is
		// raised afterwards for the updated state.
		RaiseEvent(CrusadeEvent.CrusadeChest.ToString());

		ResourceData.updateResourceData(pChestData.rewards);
		CrusadeCheckData.getCurrent().chestID = pChestData.chestID;

		RaiseEvent(CrusadeEvent.CrusadeCheck.ToString());
	}
}
