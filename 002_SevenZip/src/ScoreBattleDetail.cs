/*
 * Builds the battle phase from one server node. Both camps go through GuildCamp, then the lock
 * couples and the attack log are read, and each list is left empty when its field is not an array.
 */
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// The battle phase of the score battle: both camps, the running attacks and the attack log.
/// </summary>
public class ScoreBattleDetail
{
	public GuildCamp friendCamp;
	public GuildCamp enemyCamp;
	public List<LockCouple> lockList;
	public List<ReportItem> reportList;

	public static ScoreBattleDetail parseScoreBattleDetail(JSONNode pNode)
	{
		ScoreBattleDetail detail = new ScoreBattleDetail();
		detail.friendCamp = GuildCamp.parseGuildCamp(pNode["friendCamp"]);
		detail.enemyCamp = GuildCamp.parseGuildCamp(pNode["enemyCamp"]);
		// Each list is made before its check, so callers can count or loop it without a null test.
		detail.lockList = new List<LockCouple>();
		if(pNode["lockList"] is JSONArray)
		{
			foreach(JSONNode lockNode in (JSONArray)pNode["lockList"])
			{
				detail.lockList.Add(LockCouple.parseLockCouple(lockNode));
			}
		}
		detail.reportList = new List<ReportItem>();
		if(pNode["reportList"] is JSONArray)
		{
			foreach(JSONNode reportNode in (JSONArray)pNode["reportList"])
			{
				detail.reportList.Add(ReportItem.parseReportItem(reportNode));
			}
		}
		return detail;
	}
}
