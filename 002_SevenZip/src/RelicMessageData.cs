/*
 * Parses a relic battle message: an id plus a message string whose text is itself JSON. That text
 * is parsed again into a RelicPVPFightMessage holding the attacker, the target and the win flag.
 */
using SimpleJSON;
using UnityEngine;

public class RelicMessageData {

    public int Id;
    public string Message;

    public RelicPVPFightMessage mPVPMessageData;

    public RelicMessageData() { }

    public static RelicMessageData ParseData(JSONNode pJsonNode)
    {
        RelicMessageData tData = new RelicMessageData();
        tData.Id = pJsonNode["id"];
        tData.Message = pJsonNode["message"];

        // The second parse reads the message text; mPVPMessageData is filled only when that parse
        // returns a node, and otherwise stays null.
        JSONNode tPVPMessage = JSONNode.Parse(tData.Message);
        if (tPVPMessage != null)
        {
            tData.mPVPMessageData = RelicPVPFightMessage.ParseData(tPVPMessage);
        }
        return tData;
    }

}
public class RelicPVPFightMessage
{
    /// <summary>
    /// The win flag is kept as an int, as sent under isWin.
    /// </summary>
    public int isWin;
    public string attackName;
    public string attackAvatar;
    public string targetName;
    public string targetAvatar;

    public RelicPVPFightMessage() { }

    public static RelicPVPFightMessage ParseData(JSONNode pJsonNode)
    {
        RelicPVPFightMessage tData = new RelicPVPFightMessage();
        tData.isWin = pJsonNode["isWin"];
        tData.attackName = pJsonNode["attackName"];
        tData.attackAvatar = pJsonNode["attackAvatar"];
        tData.targetName = pJsonNode["targetName"];
        tData.targetAvatar = pJsonNode["targetAvatar"];
        return tData;
    }
}
