using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 战功赛驻军: the hero cards defending the garrison of player targetID.
/// </summary>
public class ScoreBattleGarrisonData : BaseData
{
	public long targetID;
	public List<HeroCardUnitData> enemyCardList;

	public static void requestScoreBattleGarrisonData(long pTargetID)
	{
		JSONClass requestData = new JSONClass();
		requestData["targetID"] = pTargetID;
        NetworkManager.Instance.sendData(20003, requestData);
	}

	public static ScoreBattleGarrisonData parseScoreBattleGarrisonData(JSONNode pNode)
	{
		ScoreBattleGarrisonData data = new ScoreBattleGarrisonData();
		data.targetID = (long)pNode["targetID"];
		data.enemyCardList = new List<HeroCardUnitData>();
		if(pNode["enemyCardList"] is JSONArray)
		{
			foreach(JSONNode cardNode in (JSONArray)pNode["enemyCardList"])
			{
				data.enemyCardList.Add(HeroCardUnitData.parseHeroCardUnitData(cardNode));
			}
		}
		return data;
	}

	public static ScoreBattleGarrisonData getCurrent()
	{
		ScoreBattleGarrisonData data = DataManager.Instance.getData<ScoreBattleGarrisonData>();
		return data;
	}

	/// <summary>
	/// The defender's card of that hero in the stored garrison, or null.
	/// </summary>
	public static HeroCardUnitData getCardByID(int pHeroID)
	{
		return getCurrent().enemyCardList.Find(obj => obj.heroBaseData.heroId == pHeroID);
	}
}
