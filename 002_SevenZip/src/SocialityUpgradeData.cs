using SimpleJSON;

/// <summary>
/// 升级公会: asks to raise the guild one level; the reply is followed by a new info request.
/// </summary>
public class SocialityUpgradeData : BaseData
{
    public static void RequestSocialityUpgrade()
    {
        NetworkManager.Instance.sendData(15019, new JSONClass());
    }
}
