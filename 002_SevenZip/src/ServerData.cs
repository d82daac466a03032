/*
 * Turns server replies into login, register, server-list and chosen-server records. It also groups
 * game servers into areas of ten zones for display. parseServerListData builds the ordered server
 * list and the area map. The lookup and default-server helpers read the static
 * ServerListData.serverListData, so that field must hold a parsed list before they can find
 * anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class ServerChooseData
{
    public string ipAddress;
    public int port;
}

public class ServerDataParser
{
	public ServerDataParser()
	{
	}

	public static ServerLoginData parseServerLoginData(JSONNode pJson)
	{
		return	new ServerLoginData()
		{
			userName 	= pJson["username"],
			password 	= pJson["password"],
			accountID 	= pJson["accountId"],
		};
	}

	public static ServerRegisterData parseServerRegisterData(JSONNode pJson)
	{
		return new ServerRegisterData()
		{
			userName 	= pJson["username"],
			password 	= pJson["password"],
		};
	}

	public static GameServer parseGameServer(JSONNode pJson)
	{
		// accessible is true only when "status" is exactly 1. "type" is cast straight from its int
		// value to GameServerType.
		return new GameServer()
		{
			serverID	= pJson["serverId"],
			zoneID		= pJson["zone"],
			identity	= pJson["identity"],
			servername	= pJson["name"],
			ipAddress	= pJson["ip"],
			port		= pJson["port"],
			accessible	= pJson["status"].AsInt == 1,
			notiesUrl	= pJson["noticeUrl"],
			type 		= (GameServerType)pJson["type"].AsInt
		};
	}

	public static ServerListData parseServerListData(JSONNode pJson)
	{
		ServerListData result 	= new ServerListData();
		result.gameServers 		= new List<GameServer>();

		SimpleJSON.JSONArray jsonArray = pJson["serverData"].AsArray;

		foreach (SimpleJSON.JSONNode item in jsonArray)
		{
			GameServer server = parseGameServer(item);
			// index counts the servers already in the list that have a larger serverID, and
			// inserting there keeps the list in descending serverID order. Example: with 9, 5, 2
			// in the list, a new id 6 gives index 1 and the list becomes 9, 6, 5, 2. A new id 1
			// gives index 3, equal to Count, so it is appended.
			int index = 0;
			for (int i = 0; i < result.gameServers.Count; i++)
			{
				if (server.serverID < result.gameServers[i].serverID)
				{
					index++;
				}
			}

			if (index == result.gameServers.Count)
			{
				result.gameServers.Add(server);
			}
			else
			{
				result.gameServers.Insert(index, server);
			}
		}

		// Then the whole list is reordered by GameServer.Compare, highest zoneID first.
		result.gameServers.Sort(GameServer.Compare);

		foreach (GameServer gameServer in result.gameServers)
		{
			// Buckets are filled while walking the zone-sorted list, so each area's list is in
			// descending zoneID order.
			int areaId = getAreaIdByZoneId(gameServer.zoneID);

			if (!result.zoneList.ContainsKey(areaId))
			{
				List<GameServer> gamelist = new List<GameServer>();

				gamelist.Add(gameServer);

				result.zoneList.Add(areaId, gamelist);
			}
			else
			{
				result.zoneList[areaId].Add(gameServer);
			}
		}

		return result;
	}

    public static ServerChooseData parseServerChooseData(JSONNode pJson)
    {
        ServerChooseData data = new ServerChooseData();
        data.ipAddress = pJson["ip"];
        data.port = pJson["port"];
        return data;
    }

	/// <summary>
	/// Integer division groups zones in tens. Zones 1 to 10 give area 0, 11 to 20 give area 1, and
	/// zone 21 gives area 2.
	/// </summary>
	public static int getAreaIdByZoneId(int pZoneId)
	{
		return (pZoneId - 1) / 10;
	}

	/// <summary>
	/// Builds the label for an area from getAreaIdByZoneId, with each bound zero-padded to three
	/// digits. Area 0 gives "001-010" and area 2 gives "021-030", each followed by a space and the
	/// localized "Zone" text.
	/// </summary>
	public static string getAeraString(int pAreaId)
	{
		return String.Format("{0:D3}",(pAreaId + 1) * 10 - 9) + "-" + String.Format("{0:D3}",(pAreaId + 1) * 10) + " " + Localization.Get("Zone");
	}
}

public class GameServer
{
	public int 				serverID;
	public int 				zoneID;

	public string			identity;
	public string 			servername;
	public string 			ipAddress;
	public int 				port;
	public bool				accessible;
	public string 			notiesUrl;
	public GameServerType 	type;

	/// <summary>
	/// Sorts in reverse order: it returns 1 when left has the lower zoneID, so larger zones come
	/// first. serverID is ignored.
	/// </summary>
	public static int Compare(GameServer left, GameServer right)
	{
		if (left.zoneID < right.zoneID) return 1;
		else if (left.zoneID > right.zoneID) return -1;
		else return 0;
	}
}

public class ServerListData
{
	public List<GameServer> gameServers = new List<GameServer>();

	public Dictionary<int, List<GameServer>> zoneList = new Dictionary<int, List<GameServer>>();

	/// <summary>
	/// This shared instance is read by getGamServerByID and GetDefaultServer. parseServerListData
	/// returns a new object and does not set this field itself.
	/// </summary>
	public static ServerListData serverListData = new ServerListData();

    /// <summary>
    /// Scans the shared list, not this instance's, and returns the first server with that id, or
    /// null.
    /// </summary>
    public static GameServer getGamServerByID(int pServerID)
    {
        foreach (GameServer gameserver in serverListData.gameServers)
        {
            if (gameserver.serverID == pServerID)
            {
                return gameserver;
            }
        }
        return null;
    }

	/// <summary>
	/// Prefers the server id saved under "game_server_id". PlayerPrefs.GetInt returns 0 when that
	/// key is missing, so only a server with id 0 would match. Otherwise it falls back to the first
	/// server in the shared list, which is the highest zone after sorting. It returns null when
	/// that list is empty.
	/// </summary>
	public GameServer GetDefaultServer()
	{
		int prefs = PlayerPrefs.GetInt("game_server_id");

		GameServer server = getGamServerByID(prefs);

        if (server == null && serverListData.gameServers.Count > 0)
			server = serverListData.gameServers[0];
		
		return server;
	}
}

public class ServerLoginData
{
	public string userName;
	public string password;
	public long accountID;
}

public class ServerRegisterData
{
	public string userName;
	public string password;
}
