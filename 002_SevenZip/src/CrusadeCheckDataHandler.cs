/*
 * Replaces the stored CrusadeCheckData with the parsed reply, then raises CrusadeCheck.
 */
using SimpleJSON;

public class CrusadeCheckDataHandler:BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		DataManager.Instance.setData<CrusadeCheckData>(CrusadeCheckData.parseCrusadeCheckData(pJsonNode));
		RaiseEvent(CrusadeEvent.CrusadeCheck.ToString());
	}
}
