/*
 * Drives the boss-choice screen: initChoosePart stores the config, creates or reshows the choose
 * view, fills every slot, then either requests the battle result or just updates the harm-rank
 * button. Slot clicks go out as chooseBossEvent. Refresh clicks open a gold confirmation that may
 * send a refresh request. The Result event reply closes the wait dialog and can spawn a result
 * detail. Handlers are attached in OnEnable and detached in OnDisable, so slots report only while
 * this object is active.
 */
using UnityEngine;

public class BossBattleChoosePart : MonoNotifier 
{	
	private BossBattleChooseConfig config;
	
	public BossSlot[] bossSlots;
	public GameObject harmButton;
	
	private GameObject chooseBK;
	private BossChooseView chooseView;
	
	[SerializeField]
	private GameObject chooseViewPrefab;
	[SerializeField]
	private GameObject resultDetailPrefab;
		
	public event EventWithOneArg<int> chooseBossEvent;

	void OnEnable()
	{
		AddEventHandler(BossBattleEvent.Result.ToString(), resultBack);
		// Slot events are removed again in OnDisable; without that, each C# event would gain one
		// more handler per enable.
		for (int i=0 ; i<bossSlots.Length ; i++)
		{
			BossSlot slot = bossSlots[i];
			slot.chooseEvent += chooseBoss;
			slot.refreshEvent += refreshBoss;
		}
		if (chooseBK != null)
		{
			chooseBK.SetActive(true);
		}
	}
	
	void OnDisable()
	{
		RemoveEventHandler(BossBattleEvent.Result.ToString(), resultBack);
		for (int i=0 ; i<bossSlots.Length ; i++)
		{
			BossSlot slot = bossSlots[i];
			slot.chooseEvent -= chooseBoss;
			slot.refreshEvent -= refreshBoss;
		}
		if (chooseBK != null)
		{
			chooseBK.SetActive(false);
		}
	}
	
	public void initChoosePart(BossBattleChooseConfig pConfig)
	{
		config = pConfig;
		if (chooseBK != null)
		{
			chooseBK.SetActive(true);
		}
		else
		{
			// Created only on the first call; later calls reactivate and reuse the same instance.
			chooseBK = (GameObject)Instantiate(chooseViewPrefab);
		}
		chooseView = chooseBK.GetComponent<BossChooseView>();
		
		updateSlots();
		
		// The result is requested until a reply with a result arrives; resultBack then sets the
		// flag, and later calls skip the request.
		if (!GameCore.singleTon().hasCheckedBossResult)
		{
			sendResult();
		}
		else
		{
			harmButton.SetActive(BossBattleResultData.getCurrent() != null && BossBattleResultData.getCurrent().hasHamrRank);
		}
	}
	
	void updateSlots()
	{
		// Per slot: an index past the opened IDs is locked with unlock-level text, ID 0 is empty,
		// and any other ID is shown by name; the slot matching refreshSlot is marked refreshing.
		// Example: three slots, IDs [12, 0] and refreshSlot 1 give slot 0 normal, slot 1 empty and
		// refreshing, and slot 2 locked.
		for (int i=0 ; i<bossSlots.Length ; i++)
		{
			if (i < config.bossIDs.Count)
			{
				if (config.bossIDs[i] == 0)
				{
					BossSlotConfig slotConfig = BossSlotConfig.configBossSlot(config.refreshSlot == i, config.refreshTime, config.bossIDs[i], string.Empty, false);
					bossSlots[i].initBossSlot(slotConfig);
					chooseView.setEmpty(i);
				}
				else
				{
					GuildBossDetailMetadata data = GuildBossDetailDataStore.getDataByBossID(config.bossIDs[i]);
					BossSlotConfig slotConfig = BossSlotConfig.configBossSlot(config.refreshSlot == i, config.refreshTime, config.bossIDs[i], GuildBossDetailDataStore.getName(data), false);
					bossSlots[i].initBossSlot(slotConfig);
					chooseView.setNormal(i, config.bossIDs[i]);
				}
			}
			else
			{
				string bossName = string.Format(Localization.Get("BossBattle_Unlock"), GuildBossConfigDataStore.getSlotOpenLevel(i));
				BossSlotConfig slotConfig = BossSlotConfig.configBossSlot(config.refreshSlot == i, config.refreshTime, 0, bossName, true);
				bossSlots[i].initBossSlot(slotConfig);
				chooseView.setLocked(i);
			}
		}
	}
	
	void chooseBoss(int pBossID)
	{
		if(chooseBossEvent != null)
		{
			chooseBossEvent(pBossID);
		}
	}
	
	public void openHarmRank()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityBossHarmRank, 
		                                   SocialityBossHarmRankConfig.configSocialityBossHarmRank(BossBattleResultData.getCurrent()));
	}
	
	void refreshBoss()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo,
		                                   new DlgYesNoUIData(sureRefresh, Localization.Get("BossBattle_RefreshBossTitle"),
		                                                      string.Format(Localization.Get("BossBattle_RefreshBossContent"), config.refreshCostGold),
		                                                      DlgYesNoType.YesNo, string.Empty, string.Empty));
	}
	
	void sureRefresh(int pResult)
	{
		if (pResult == (int)DlgButtonType.Yes)
		{
			// Uses the gold check taken when the config was built, not a fresh read.
			if (!config.isGoldEnough)
			{
				Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("BossBattle_NotEnoughGold"));
			}
			else
			{
				Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
				BossBattleRefreshData.requestBossBattleRefreshData();
			}
		}
	}
	
	void sendResult()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		BossBattleResultData.requestBossBattleResultData();
	}
	
	void resultBack(params object[] pArgs)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		harmButton.SetActive(BossBattleResultData.getCurrent() != null && BossBattleResultData.getCurrent().hasHamrRank);
		// hasResult decides only whether the detail window appears; the wait dialog and harm
		// button are updated either way.
		if (BossBattleResultData.getCurrent().hasResult)
		{
			GameCore.singleTon().hasCheckedBossResult = true;
			BossBattleResultDetail detail = NGUITools.AddChild(gameObject, resultDetailPrefab).GetComponent<BossBattleResultDetail>();
			detail.initBossBattleResultDetail(BossBattleResultConfig.configBossBattleResult(BossBattleResultData.getCurrent()));
		}
	}
}
