/*
 * Stores the parsed enemy data in the current check data's dictionary under its crusadeID,
 * replacing any earlier entry with that id.
 */
using SimpleJSON;

public class CrusadeEnemyDataHandler:BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		CrusadeEnemyData pEnemyData = CrusadeEnemyData.parseCrusadeEnemyData(pJsonNode);
		CrusadeCheckData.getCurrent().crusadeEnemyDic[pEnemyData.crusadeID] = pEnemyData;
		RaiseEvent(CrusadeEvent.CrusadeEnemy.ToString());
	}
}
