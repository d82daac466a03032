/*
 * Sends an attack on a target's garrison with the chosen hero IDs in the order given. The reply
 * carries no fields, so parsing gives an empty object whatever the node holds.
 */
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 战功赛开战: attacks the garrison of pTargetID with the given heroes.
/// </summary>
public class ScoreBattleStartData : BaseData
{
	public static void requestScoreBattleStartData(long pTargetID, List<int> pHeroIDs)
	{
		JSONClass requestData = new JSONClass();
		requestData["targetID"] = pTargetID;
		JSONArray heroArray = new JSONArray();
		foreach(int heroID in pHeroIDs)
		{
			heroArray.Add(new JSONData(heroID));
		}
		requestData["heroIds"] = heroArray;
        NetworkManager.Instance.sendData(20004, requestData);
	}

	public static ScoreBattleStartData parseScoreBattleStartData(JSONNode pNode)
	{
		return new ScoreBattleStartData();
	}
}
