/*
 * Reconciles finished guides with the server. Server ids are merged into GuideManager's close
 * list, and ids known only locally are submitted back. The guide-data event is raised last.
 */
using System.Collections.Generic;
using SimpleJSON;

public class GuideFinishListDataHandler : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var d = new List<int>((int[])pJsonNode["guideIds"]);

        foreach ( var v in d)
        {
            if(!Singleton<GuideManager>.Instance.closeList.Contains(v))
                Singleton<GuideManager>.Instance.closeList.Add(v);
        }

        // For example, server [1,2] and local [2,3] make the list [2,3,1], and only 3 is sent.
        var l = new List<int>();
        foreach (var v in Singleton<GuideManager>.Instance.closeList)
        {
            if (!d.Contains(v))
                l.Add(v);
        }

        if(l.Count >0)
            GuideData.RequestFinishGuideArray(l.ToArray());

        RaiseEvent(GuideDataEvent.GetGuideData.ToString(), new object[0]);
    }
}
