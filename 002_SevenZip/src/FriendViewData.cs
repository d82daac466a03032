/*
 * Requests one player's profile by target ID under code 18008 and parses the reply into player and
 * arena info, scalar profile fields and a lineup of DefendHeroInfo. The nested parsers are the
 * ones defined with QueryCompetitorData, so playerData and arenaData use the same keys as there.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class FriendViewData : BaseData
{
	public CompetitorInfo FriendInfoData;
	public CompetitorArenaInfo ArenaData;
	public List<DefendHeroInfo> LineUpData;
	public int Combat;
	public string SocietyName;
	public long SocietyID;
	public long OnlineTime;
	public int VIPLevel;
	public int battleCount;
	public int hasWish;
	public static void RequestData(long pTargetId)
	{
		JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = pTargetId;
        NetworkManager.Instance.sendData(18008, jsonObject);
	}

	public static FriendViewData ParseData(JSONNode pJsonNode)
	{
		FriendViewData tData = new FriendViewData();
		tData.LineUpData = new List<DefendHeroInfo>();
		tData.FriendInfoData = CompetitorInfo.ParseCompetitorInfo(pJsonNode["playerData"]);
		tData.ArenaData = CompetitorArenaInfo.ParseCompetitorArenaInfo(pJsonNode["arenaData"]);
		tData.Combat = pJsonNode["battlePower"];
		tData.SocietyName = pJsonNode["allianceName"];
		tData.SocietyID = pJsonNode["allianceId"];
		tData.OnlineTime = pJsonNode["leaveTime"];
		tData.battleCount = pJsonNode["battleCount"];
		tData.VIPLevel = pJsonNode["vipLevel"];
		tData.hasWish = pJsonNode["hasWish"];

		// The lineup is optional: when lineupData is missing or not an array, the cast yields null
		// and LineUpData stays empty.
		JSONArray qu = (pJsonNode["lineupData"] as JSONArray);
		if (qu != null)
		{
            foreach (JSONNode jn in qu)
            {
			tData.LineUpData.Add(DefendHeroInfo.ParseDefendHeroInfo(jn));
            }
		}
		return tData;		
	}

}
