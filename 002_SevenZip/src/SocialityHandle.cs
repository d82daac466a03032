/*
 * Handles server responses for the sociality feature, one handler class per request type. Each
 * success path that parses its payload does three things in order. It stores the parsed object in
 * DataManager under its own type. It raises a SocialityEvent so listeners can read that stored
 * object. It closes the wait dialog. The level-up handler instead starts a fresh info request, and
 * the general technology handler also overrides the error path.
 */
using UnityEngine;

public class SocialityTechnologyHandler : BaseDataHandler
{
    public SocialityTechnologyHandler(){}

    /// <summary>
    /// Storing before RaiseEvent matters: listeners that call DataManager inside the event get the
    /// new object and not the previous one.
    /// </summary>
    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        SocialityTechnologyData onSocialityTechnologyData = SocialityTechnologyData.parseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityTechnologyData>(onSocialityTechnologyData);
        RaiseEvent(SocialityEvent.SocialityTechnologyRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
    }

    /// <summary>
    /// The error event is raised before the code check, so listeners hear about every failure, code
    /// 155 included.
    /// </summary>
    protected override void handlerError(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        RaiseEvent(SocialityEvent.SocialityTechnologyRequestError.ToString());
        // For code 155 the method returns before base.handlerError, so the base error handling
        // runs only for other codes.
        if(pCodeState==155)
        {
            return ;
        }
        base.handlerError(pCodeState, pJsonNode);
    }
}

public class SocialityTechnologyLearnHandler : BaseDataHandler
{
    public SocialityTechnologyLearnHandler(){}

    /// <summary>
    /// Same store-then-raise order as above, with SocialityLearnTechData parsed by
    /// parseResearchData.
    /// </summary>
    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        SocialityLearnTechData onSocialityLearnTechData = SocialityLearnTechData.parseResearchData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityLearnTechData>(onSocialityLearnTechData);
        RaiseEvent(SocialityEvent.SocialityTechnologyLearnRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
    }
}

public class SocialityTechnologyResearchHandler : BaseDataHandler
{
    public SocialityTechnologyResearchHandler(){}

    /// <summary>
    /// Stores a SocialityUpdateTechData parsed by parseLearnData and raises the research event.
    /// </summary>
    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        SocialityUpdateTechData onSocialityUpdateTechData = SocialityUpdateTechData.parseLearnData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityUpdateTechData>(onSocialityUpdateTechData);
        RaiseEvent(SocialityEvent.SocialityTechnologyResearchRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
    }
}

public class SocialityUpLevelHandler : BaseDataHandler
{
    public SocialityUpLevelHandler(){}

    /// <summary>
    /// The response body is not parsed here. A successful level-up triggers RequestSocialityInfo,
    /// so the updated state arrives through that later request's own handler.
    /// </summary>
    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        SocialityInfoData.RequestSocialityInfo();
    }
}

public class SocialityViewInfoDataHandler : BaseDataHandler
{
    public SocialityViewInfoDataHandler()
    {

    }

    /// <summary>
    /// Replaces the stored SocialityViewInfoData with the parsed one, then notifies listeners.
    /// </summary>
    protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
    {
        SocialityViewInfoData data = SocialityViewInfoData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityViewInfoData>(data);
        RaiseEvent(SocialityEvent.SocialityViewInfoRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
    }
}
