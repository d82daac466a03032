/*
 * Handles the relic-defend status reply. When Status is 1, it requests team data. When Status is
 * 0, it starts a countdown driven by BeginRelicLeftTimeCountDown. Other values only store the
 * reply, and the event is raised in every case.
 */
using UnityEngine;

public class ViewRelicDefendDataHandle : BaseDataHandler {
	
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		ViewRelicDefendData data = ViewRelicDefendData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicDefendData = data;
		if (data.Status == 1)
		{
			ViewRelicTeamData.RequestData();
		}
		else if (data.Status == 0)
		{
			Singleton<TimerManager>.Instance.BeginRelicCountDownHandle = BeginRelicLeftTimeCountDown;
			Singleton<TimerManager>.Instance.StartBeginRelic();
		}
		RaiseEvent(RelicDefendEvent.ViewRelicDefendResponse.ToString());
	}
	
	/// <summary>
	/// Each call lowers LeftStartTime by one until it reaches 0, then the next call sets Status to
	/// 1 and stops the timer. For example, a value of 2 takes three calls.
	/// </summary>
	public void BeginRelicLeftTimeCountDown()
	{
		ViewRelicDefendData data = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicDefendData;
		if (data.LeftStartTime > 0)
		{
			data.LeftStartTime--;
		}
		else
		{
			data.Status = 1;
			Singleton<TimerManager>.Instance.StopBeginRelic();
		}
	}
	
}
