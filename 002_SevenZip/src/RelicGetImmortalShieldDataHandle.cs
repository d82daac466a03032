/*
 * Handles a shield-gain reply. After the base handling, it closes the wait tip and updates the
 * battle info from the parsed data. It then credits the listed resources and shows them in the
 * reward dialog.
 */
using System.Collections.Generic;

public class RelicGetImmortalShieldDataHandle : BaseDataHandler {
	
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		base.handleCorrect (pCodeState, pJsonNode);
		Singleton<UIWindowManager> .Instance.CloseWindow(WindowID.DlgTipWait);
		RelicGetImmortalShieldData data = RelicGetImmortalShieldData.ParseData(pJsonNode);
		ViewRelicBattleInfoData.UpdateByGetShieldData(data);
		List<ResourceData> resourceData = new List<ResourceData >();
		
		// The rewards come from local gain-shield metadata keyed by GainShieldNumber, not from the
		// reply itself.
		foreach(var temp in GainShieldDataStore.getMetadata(data.GainShieldNumber).gainResourceList)
		{
			resourceData.Add(ResourceData.FromString(temp));
		}
		ResourceData.updateResourceData(resourceData);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward,RewardDataType.ResourceData,resourceData);
		
	}
}
