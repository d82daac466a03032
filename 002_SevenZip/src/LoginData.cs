/*
 * Builds the login request from channel, credentials, server, login type, game version and
 * language. It adds the user id only for automatic login, plus a value Formulas.getCIA derives
 * from the digital id and version. The reply gives the user id and the account's players.
 * UpdatePlayer merges one player node into that list by player id, changing name and level in
 * place or appending a new entry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 登陆数据
/// </summary>
public class LoginData : BaseData
{
    /// <summary>
    /// 用户唯一主键ID，当无账户数时为0
    /// </summary>
    public long userID;

    /// <summary>
    /// 玩家数据列表
    /// </summary>
    public List<AccountPlayerData> accountPlayers;

    public static void requestLoginData(string pChannel, string pDigitalID, string pPassword, int pServerID, bool pIsAuto, long pUserID = 0)
    {
        SimpleJSON.JSONClass jsonNode = new SimpleJSON.JSONClass();
        jsonNode["channel"] = pChannel;
        jsonNode["digitalId"] = pDigitalID;
        jsonNode["password"] = pPassword;
        jsonNode["serverId"] = pServerID;
        // Automatic login sends 1 and adds the given userId. Manual login sends 0 and leaves
        // userId out.
        jsonNode["loginType"] = pIsAuto ? 1 : 0;
        jsonNode["version"] =  GameConfig.Instance.gameVersion;
        jsonNode["locale"] = (int)GameCore.singleTon().mCurrentLanguage;
        if (pIsAuto)
        { 
            jsonNode["userId"] = pUserID; 
        }
        // Derived only from the digital id and the game version.
        jsonNode["BpStrCIA"] = Formulas.getCIA(pDigitalID, GameConfig.Instance.gameVersion);
        Singleton<NetworkManager>.Instance.sendData(100, jsonNode);
    }

    public static LoginData parseLoginData(SimpleJSON.JSONNode pJsonNode)
    {
        LoginData data = new LoginData();

        data.userID = pJsonNode["userId"];

        SimpleJSON.JSONArray arr = (SimpleJSON.JSONArray)pJsonNode["playerDataList"];

        data.accountPlayers = new List<AccountPlayerData>();
        foreach (SimpleJSON.JSONNode node in arr)
        {
            data.accountPlayers.Add(AccountPlayerData.parseAccountPlayerData(node));
        }

        return data;
    }

    public void UpdatePlayer(SimpleJSON.JSONNode pJsonNode)
    {
        AccountPlayerData accountPlayerData = AccountPlayerData.parseAccountPlayerData(pJsonNode);
        foreach (AccountPlayerData data in accountPlayers)
        { 
            // A match updates just level and name, so the existing entry keeps its vipLevel and
            // token.
            if(data.playerID == accountPlayerData.playerID)
            {
                data.playerLevel = accountPlayerData.playerLevel;
                data.playerName = accountPlayerData.playerName;
                return;
            }
        }
        // Reached only when no entry has this playerID.
        accountPlayers.Add(accountPlayerData);
    }
}

/// <summary>
/// 一个账户下的玩家
/// </summary>
public class AccountPlayerData
{
    /// <summary>
    /// 玩家ID
    /// </summary>
    public long playerID;

    /// <summary>
    /// 玩家名称
    /// </summary>
    public string playerName;

    /// <summary>
    /// 等级
    /// </summary>
    public int playerLevel;

    public int vipLevel;

    public int token;

    public static AccountPlayerData parseAccountPlayerData(SimpleJSON.JSONNode pJsonNode)
    {
        AccountPlayerData data = new AccountPlayerData();

        data.playerID = pJsonNode["playerId"];

        data.playerName = pJsonNode["playerName"];

        data.playerLevel = pJsonNode["playerLevel"];

        // The VIP level is always set to 0 here, whatever the reply holds, and token is never set.
        data.vipLevel = 0;

        // Keeps the level within 1..100. Example: a missing level reads as 0 and becomes 1, and
        // 150 becomes 100.
        data.playerLevel = Mathf.Clamp(data.playerLevel, 1, 100);

        return data;
    }
}
