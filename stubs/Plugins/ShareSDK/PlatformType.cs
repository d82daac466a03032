// Replaces the ShareSDK plug-in's platform names, which the game's share window passes to SDKInterface.showShare.
namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        WeChat = 22,
        WeChatMoments = 23
    }
}
