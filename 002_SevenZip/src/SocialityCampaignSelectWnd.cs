/*
 * Gives the entry buttons for the score, boss and territory battles, each gated by a feature check
 * against the player's level. A closed feature shows its reason in a tip dialog. For the score and
 * boss battles an open check shows a wait dialog and sends a data request. The matching event
 * callback then closes the wait dialog and opens the battle window, so each request and its reply
 * form a pair.
 */
using UnityEngine;

public class SocialityCampaignSelectWnd : MonoNotifier
{
	public SocialityCampaignSelectWnd()
	{
	}

	/// <summary>
	/// The reply handlers are registered only while the object is active, so a reply that arrives
	/// while it is inactive reaches no handler here.
	/// </summary>
	void OnEnable()
	{
		AddEventHandler(ScoreBattleEvent.Check.ToString(), checkScoreBattleDataBack);

		AddEventHandler(BossBattleEvent.UpdateDetail.ToString(), checkBossBattleDataBack);
	}

	void OnDisable()
	{
		RemoveEventHandler(ScoreBattleEvent.Check.ToString(), checkScoreBattleDataBack);

		RemoveEventHandler(BossBattleEvent.UpdateDetail.ToString(), checkBossBattleDataBack);
	}

	public void OpenGroup()
	{
		gameObject.SetActive(true);
	}

	public void CloseGroup()
	{
		gameObject.SetActive(false);
	}

	public void OnClickScoreBattle()
	{
		string describe = string.Empty;
		
		// describe is filled by the level check and becomes the tip text when the feature is
		// closed; the other click handlers follow the same pattern.
		bool bRet = FunctionDataStore.isFunctionOpen((int)FunctionType.ScoreBattle,PlayerDetailData.getCurrent().level,out describe);
		
		if(!bRet)
		{
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal,new object[]{describe});
			
			return ;
		}
		
		sendCheckScoreBattleData();
	}

	public void OnClickBossBattle()
	{
		string describe = string.Empty;
		
		bool bRet = FunctionDataStore.isFunctionOpen((int)FunctionType.BossBattle, PlayerDetailData.getCurrent().level, out describe);
		
		if(!bRet)
		{
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal,new object[]{describe});
			
			return ;
		}

		sendCheckBossBattleData();
	}

	public void OnClickTerritoryBattle()
	{
		string describe = string.Empty;
		
		bool bRet = FunctionDataStore.isFunctionOpen((int)FunctionType.TerritoryBattle,PlayerDetailData.getCurrent().level,out describe);
		
		if(!bRet)
		{
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal,new object[]{describe});
			
			return ;
		}
	}

	/// <summary>
	/// The wait dialog opened here is closed by checkScoreBattleDataBack once the
	/// ScoreBattleEvent.Check event fires.
	/// </summary>
	void sendCheckScoreBattleData()
	{
		UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);

		ScoreBattleCheckData.requestScoreBattleCheckData();
	}

	/// <summary>
	/// pArgs is ignored; the event only signals that the check data has arrived.
	/// </summary>
	void checkScoreBattleDataBack(params object[] pArgs)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait,false);

		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityScoreBattle);
	}

	void sendCheckBossBattleData()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);

		BossBattleCheckData.requestBossBattleCheckData();
	}

	/// <summary>
	/// The boss reply arrives as BossBattleEvent.UpdateDetail, registered in OnEnable.
	/// </summary>
	void checkBossBattleDataBack(params object[] pArgs)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait,false);

		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityBossBattle);
	}
}
