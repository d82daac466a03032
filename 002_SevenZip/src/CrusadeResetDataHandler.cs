/*
 * A reset reply carries full check data, which replaces the stored CrusadeCheckData before
 * CrusadeCheck is raised.
 */
using SimpleJSON;
using UnityEngine;

public class CrusadeResetDataHandler:BaseDataHandler
{
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		DataManager.Instance.setData<CrusadeCheckData>(CrusadeCheckData.parseCrusadeCheckData(pJsonNode));

		RaiseEvent(CrusadeEvent.CrusadeCheck.ToString());
	}
}
