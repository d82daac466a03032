using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// A guild member in the score battle sign-up and match lists.
/// </summary>
public class GuildMember
{
	public long playerID;
	public string playerName;
	public string playerAvatar;
	public int playerLevel;
	public int battlePoint;
	public long loginTime;
	public List<DefenceHero> defenceHeroes;

	/// <summary>
	/// Members of a guild that has signed up (or is in Match) carry their defence lineup; the
	/// others carry their last login time instead.
	/// </summary>
	public static GuildMember parseGuildMember(JSONNode pNode, bool pHasSignUp)
	{
		GuildMember member = new GuildMember();
		member.playerID = (long)pNode["playerID"];
		member.playerName = pNode["playerName"].Value;
		member.playerAvatar = pNode["playerAvatar"].Value;
		member.playerLevel = (int)pNode["playerLevel"];
		member.battlePoint = (int)pNode["battlePoint"];
		member.defenceHeroes = new List<DefenceHero>();
		if(pHasSignUp)
		{
			if(pNode["defenceHeroes"] is JSONArray)
			{
				foreach(JSONNode heroNode in (JSONArray)pNode["defenceHeroes"])
				{
					member.defenceHeroes.Add(DefenceHero.parseDefenceHero(heroNode));
				}
				member.defenceHeroes.Sort(DefenceHero.compareDefenceHero);
			}
		}
		else
		{
			member.loginTime = (long)pNode["loginTime"];
		}
		return member;
	}
}
