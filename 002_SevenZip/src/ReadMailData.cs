/// <summary>
/// Sends a read request for one mail and records its id in the static MailId, which each request
/// overwrites.
/// </summary>
public class ReadMailData : BaseData
{
    public static long MailId;

    public static void RequestReadMailData(long mailId)
    {
        SimpleJSON.JSONClass jsonNode = new SimpleJSON.JSONClass();
        jsonNode["mailId"] = mailId;

        Singleton<NetworkManager>.Instance.sendData(8001, jsonNode);

        MailId = mailId;
    }
}
