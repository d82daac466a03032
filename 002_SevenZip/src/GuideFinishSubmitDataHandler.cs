/*
 * Ignores the response body and raises the guide-finish event through NotifyManager.
 */
using SimpleJSON;


public class GuideFinishSubmitDataHandler : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        NotifyManager.RaiseEvent(GuideDataEvent.GuideFinish.ToString(), new object[0]);
    }
}
