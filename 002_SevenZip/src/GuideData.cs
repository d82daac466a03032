using SimpleJSON;

/// <summary>
/// Requests for the finished tutorial list (the reply goes to GuideFinishListDataHandler) and for
/// reporting finished tutorials (GuideFinishSubmitDataHandler).
/// </summary>
public class GuideData
{
    public static void RequestGuideFinishList()
    {
        Singleton<NetworkManager>.Instance.sendData(CMDs.GET_FINISH_GUIDE, null);
    }

    public static void RequestFinishGuide(int[] pGuideIds)
    {
        JSONClass json = new JSONClass();
        json["guideIds"] = JSONArray.FromIntArry(pGuideIds);
        Singleton<NetworkManager>.Instance.sendData(CMDs.REQUEST_FINISH_GUIDE, json);
    }

    /// <summary>
    /// Reports the ids only the local list knows, in the same request as RequestFinishGuide.
    /// </summary>
    public static void RequestFinishGuideArray(int[] pGuideIds)
    {
        RequestFinishGuide(pGuideIds);
    }
}
