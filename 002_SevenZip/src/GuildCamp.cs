/*
 * Builds one score battle side from its reply node, reading each garrison through GuildGarrison's
 * parser; both lists are always made, so they come back empty rather than null when the node lacks
 * them.
 */
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// One side of a score battle: the guild, its stars, its garrisons and its learned technologies.
/// </summary>
public class GuildCamp
{
	public string guildName;
	public int totalStar;
	public List<GuildGarrison> garrisonList;
	public List<int> technologyList;

	public static GuildCamp parseGuildCamp(JSONNode pNode)
	{
		GuildCamp camp = new GuildCamp();
		camp.guildName = pNode["guildName"].Value;
		camp.totalStar = (int)pNode["totalStar"];
		camp.garrisonList = new List<GuildGarrison>();
		// The type test skips a garrisonList that is absent or not an array, leaving the list
		// empty.
		if(pNode["garrisonList"] is JSONArray)
		{
			foreach(JSONNode garrisonNode in (JSONArray)pNode["garrisonList"])
			{
				camp.garrisonList.Add(GuildGarrison.parseGuildGarrison(garrisonNode));
			}
		}
		camp.technologyList = new List<int>();
		if(pNode["technologyList"] is JSONArray)
		{
			foreach(JSONNode techNode in (JSONArray)pNode["technologyList"])
			{
				// Each technology entry is read as a bare int.
				camp.technologyList.Add((int)techNode);
			}
		}
		return camp;
	}
}
