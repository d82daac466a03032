/*
 * Stores the parsed main-line start data, sets current energy to the value in the reply and raises
 * MainLineStart.
 */
using SimpleJSON;

//主线战斗开启信息
public class BattleStartDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		BattleStartData pStartData = BattleStartData.parseBattleStartData(pJsonNode);
		DataManager.Instance.setData<BattleStartData>(pStartData);

		ResourceData.UpdatePlayerResource (PlayerAttributeType.CurrentEnergy, pStartData.Energy);

		RaiseEvent(BattleEvent.MainLineStart.ToString());
	}
}
