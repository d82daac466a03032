/*
 * Holds one mail parsed from a JSON node: id, read and received flags, sender, title, content,
 * send and end times, after-read and after-received values, and attachment resources. OpenMailData
 * builds its list from these, and its update methods set Readed and Received to 1 on the matching
 * entry in place.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailData 
{
    public long MailId;

    /// <summary>
    /// OpenMailData treats 0 as unread for its red-point check and sets 1 when a mail is marked
    /// read.
    /// </summary>
    public int Readed;

    /// <summary>
    /// Set to 1 in place by OpenMailData.UpdateOpenMailData.
    /// </summary>
    public int Received;

    public long SenderId;

    public string SenderName;

    public string Title;

    public string Content;
    public long SendTime;

    public long EndTime;

    public int AfterReaded;
    public int AfterReceived;

    public List<ResourceData> Attachments;

    public static MailData ParseMailData(SimpleJSON.JSONNode tJsonNode)
    {
        MailData data = new MailData();

        data.Attachments = new List<ResourceData>();
        // Each field uses SimpleJSON's implicit conversion to the field's type.
        data.MailId = tJsonNode["mailId"];
        data.Readed = tJsonNode["readed"];
        data.Received = tJsonNode["received"];
        data.SenderId = tJsonNode["senderId"];
        data.SenderName = tJsonNode["senderName"];

        data.Title = tJsonNode["title"];
        data.Content = tJsonNode["content"];
        data.SendTime = tJsonNode["sendTime"];

        data.EndTime = tJsonNode["endTime"];

        data.AfterReaded = tJsonNode["afterReaded"];
        data.AfterReceived = tJsonNode["afterReceived"];

        // A missing earnResourceList gives null, which leaves the attachment list empty.
        SimpleJSON.JSONArray arr = tJsonNode["earnResourceList"] as SimpleJSON.JSONArray;

        if (arr != null)
        {
            foreach (SimpleJSON.JSONNode node in arr)
            {
                data.Attachments.Add(ResourceData.ParseJson(node));
            }
        }

        return data;
        
    }


}
