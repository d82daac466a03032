/*
 * Asks the server to claim one mail's reward and turns a reply node into the list of earned
 * resources. The request sends the mail id with code 8002, records that id in a static field and
 * opens the wait dialog. Parsing is a separate static step that takes the reply's JSON node.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetMailRewardData : BaseData
{
    public static long GetRewardMailId;
    public List<ResourceData> earnResouceList;


    public static void RequestGetMainRewardData(long mailId)
    {
        SimpleJSON.JSONClass jsonNode = new SimpleJSON.JSONClass();
        jsonNode["mailId"] = mailId;

        Singleton<NetworkManager>.Instance.sendData(8002, jsonNode);

        // Set after sending, so GetRewardMailId always holds the id of the most recent claim
        // request.
        GetRewardMailId = mailId;

        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);

    }

    public static GetMailRewardData ParseGetMailRewardData(SimpleJSON.JSONNode tJsonNode)
    {
        GetMailRewardData data = new GetMailRewardData();

        data.earnResouceList = new List<ResourceData>();

        SimpleJSON.JSONArray arr = tJsonNode["earnResourceList"] as SimpleJSON.JSONArray;

        foreach (SimpleJSON.JSONNode node in arr)
        {
            data.earnResouceList.Add(ResourceData.ParseJson(node));
        }

        return data;
    }
}
