/*
 * Sends the player's name-change, avatar-change and creation requests and parses each reply. Each
 * class pairs two static methods. The request method builds a JSON object and sends it with its
 * own message number, and the parse method copies the reply fields into a new instance.
 */
using UnityEngine;
using SimpleJSON;

public class PlayerChangeIconData : BaseData
{
	public string Avatar;

	public int ChangeAvatar;


	public static void requestChangeIconData(string IconStr)
	{
		var jsonData = new JSONClass();
		jsonData["avatar"] = IconStr;
		NetworkManager.Instance.sendData(1003, jsonData);
	}

	public static PlayerChangeIconData parsePlayerIconData(JSONNode pJsonNode)
	{
		PlayerChangeIconData tDetailData = new PlayerChangeIconData
		{
			Avatar = (string)pJsonNode["avatar"],
			ChangeAvatar = (int)pJsonNode["changeAvatar"]
		};
		return tDetailData;
	}
}

public class PlayerChangeNameData : BaseData
{
	public string PlayerName;

	public int ChangeName;

	public long Diamond;


	public static void requestChangeNameData(string nameStr)
	{
		var jsonData = new JSONClass();
		jsonData["playerName"] = nameStr;
		NetworkManager.Instance.sendData(1002, jsonData);
	}

	/// <summary>
	/// Besides the new name and the change count, the reply carries the player's diamond total,
	/// read as a long.
	/// </summary>
	public static PlayerChangeNameData parsePlayerNameData(JSONNode pJsonNode)
	{
		PlayerChangeNameData tDetailData = new PlayerChangeNameData
		{
			PlayerName = (string)pJsonNode["playerName"],
			ChangeName = (int)pJsonNode["changeName"],
			Diamond = (long)pJsonNode["diamond"]
		};
		return tDetailData;
	}
}

public class PlayerCreationData : BaseData
{
	public long playerID;
	public string playerName;
	public string playerIcon;
	public int nameChangeCount;
	public int iconChangeCount;

	/// <summary>
	/// pUserName is sent under "digitalId", and the current language goes along as its int value
	/// under "locale".
	/// </summary>
	public static void requestPlayerCreationData(string pChannel, string pUserName, int pServerID)
	{
		var jsonData = new JSONClass();
		jsonData["channel"] = pChannel;
		jsonData["digitalId"] = pUserName;
		jsonData["serverId"] = pServerID;
		jsonData["locale"] = (int)GameCore.singleTon().mCurrentLanguage;
		NetworkManager.Instance.sendData(1000, jsonData);
	}

	/// <summary>
	/// Reply keys differ from the field names: "avatar" fills playerIcon, and "changeName" and
	/// "changeAvatar" fill the two change counts.
	/// </summary>
	public static PlayerCreationData parsePlayerCreationData(JSONNode pJsonNode)
	{
		PlayerCreationData tDetailData = new PlayerCreationData
		{
			playerID = (long)pJsonNode["playerId"],
			playerName = (string)pJsonNode["playerName"],
			playerIcon = (string)pJsonNode["avatar"],
			nameChangeCount = (int)pJsonNode["changeName"],
			iconChangeCount = (int)pJsonNode["changeAvatar"]
		};
		return tDetailData;
	}
}
