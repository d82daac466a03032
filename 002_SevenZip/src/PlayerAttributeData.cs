/*
 * Requests selected player attributes from the server and turns the reply into typed attribute
 * entries. A request sends the attribute type numbers as a "types" array with message 1005. The
 * reply's "values" array is parsed entry by entry into PlayerSingleAttributeData, whose AttrValue
 * is boxed as int, long or string depending on the attribute type. The GetInstance overloads build
 * the same kind of entry from a value in hand or from a resource record, so code that reads
 * AttrValue must unbox it with the type chosen here.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class PlayerAttributeData : BaseData
{
	public List<PlayerSingleAttributeData> playerAttributeList;


	/// <summary>
	/// Wraps the single type in a one-element list and hands it to the list overload.
	/// </summary>
	public static void RequestPlayerAttributeData(PlayerAttributeType type)
	{
		List<int> list = new List<int>();
		list.Add((int)type);
		RequestPlayerAttributeData(list);
	}

	public static void RequestPlayerAttributeData(List<int> attrList)
	{
		// The payload is an object whose "types" array holds each requested type as an int, in
		// list order. An empty list sends an empty array.
		var jsonData = new JSONClass();
		var jsonTypeList = new JSONArray();
		foreach (int t in attrList) {
			jsonTypeList.Add(t);
		}
		jsonData["types"] = jsonTypeList;
		NetworkManager.Instance.sendData(1005, jsonData);
	}

	public static PlayerAttributeData parsePlayerAttributeData(JSONNode pJsonNode)
	{
		PlayerAttributeData data = new PlayerAttributeData();
		data.playerAttributeList = new List<PlayerSingleAttributeData>();
		JSONArray jsonDataList = pJsonNode["values"].AsArray;
		foreach (JSONNode node in jsonDataList)
		{
			data.playerAttributeList.Add(PlayerSingleAttributeData.ParseSingleAttributeData(node));
		}
		return data;
	}
}

public class PlayerSingleAttributeData
{
	public PlayerAttributeType AttrType;

	/// <summary>
	/// Boxed value whose runtime type depends on AttrType: int for Level, CurrentEnergy and
	/// MaxEnergy; long for Experience, LastRecoveryTime, Gold and Diamond; string for Name and
	/// Avatar.
	/// </summary>
	public object AttrValue;


	public static PlayerSingleAttributeData ParseSingleAttributeData(JSONNode tJsonNode)
	{
		PlayerSingleAttributeData tempData = new PlayerSingleAttributeData();
		tempData.AttrType = (PlayerAttributeType)(int)tJsonNode["type"];
		// A type outside the listed cases leaves AttrValue null, while AttrType still holds the
		// received number.
		switch (tempData.AttrType)
		{
		case PlayerAttributeType.Level:
			tempData.AttrValue = (int)tJsonNode["value"];
			break;
		case PlayerAttributeType.Experience:
			tempData.AttrValue = (long)tJsonNode["value"];
			break;
		case PlayerAttributeType.Name:
			tempData.AttrValue = (string)tJsonNode["value"];
			break;
		case PlayerAttributeType.Avatar:
			tempData.AttrValue = (string)tJsonNode["value"];
			break;
		case PlayerAttributeType.CurrentEnergy:
			tempData.AttrValue = (int)tJsonNode["value"];
			break;
		case PlayerAttributeType.MaxEnergy:
			tempData.AttrValue = (int)tJsonNode["value"];
			break;
		case PlayerAttributeType.LastRecoveryTime:
			tempData.AttrValue = (long)tJsonNode["value"];
			break;
		case PlayerAttributeType.Gold:
			tempData.AttrValue = (long)tJsonNode["value"];
			break;
		case PlayerAttributeType.Diamond:
			tempData.AttrValue = (long)tJsonNode["value"];
			break;
		}
		return tempData;
	}

	public static PlayerSingleAttributeData GetInstance(PlayerAttributeType tType, object tValue)
	{
		PlayerSingleAttributeData tempData = new PlayerSingleAttributeData();
		tempData.AttrType = tType;
		// The numeric casts here unbox, so tValue must already be boxed as exactly that type. A
		// boxed long 5 passed for Level throws InvalidCastException instead of converting.
		switch (tType)
		{
		case PlayerAttributeType.Level:
			tempData.AttrValue = (int)tValue;
			break;
		case PlayerAttributeType.Experience:
			tempData.AttrValue = (long)tValue;
			break;
		case PlayerAttributeType.Name:
			tempData.AttrValue = (string)tValue;
			break;
		case PlayerAttributeType.Avatar:
			tempData.AttrValue = (string)tValue;
			break;
		case PlayerAttributeType.CurrentEnergy:
			tempData.AttrValue = (int)tValue;
			break;
		case PlayerAttributeType.MaxEnergy:
			tempData.AttrValue = (int)tValue;
			break;
		case PlayerAttributeType.LastRecoveryTime:
			tempData.AttrValue = (long)tValue;
			break;
		case PlayerAttributeType.Gold:
			tempData.AttrValue = (long)tValue;
			break;
		case PlayerAttributeType.Diamond:
			tempData.AttrValue = (long)tValue;
			break;
		}
		return tempData;
	}

	public static PlayerSingleAttributeData GetInstance(ResourceData data)
	{
		PlayerSingleAttributeData tempData = new PlayerSingleAttributeData();
		// Only experience, gold, diamond and energy resources map to an attribute. Any other
		// resource type returns an entry with the default AttrType and a null AttrValue.
		switch (data.Type)
		{
		case ResourceType.PlayerExp:
			tempData.AttrType = PlayerAttributeType.Experience;
			tempData.AttrValue = (long)data.Value1;
			break;
		case ResourceType.Gold:
			tempData.AttrType = PlayerAttributeType.Gold;
			tempData.AttrValue = (long)data.Value1;
			break;
		case ResourceType.Diamond:
			tempData.AttrType = PlayerAttributeType.Diamond;
			tempData.AttrValue = (long)data.Value1;
			break;
		case ResourceType.Energy:
			tempData.AttrType = PlayerAttributeType.CurrentEnergy;
			tempData.AttrValue = data.Value1;
			break;
		}
		return tempData;
	}
}
