/*
 * The reject reply body is ignored; the application list is simply requested again so it reloads.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityApplyRejectHandler : BaseDataHandler
{
	public SocialityApplyRejectHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityApplyData.RequestApplyList();
    }
}
