/*
 * Applies leaving a guild locally: clears the player's guild id and closes the guild panel and
 * wait dialog.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityQuitHandler : BaseDataHandler
{
	public SocialityQuitHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        // guildID is reset to 0 without reading the reply.
        PlayerDetailData.getCurrent().guildID = 0;
        
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.SocialityPanel);

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
    }
}
