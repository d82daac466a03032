/*
 * Checks a battle validation reply: a stateCode of 1 lets play continue, while any other value
 * freezes game time, shows a confirm-only exception dialog and quits the application once that
 * dialog closes.
 */
using SimpleJSON;
using UnityEngine;

//战斗有效性校验，如果检测到伪造后立即关闭行为
public class BattleValidateDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		int state = (int)pJsonNode["stateCode"];

		if( state != 1)
		{
			// A time scale of 0 stops time-based updates while the dialog is open; nothing in this
			// class sets it back, because closing the dialog quits.
			Time.timeScale = 0;
			DlgTipsYesNo dlg = UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo,new DlgYesNoUIData(null, 
			                                                                           Localization.Get("Exception_Title"), 
			                                                                           Localization.Get("Exception_Content"),
			                                                                           DlgYesNoType.Confirm,
			                                                                           string.Empty,
			                                                                           string.Empty, true)).GetComponent<DlgTipsYesNo>();
			dlg.closeEvent += new EventWithOneArg<UIWindow>(handelException);                                                           

		}

	}
	
	public void handelException(UIWindow pWindow)
	{
		Application.Quit();
	}
}
