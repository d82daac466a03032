/*
 * Stores a crusade battle result, raises CrusadeEnd, refreshes gold and asks the server for fresh
 * crusade check data.
 */
using SimpleJSON;

//远征战斗结束
public class CrusadeEndDataHandler:BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		CrusadeEndData pEndData = CrusadeEndData.parseCrusadeEndData(pJsonNode);
		DataManager.Instance.setData<CrusadeEndData>(pEndData);
		
		RaiseEvent(BattleEvent.CrusadeEnd.ToString());

		ResourceData.updatePlayerResource(PlayerAttributeType.Gold);

		CrusadeCheckData.requestCrusadeCheckData();
	}
	
	protected override void handlerError(int pCodeState, JSONNode pJsonNode)
	{
		// Code -8 raises CrusadeError; other codes use the base error handling.
		if (pCodeState == -8)
		{
			RaiseEvent(BattleEvent.CrusadeError.ToString());
		}
		else
		{
			base.handlerError(pCodeState, pJsonNode);
		}
	}
}
