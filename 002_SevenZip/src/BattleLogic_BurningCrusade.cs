/*
 * Runs a crusade battle in which both sides carry HP and MP over from earlier fights. startLogic
 * stores the formation and sends it in the start request; the CrusadeStart event calls
 * startDataBack, which keeps only the enemies that are not dead and calls initBattle. initFriends
 * and initEnemies build the heroes and scale HP and MP by the ratios the server sent. Win or lose
 * sends the result with the start data's random seed; reply handlers are attached only while a
 * request is pending, and a retry dialog can resend or leave.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Declaration: 远征的逻辑控制.
/// </summary>
public class BattleLogic_BurningCrusade : BattleLogic
{
	/// <summary>
	/// Formation hero IDs; they are also sent in the start request and used to look up each
	/// friend's saved state.
	/// </summary>
	private List<int> friendIDList;
	/// <summary>
	/// Built in startDataBack from the server's enemy list, leaving out enemies marked dead, then
	/// sorted with compareHero.
	/// </summary>
	private List<int> enemyIDList;
	
	/// <summary>
	/// countWinStar on a win, 0 on a loss.
	/// </summary>
	private int winStar;
	/// <summary>
	/// Blocks a second setup if CrusadeStart fires again.
	/// </summary>
	private bool isReady;

	// MonoBehaviour
	private void Start()
	{
		// Kept for the object's life and removed in OnDestroy.
		AddEventHandler(BattleEvent.CrusadeStart.ToString(), this.startDataBack);
	}
	private void OnDestroy()
	{
		RemoveEventHandler(BattleEvent.CrusadeStart.ToString(), this.startDataBack);
	}
	
	// BattleLogic
	public override void startLogic(List<int> pFormationIDs)
	{
		this.friendIDList = pFormationIDs;
		this.sendStartData();
	}
	
	// action
	private void getReady()
	{
		// 初始化UI
		this.battleUI.getUIReady(this.friendIDList);
		// 镜头切回
		this.battleMap.cameraCtrl.transform.position = this.battleMap.friendsParent.position;
		// Crusade fights get a 180-second total on the battle map.
		this.battleMap.battleTotalSeconds = 180;

		// 技能
		foreach (int tID in this.friendIDList)
		{
			HeroCardUnitData tCardUnitData = HeroCardData.getHeroCardUnitData(tID);
			this.preloadSkillOfHero(tCardUnitData);
		}
		
		this.battleRoundCount = 1;
		// Crusade starts in manual mode; setAuto toggles it.
		this.isAuto = false;
		this.normalMusic = BackgroundMusicType.BattleArena;
	}

	public override void setAuto()
	{
		// Toggles the flag and sign, then applies the mode to each non-dead hero returned by
		// getAllHeroes.
		this.isAuto = !this.isAuto;
		this.battleUI.setAutoSign(this.isAuto, false);
		List<Hero> tFriendsList = Singleton<HeroManager>.Instance.getAllHeroes();
		foreach (Hero tHero in tFriendsList)
		{
			if (tHero.stateManager.curStateType != HeroStateType.Dead)
			{
				tHero.setAuto(this.isAuto);
			}
		}
	}

	/// <summary>
	/// 创建我方.
	/// </summary>
	protected override void initFriends()
	{
		// 随机挑选位置
		this.friendsPos = this.chooseForHero(this.friendIDList, true, false);
		// 创建
		for (int i = 0; i < this.friendIDList.Count; i++)
		{
			// 数据
			HeroCardUnitData tHeroCard = HeroCardData.getHeroCardUnitData(this.friendIDList[i]);
			HeroMetadata tHeroMetadata = HeroDataStore.getDataByHeroID(this.friendIDList[i]);
			// 创建
			Hero tNewHero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Friend, HeroDataStore.getModelIdOfAvatarIndex(tHeroMetadata, tHeroCard.heroBaseData.avatarIndex));
			tNewHero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(tNewHero.myGroup);
			// Position slots wrap every five heroes, so index 5 shares slot 0.
			tNewHero.transform.position = this.friendsPos[i % 5];
			tNewHero.configHero(HeroPropertyConfig.configFromHeroCard(tHeroCard), false);
			tNewHero.judgeLine = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(this.friendsPos[i % 5]);
			tNewHero.isAuto = false;
			// Friendly heroes start manual and focusable, matching the manual mode set in
			// getReady.
			tNewHero.isFocusable = true;

			CrusadeHeroStateData tState = CrusadeStartData.getFriendState(this.friendIDList[i]);
			// Scales the configured maximum by the stored ratio, set after configHero; for
			// example, a ratio of 0.4 on 5000 max HP gives 2000 HP.
			tNewHero.property.hp = tState.hpRatio * tNewHero.property.maxHp;
			tNewHero.property.mp = tState.mpRatio * tNewHero.property.maxMp;
			
			// Only friends drive the UI; the direct calls below then fill slot i with the scaled
			// HP and MP.
			tNewHero.getEffectEvent += this.checkStates;
			tNewHero.hpChangeEvent += this.battleUI.heroHpChanged;
			tNewHero.mpChangeEvent += this.battleUI.heroMpChanged;
			tNewHero.dieEvent += this.battleUI.heroDeadSign;
			tNewHero.vigorousEvent += this.battleUI.heroVigorousSign;
			
			this.battleUI.setHeroIcon(i, HeroDataStore.getIconOfAvatarIndex(tHeroMetadata, tHeroCard.heroBaseData.avatarIndex),
			                          (int)tNewHero.property.heroStar, (int)tNewHero.property.heroQuality, (int)tNewHero.property.heroLevel);
			this.battleUI.setHeroNull(i, false);
			
			this.battleUI.heroHpChanged(i);
			this.battleUI.heroMpChanged(i);
			this.battleUI.heroDeadSign(i);
			this.battleUI.heroVigorousSign(i);

			// BurningCrusade-type technology buffs go to each friendly hero; enemies get none.
			List<int> tBuffList = SocialityTechnologyData.GetBuffList(TechnologyBuffBattleType.BurningCrusade);
			foreach (int tBuffID in tBuffList)
			{
				tNewHero.buffManager.addABuff(tBuffID, null, null);
			}
		}
	}
	/// <summary>
	/// 创建敌方.
	/// </summary>
	protected override void initEnemies()
	{
		// 挑选位置
		this.enemiesPos = this.chooseForHero(this.enemyIDList, false, false);
		// 创建
		for (int i = 0; i < this.enemyIDList.Count; i++)
		{
			// 数据
			HeroCardUnitData tHeroCard = CrusadeStartData.getCardByID(this.enemyIDList[i]);
			HeroMetadata tHeroMetadata = HeroDataStore.getDataByHeroID(this.enemyIDList[i]);
			// 创建
			Hero tNewHero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Enemy, HeroDataStore.getModelIdOfAvatarIndex(tHeroMetadata, tHeroCard.heroBaseData.avatarIndex));
			tNewHero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(tNewHero.myGroup);
			tNewHero.transform.position = this.enemiesPos[i % 5];
			tNewHero.configHero(HeroPropertyConfig.configFromHeroCard(tHeroCard), false);
			tNewHero.isAuto = true;
			tNewHero.isFocusable = false;
			
			CrusadeHeroStateData tState = CrusadeStartData.getEnemyState(this.enemyIDList[i]);
			// Enemies also keep their earlier HP and MP as ratios of the new maximums.
			tNewHero.property.hp = tState.hpRatio * tNewHero.property.maxHp;
			tNewHero.property.mp = tState.mpRatio * tNewHero.property.maxMp;
			
			// Enemies report effects to checkStates but have no UI slot.
			tNewHero.getEffectEvent += this.checkStates;
		}
	}
	
	protected override void battleWin()
	{
		this.friendsBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Friend, false, false);
		this.enemiesBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);
		
		this.winStar = this.countWinStar();
		
		this.sendWinData();
	}
	protected override void battleLose()
	{
		this.friendsBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Friend, false, false);
		this.enemiesBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);
		
		this.winStar = 0;
		
		this.sendLoseData();
	}
	
	// server
	/// <summary>
	/// 发送开始战斗的数据.
	/// </summary>
	private void sendStartData()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		// The formation goes with the request, and the reply supplies enemy cards and both sides'
		// saved states.
		CrusadeStartData.requestCrusadeStartData(this.friendIDList);
	}
	/// <summary>
	/// 返回战斗开始数据，设置敌人，初始化.
	/// </summary>
	/// <param name="arg1">Arg1.</param>
	private void startDataBack(params object[] arg1)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		
		// A repeated reply only closes the wait dialog.
		if (this.isReady)
		{
			return;
		}
		this.isReady = true;
		
		// 通论战斗ui
		this.getReady();
		// 关闭阵型界面
		this.battleUI.closeFormation();
		
		// 设置敌人
		this.enemyIDList = new List<int>();
		foreach (HeroCardUnitData tData in CrusadeStartData.getEnemyList())
		{
			CrusadeHeroStateData tState = CrusadeStartData.getEnemyState(tData.heroBaseData.heroId);
			// Dead enemies are left out, so they are neither created nor preloaded.
			if (tState.isDead)
			{
				continue;
			}
			this.enemyIDList.Add(tData.heroBaseData.heroId);
			this.preloadSkillOfHero(tData);
		}
		// Sorted before initBattle so positions follow compareHero order.
		this.enemyIDList.Sort(HeroDataStore.compareHero);
		
		// 开战
		this.initBattle();
	}
	
	/// <summary>
	/// 发送成功信息.
	/// </summary>
	private void sendWinData()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		
		// The win path attaches winDataBack and the lose path loseDataBack, and both share
		// resultDataError; each is detached when a reply arrives.
		this.AddEventHandler(BattleEvent.CrusadeEnd.ToString(), this.winDataBack);
		this.AddEventHandler(BattleEvent.CrusadeError.ToString(), this.resultDataError);
		
		// 1 marks a win; the random seed from the start data goes back along with stars, time used
		// and both sides' battle points.
		CrusadeEndData.requestCrusadeEndData(1, this.winStar, Singleton<DataManager>.Instance.getData<CrusadeStartData>().randomSeed, realTimeUsed, this.friendsBPList, this.enemiesBPList);
	}
	private void winDataBack(params object[] arg1)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		
		this.RemoveEventHandler(BattleEvent.CrusadeEnd.ToString(), this.winDataBack);
		this.RemoveEventHandler(BattleEvent.CrusadeError.ToString(), this.resultDataError);
		
		this.battleUI.hideBattleAndPause();
		this.battleUI.showWinPanel(this.winStar, this.friendIDList, Singleton<GameStateManager>.Instance.currentState);
		// finalCheck runs only after a successful win reply.
		this.finalCheck();
	}
	
	/// <summary>
	/// 发送失败信息.
	/// </summary>
	private void sendLoseData()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		
		this.AddEventHandler(BattleEvent.CrusadeEnd.ToString(), this.loseDataBack);
		this.AddEventHandler(BattleEvent.CrusadeError.ToString(), this.resultDataError);
		
		// Same request with 0 as the outcome and winStar already set to 0.
		CrusadeEndData.requestCrusadeEndData(0, this.winStar, Singleton<DataManager>.Instance.getData<CrusadeStartData>().randomSeed, realTimeUsed, this.friendsBPList, this.enemiesBPList);
	}
	private void loseDataBack(params object[] arg1)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		
		this.RemoveEventHandler(BattleEvent.CrusadeEnd.ToString(), this.loseDataBack);
		this.RemoveEventHandler(BattleEvent.CrusadeError.ToString(), this.resultDataError);
		
		this.battleUI.hideBattleAndPause();
		this.battleUI.showLosePanel();
	}
	
	/// <summary>
	/// 发送数据失败的处理.
	/// </summary>
	/// <param name="arg1">Arg1.</param>
	private void resultDataError(params object[] arg1)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		// isWin has to agree with whichever send path attached the End handler, or the wrong one
		// is detached.
		if (this.isWin)
		{
			this.RemoveEventHandler(BattleEvent.CrusadeEnd.ToString(), this.winDataBack);
		}
		else
		{
			this.RemoveEventHandler(BattleEvent.CrusadeEnd.ToString(), this.loseDataBack);
		}
		this.RemoveEventHandler(BattleEvent.CrusadeError.ToString(), this.resultDataError);
		
		this.battleUI.hideBattleAndPause();
		
		UIWindow tWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new DlgYesNoUIData(this.chooseResult,
		                                                                                                          Localization.Get("Stage_NetError"),
		                                                                                                          Localization.Get("Stage_ResendWin"),
		                                                                                                          DlgYesNoType.YesNo,
		                                                                                                          Localization.Get("Stage_Retry"),
		                                                                                                          Localization.Get("Stage_GiveUp"),
		                                                                                                          false));
	}
	private void chooseResult(int pResult)
	{
		// Result 0 gives up and returns to the world; any other value resends the same outcome,
		// attaching the handlers again.
		if (pResult == 0)
		{
			this.returnToWorld();
		}
		else
		{
			// 重新链接
			if (this.isWin)
			{
				this.sendWinData();
			}
			else
			{
				this.sendLoseData();
			}
		}
	}
}
