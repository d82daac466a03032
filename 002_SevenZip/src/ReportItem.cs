using SimpleJSON;

/// <summary>
/// One attack of the score battle log. attackNumber is the attacker's first or second attack;
/// star is the stars won in it and gainStar the ones newly taken from the defender.
/// </summary>
public class ReportItem
{
	public long guildID;
	public long attackerID;
	public string attackerName;
	public long defenderID;
	public string defenderName;
	public int attackNumber;
	public int star;
	public int gainStar;

	public static ReportItem parseReportItem(JSONNode pNode)
	{
		ReportItem item = new ReportItem();
		item.guildID = (long)pNode["guildID"];
		item.attackerID = (long)pNode["attackerID"];
		item.attackerName = pNode["attackerName"].Value;
		item.defenderID = (long)pNode["defenderID"];
		item.defenderName = pNode["defenderName"].Value;
		item.attackNumber = (int)pNode["attackNumber"];
		item.star = (int)pNode["star"];
		item.gainStar = (int)pNode["gainStar"];
		return item;
	}
}
