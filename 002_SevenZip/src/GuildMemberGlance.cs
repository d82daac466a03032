using SimpleJSON;

/// <summary>
/// A short view of a guild member: the score battle garrison owner and the allied member detail.
/// </summary>
public class GuildMemberGlance
{
	public long playerID;
	public string playerName;
	public string playerAvatar;
	public int playerLevel;
	public int playerVIP;
	public int jobID;
	public int totalStar;
	public int battlePoint;

	public static GuildMemberGlance parseGuildMemberGlance(JSONNode pNode)
	{
		GuildMemberGlance glance = new GuildMemberGlance();
		glance.playerID = (long)pNode["playerID"];
		glance.playerName = pNode["playerName"].Value;
		glance.playerAvatar = pNode["playerAvatar"].Value;
		glance.playerLevel = (int)pNode["playerLevel"];
		glance.playerVIP = (int)pNode["playerVIP"];
		glance.jobID = (int)pNode["jobID"];
		glance.totalStar = (int)pNode["totalStar"];
		glance.battlePoint = (int)pNode["battlePoint"];
		return glance;
	}
}
