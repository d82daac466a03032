/*
 * Reads one ranking row from the server. The JSON keys rank and score are lower-case while the
 * fields Rank and Score are not.
 */
using SimpleJSON;

/// <summary>
/// One guild of the score battle ranking.
/// </summary>
public class ScoreBattleRankData
{
	public int Rank;
	public long allianceID;
	public string allianceName;
	public string serverName;
	public int Score;

	public static ScoreBattleRankData ParseData(JSONNode pNode)
	{
		ScoreBattleRankData data = new ScoreBattleRankData();
		data.Rank = (int)pNode["rank"];
		data.allianceID = (long)pNode["allianceID"];
		data.allianceName = pNode["allianceName"].Value;
		data.serverName = pNode["serverName"].Value;
		data.Score = (int)pNode["score"];
		return data;
	}
}
