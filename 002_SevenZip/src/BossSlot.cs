/*
 * Shows one boss slot: either the boss name, or a countdown while refreshing, with a refresh
 * button only for masters on a refreshing slot. A TimerCounter added on the first enable drives
 * the countdown label through setTime. Clicks go out as chooseEvent or refreshEvent.
 */
using UnityEngine;

public class BossSlot : MonoBehaviour
{
	private BossSlotConfig config;
	
	public UILabel labelBossName;
	public UILabel labelRefreshTime;
	public GameObject refreshButton;
	
	private TimerCounter timerCounter;
	
	public event EventWithOneArg<int> chooseEvent;
	public event EventWithNoArgs refreshEvent;

	void OnEnable()
	{
		if (timerCounter == null)
		{
			timerCounter = gameObject.AddComponent<TimerCounter>();
		}
		else
		{
			timerCounter = gameObject.GetComponent<TimerCounter>();
		}
		timerCounter.countEvent += setTime;
	}
	
	void OnDisable()
	{
		timerCounter.countEvent -= setTime;
	}
	
	public void initBossSlot(BossSlotConfig pConfig)
	{
		config = pConfig;
		labelBossName.text = config.bossName;
		labelRefreshTime.text = UsefulMath.getTime(config.refreshTime);
		
		labelBossName.gameObject.SetActive(!config.isRefreshing);
		labelRefreshTime.gameObject.SetActive(config.isRefreshing);
		
		refreshButton.SetActive(config.isMaster && config.isRefreshing);
		
		if (config.isLocked)
		{
			labelBossName.text = pConfig.bossName;
		}
		
		if (config.isRefreshing)
		{
			// Counts from refreshTime with a 1000 interval; each tick reaches setTime while the
			// slot is enabled.
			timerCounter.startCountSeconds(config.refreshTime, 1000, true);
		}
	}
	
	public void clickSlot()
	{
		// ID 0 marks an empty or locked slot, which raises no event.
		if (config.bossID == 0)
		{
			return;
		}
		
		if (chooseEvent != null)
		{
			chooseEvent(config.bossID);
		}
	}
	
	public void clickRefresh()
	{
		if (refreshEvent != null)
		{
			refreshEvent();
		}
	}
	
	private void setTime(long pMS)
	{
		labelRefreshTime.text = UsefulMath.getTime(pMS);
	}
}
