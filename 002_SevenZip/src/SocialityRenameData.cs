/*
 * Sends a guild rename request carrying the new name and reads the name back from the reply's
 * newName field.
 */
using SimpleJSON;

/// <summary>
/// 公会改名: the guild's new name.
/// </summary>
public class SocialityRenameData : BaseData
{
    public string mNewName;

    public static void RequestChangeName(string pNewName)
    {
        JSONClass requestData = new JSONClass();
        // The name goes out unchanged; nothing here checks its length or content.
        requestData["newName"] = pNewName;
        NetworkManager.Instance.sendData(15029, requestData);
    }

    public static SocialityRenameData parseData(JSONNode pNode)
    {
        SocialityRenameData data = new SocialityRenameData();
        data.mNewName = pNode["newName"].Value;
        return data;
    }
}
