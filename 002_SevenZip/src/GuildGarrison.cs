using SimpleJSON;

/// <summary>
/// One defender on a score battle map and the stars it still holds (3 at most).
/// </summary>
public class GuildGarrison
{
	public GuildMemberGlance player;
	public int leftStar;

	public static GuildGarrison parseGuildGarrison(JSONNode pNode)
	{
		GuildGarrison garrison = new GuildGarrison();
		garrison.player = GuildMemberGlance.parseGuildMemberGlance(pNode["player"]);
		garrison.leftStar = (int)pNode["leftStar"];
		return garrison;
	}
}
