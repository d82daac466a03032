/*
 * Requests the mail list and parses it into MailData entries, which DataManager stores as an
 * OpenMailData. The static helpers look up a mail by id in that stored list and set its Received
 * or Readed flag to 1 in place. bShowTips reports whether any stored mail is unread.
 */
using System.Collections.Generic;
using UnityEngine;

public class OpenMailData : BaseData
{
    public List<MailData> mMailDataList;

    public static bool mShowPoint = false;


    public static void RequestMailData()
    {
        Singleton<NetworkManager>.Instance.sendData(8000, null);
        
    }

    public static void RequestReadMailData(int mailId)
    {
        SimpleJSON.JSONClass jsonNode = new SimpleJSON.JSONClass();
        // This overload takes an int mail id and sends code 8001, the same code ReadMailData uses.
        jsonNode["mailId"] = mailId;

        Singleton<NetworkManager>.Instance.sendData(8001, jsonNode);
    }

    public static OpenMailData ParseOpenMailData(SimpleJSON.JSONNode tJsonNode)
    {
        OpenMailData data = new OpenMailData();

        data.mMailDataList = new List<MailData>();

        SimpleJSON.JSONArray arr = tJsonNode["mailDataList"] as SimpleJSON.JSONArray;

        foreach (SimpleJSON.JSONNode node in arr)
        {
            data.mMailDataList.Add(MailData.ParseMailData(node));
        }

        return data;
    }
    
    //刷新mailId对应邮件的received
    public static void UpdateOpenMailData(long mailId)
    {
        OpenMailData data = Singleton<DataManager>.Instance.getData<OpenMailData>();

        // Stops at the first matching mail. Requires mail data to be stored already.
        foreach(MailData mData in data.mMailDataList)
        {
            if (mData.MailId == mailId)
            {
                mData.Received = 1;
                return;
            }
        }

    }

    //通过mailId查找相对应的MailData
    public static MailData GetSingleMail(long mailId)
    {
        OpenMailData data = Singleton<DataManager>.Instance.getData<OpenMailData>();

        foreach (MailData mData in data.mMailDataList)
        {
            if (mData.MailId == mailId)
            {
                return mData;
            }
        }

        // Returns null when no stored mail has this id.
        return null;
    }

    public static void UpdateMailReadData(long mailId)
    {
        OpenMailData data = Singleton<DataManager>.Instance.getData<OpenMailData>();
        foreach (MailData mData in data.mMailDataList)
        {
            if (mData.MailId == mailId)
            {
                mData.Readed = 1;
                return;
            }
        }
    }

    //显示小红点

    public static bool bShowTips()
    {

        OpenMailData data = Singleton<DataManager>.Instance.getData<OpenMailData>();

        bool bShowPoint = false;

        foreach (MailData mData in data.mMailDataList)
        {
            // True when at least one mail has Readed 0. An empty list gives false, and Received
            // plays no part.
            bShowPoint = bShowPoint || ( mData.Readed == 0 );
               
        }


        return bShowPoint;
    }
}
