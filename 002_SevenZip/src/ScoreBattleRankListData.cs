/*
 * Requests the ranking with an empty body and splits the reply into five lists, one per group key.
 * Each list is built by parseGroup and ordered by rank.
 */
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 战功赛排行: one ranking per battle size (5, 10, 15, 20 and 25 members), each by rank.
/// </summary>
public class ScoreBattleRankListData : BaseData
{
	public List<ScoreBattleRankData> Group5List;
	public List<ScoreBattleRankData> Group10List;
	public List<ScoreBattleRankData> Group15List;
	public List<ScoreBattleRankData> Group20List;
	public List<ScoreBattleRankData> Group25List;

	public static void RequestScoreBattleRankListData()
	{
		JSONClass requestData = new JSONClass();
        NetworkManager.Instance.sendData(20007, requestData);
	}

	public static ScoreBattleRankListData ParseData(JSONNode pNode)
	{
		ScoreBattleRankListData data = new ScoreBattleRankListData();
		data.Group5List = parseGroup(pNode["group5List"]);
		data.Group10List = parseGroup(pNode["group10List"]);
		data.Group15List = parseGroup(pNode["group15List"]);
		data.Group20List = parseGroup(pNode["group20List"]);
		data.Group25List = parseGroup(pNode["group25List"]);
		return data;
	}

	/// <summary>
	/// A missing or non-array group gives an empty list, not null, so all five lists are always
	/// set.
	/// </summary>
	private static List<ScoreBattleRankData> parseGroup(JSONNode pNode)
	{
		List<ScoreBattleRankData> list = new List<ScoreBattleRankData>();
		if(pNode is JSONArray)
		{
			foreach(JSONNode rankNode in (JSONArray)pNode)
			{
				list.Add(ScoreBattleRankData.ParseData(rankNode));
			}
			// Sorts ascending by Rank whatever order the server sends, so ranks 3, 1, 2 become 1,
			// 2, 3.
			list.Sort((left, right) => left.Rank.CompareTo(right.Rank));
		}
		return list;
	}
}
