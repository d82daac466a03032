/*
 * Stores the parsed crusade start data in DataManager and raises CrusadeStart for listeners.
 */
using SimpleJSON;

//远征战斗开启信息
public class CrusadeStartDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		DataManager.Instance.setData<CrusadeStartData>( CrusadeStartData.parseCrusadeStartData(pJsonNode));
		
		RaiseEvent(BattleEvent.CrusadeStart.ToString());
	}
}
