/*
 * Parses a guild search reply with parseSearchData into the same SocialityListData type the list
 * handler stores. The search result therefore replaces the stored guild list.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityFindHandler : BaseDataHandler
{
	public SocialityFindHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityListData tSocialityListData = SocialityListData.parseSearchData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityListData>(tSocialityListData);

        RaiseEvent(SocialityEvent.SocialityFindRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
    }
}
