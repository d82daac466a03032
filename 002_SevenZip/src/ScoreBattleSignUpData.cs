using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 战功赛报名: the members the guild master chose, with their defence lineups.
/// </summary>
public class ScoreBattleSignUpData : BaseData
{
	public List<GuildMember> members;

	public static void requestScoreBattleSignUpData(List<long> pMemberIDs)
	{
		JSONClass requestData = new JSONClass();
		JSONArray idArray = new JSONArray();
		foreach(long memberID in pMemberIDs)
		{
			idArray.Add(new JSONData(memberID));
		}
		requestData["memberIDs"] = idArray;
        NetworkManager.Instance.sendData(20002, requestData);
	}

	public static ScoreBattleSignUpData parseScoreBattleSignUpData(JSONNode pNode)
	{
		ScoreBattleSignUpData data = new ScoreBattleSignUpData();
		data.members = new List<GuildMember>();
		if(pNode["members"] is JSONArray)
		{
			foreach(JSONNode memberNode in (JSONArray)pNode["members"])
			{
				// The guild has signed up now, so the members carry their lineups.
				data.members.Add(GuildMember.parseGuildMember(memberNode, true));
			}
		}
		return data;
	}
}
