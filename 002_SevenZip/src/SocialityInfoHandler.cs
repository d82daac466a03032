/*
 * Parses a guild info reply and routes it by its type field.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityInfoHandler : BaseDataHandler
{
	public SocialityInfoHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityInfoData tSocialityInfoData = SocialityInfoData.parseData(pJsonNode);
        // A type 1 reply only opens the guild panel for the returned guildID and is not stored.
        // Any other type is stored and raises the info event.
        if(tSocialityInfoData.type == 1)
        {
            Singleton<UIWindowManager>.Instance.worldUIInstance.OpenSocialityPanel(tSocialityInfoData.guildID);
        }
        else 
        {
            Singleton<DataManager>.Instance.setData<SocialityInfoData>(tSocialityInfoData);

            RaiseEvent(SocialityEvent.SocialityInfoRequest.ToString());
        }
        
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
    }
}
