/*
 * Turns a server ranking reply into a list of union entries. RankUnionData.ParseData walks the
 * "rankDataList" array and hands each element to BaseUnionData.ParseData, which copies the
 * alliance fields into plain public fields. RequestData only sends request 12003 and returns
 * nothing.
 */
using System.Collections.Generic;
using SimpleJSON;

public class RankUnionData : BaseData
{
	public List<BaseUnionData> rankDataList;
		
	public RankUnionData()
	{
	}
	
	public static void RequestData()
	{
		Singleton<NetworkManager>.Instance.sendData(12003);
	}
	
	public static RankUnionData ParseData(JSONNode tJsonNode)
	{
		RankUnionData pData = new RankUnionData();
		pData.rankDataList = new List<BaseUnionData>();
		// The as-cast gives null when the key is absent or not an array, and the foreach below
		// would then throw.
		JSONArray pSourceList = tJsonNode["rankDataList"] as JSONArray;
		foreach (JSONNode pJsonNode in pSourceList)
		{
			pData.rankDataList.Add(BaseUnionData.ParseData(pJsonNode));
		}
		return pData;
	}
}

public class BaseUnionData
{
	public int rank;
	public long unionID;
	public string unionName;
	public int unionLevel;
	public string unionIcon;
	public string president;
	
	public BaseUnionData()
	{
	}
	
	public static BaseUnionData ParseData(JSONNode tJsonNode)
	{
		BaseUnionData pData = new BaseUnionData();
		// Each field relies on SimpleJSON's implicit conversion from the node, so the JSON names
		// (allianceId, masterName and so on) map onto differently named fields here.
		pData.rank = tJsonNode["rank"];
		pData.unionID = tJsonNode["allianceId"];
		pData.unionName = tJsonNode["allianceName"];
		pData.unionLevel = tJsonNode["allianceLevel"];
		pData.unionIcon = tJsonNode["allianceAvatar"];
		pData.president = tJsonNode["masterName"];
		return pData;
	}
}
