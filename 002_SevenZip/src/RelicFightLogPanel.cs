/*
 * Shows the battle log above the main relic panel. OnOpen raises its depth above that window and
 * requests entries from the highest known log ID. The response handler joins the first 100
 * messages at most into one label, or shows a localized default when there are none, then resets
 * the scroll view.
 */
using System.Collections.Generic;
using UnityEngine;

public class RelicFightLogPanel : UIWindow
{
	public UILabel LogLabel;

	public UIScrollView mScrollView;

	public UIPanel ScrollPanel;

	public override void Init()
	{
		AddEventHandler(RelicDefendEvent.RelicBattleLogResponse.ToString(), RelicBattleLogDataHandle);
	}

	protected override void OnOpen(params object[] args)
	{
		myPanel.depth = Singleton<UIWindowManager>.Instance.GetWindowDepth(WindowID.ReliceDefendMainPanle) + 1;
		ScrollPanel.depth = myPanel.depth + 1;
		int maxLogID = RelicBattleLogData.GetMaxLogID();
		RelicBattleLogData.RequestData(maxLogID);
	}

	private void RelicBattleLogDataHandle(params object[] args)
	{
		List<RelicMessageData> msgDataList = Singleton<DataManager>.Instance.mRelicDefendData.mRelicBattleLogData.MsgDataList;
		int num = ((msgDataList.Count <= 100) ? msgDataList.Count : 100);
		string text = string.Empty;
		for (int i = 0; i < num; i++)
		{
			text = text + msgDataList[i].Message + "\n";
		}
		if (text == string.Empty)
		{
			LogLabel.text = Localization.Get("Relic_GameOn");
		}
		else
		{
			LogLabel.text = text.TrimEnd();
		}
		mScrollView.ResetPosition();
	}

	public void OnCloseButton()
	{
		CloseWindow();
	}
}
