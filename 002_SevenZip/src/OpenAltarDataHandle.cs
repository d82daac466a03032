/*
 * Handles altar replies: OpenAltarDataHandle stores the altar state, while UseAltarDataHandle
 * applies the result of using an altar, updating altar data, resources, gold and diamond.
 */
using System.Collections.Generic;
using SimpleJSON;

public class OpenAltarDataHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		OpenAltarData pOpenAltarData = OpenAltarData.parseOpenAltarData(pJsonNode);
		DataManager.Instance.setData<OpenAltarData>(pOpenAltarData);
		
		RaiseEvent(AltarDataEvent.AltarDataResponse.ToString());
	}
}

public class UseAltarDataHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);
		UseAltarData pUseAltarData = UseAltarData.ParseUseAltarData(pJsonNode);
		DataManager.Instance.setData<UseAltarData>(pUseAltarData);
		
		//OpenAltarData 更新数据
		List<ResourceData> pResList = new List<ResourceData>();
		
		// Each altar result holds its own earnResoursList; flattening them lets updateResourceData
		// apply all gains in one call, e.g. results with 2 and 3 entries give a list of 5.
		foreach(AltarResourceData pAltarResData in pUseAltarData.altarResourceList)
		{
			foreach(ResourceData pResData in pAltarResData.earnResoursList)
			{
				pResList.Add(pResData);
			}
		}
		
		OpenAltarData.UpdateData(pUseAltarData.mAltarData);
		ResourceData.updateResourceData(pResList);
		// Gold and diamond are then set to the totals from the reply.
		ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, pUseAltarData.Gold);
		ResourceData.UpdatePlayerResource(PlayerAttributeType.Diamond, pUseAltarData.Diamond);
		
		RaiseEvent(AltarDataEvent.UseAltarDataResponse.ToString());
	}
}
