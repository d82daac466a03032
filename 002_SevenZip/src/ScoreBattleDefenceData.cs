/*
 * Sends the chosen defence hero IDs to the server, in the order given, and turns its reply into
 * the lineup and its battle point. A reply without a defenceHeroIDs array gives an empty list
 * rather than null.
 */
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 战功赛布防: the defence lineup that was set and its battle point.
/// </summary>
public class ScoreBattleDefenceData : BaseData
{
	public int battlePoint;
	public List<int> defenceHeroIDs;

	public static void requestScoreBattleDefenceData(List<int> pHeroIDs)
	{
		JSONClass requestData = new JSONClass();
		JSONArray heroArray = new JSONArray();
		foreach(int heroID in pHeroIDs)
		{
			heroArray.Add(new JSONData(heroID));
		}
		requestData["defenceHeroIDs"] = heroArray;
        NetworkManager.Instance.sendData(20001, requestData);
	}

	public static ScoreBattleDefenceData parseScoreBattleDefenceData(JSONNode pNode)
	{
		ScoreBattleDefenceData data = new ScoreBattleDefenceData();
		data.battlePoint = (int)pNode["battlePoint"];
		data.defenceHeroIDs = new List<int>();
		// The is-check keeps a missing or non-array field from being looped over, so the list
		// stays empty.
		if(pNode["defenceHeroIDs"] is JSONArray)
		{
			foreach(JSONNode idNode in (JSONArray)pNode["defenceHeroIDs"])
			{
				data.defenceHeroIDs.Add((int)idNode);
			}
		}
		return data;
	}
}
