/*
 * Requests a target player's heroes under code 18300 and parses the reply's heroDataList into
 * HeroCardUnitData entries. The two static getters read the instance stored in DataManager, so
 * they only see heroes after a parsed reply has been stored there.
 */
using System.Collections.Generic;
using UnityEngine;


public class FriendFightData  : BaseData
{
	public static void RequestData(long pTargetId)
	{
		SimpleJSON.JSONClass jsonObject = new SimpleJSON.JSONClass();
		jsonObject["targetId"] = pTargetId;
		NetworkManager.Instance.sendData(18300, jsonObject);
	}

	public static FriendFightData ParseData(SimpleJSON.JSONNode pJsonNode)
	{
		FriendFightData tData = new FriendFightData();

		tData.heroDataList = new List<HeroCardUnitData>();

		SimpleJSON.JSONArray qu = (SimpleJSON.JSONArray)pJsonNode["heroDataList"];
		foreach (SimpleJSON.JSONNode jn in qu) 
		{
			HeroCardUnitData tHeroData = HeroCardUnitData.parseHeroCardUnitData(jn);
			tData.heroDataList.Add(tHeroData);
		}

		return tData;
	}

	public static List<HeroCardUnitData> getTargetHeroList()
	{
		return Singleton <DataManager>.Instance.getData <FriendFightData> ().heroDataList;
	}
	
	/// <summary>
	/// Linear search by heroBaseData.heroId; returns the first match, or null when no hero has that
	/// ID.
	/// </summary>
	public static HeroCardUnitData getCardByID(int pHeroID)
	{
		FriendFightData tData = Singleton <DataManager>.Instance.getData <FriendFightData> ();
		
		foreach(HeroCardUnitData tHeroData in tData.heroDataList)
		{
			if (tHeroData.heroBaseData.heroId == pHeroID)
			{
				return tHeroData;
			}
		}
		
		return null;
	}

	public List<HeroCardUnitData> heroDataList;
}
