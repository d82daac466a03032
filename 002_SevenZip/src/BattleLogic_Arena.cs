/*
 * Runs an arena battle (a challenge or, when GameCore reports isRevenge, a revenge match) from
 * start request to result screen. startLogic stores the player's formation and asks the server to
 * start; the ArenaStart event then calls startDataBack, which builds the enemy list from the
 * server's target data and calls initBattle, leading to initFriends and initEnemies. When the
 * fight ends, battleWin or battleLose records battle points and stars and sends the result. The
 * ArenaEnd and ArenaError handlers are attached only while a result request is pending, and
 * detached on reply or error. On error, a retry dialog either resends the same result or leaves
 * for the world.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Declaration: 竞技场的逻辑.
/// </summary>
public class BattleLogic_Arena : BattleLogic
{
	/// <summary>
	/// Hero IDs of the player's formation as given to startLogic; list index i is also the UI slot
	/// index and picks position slot i % 5.
	/// </summary>
	private List<int> friendIDList;
	/// <summary>
	/// Null until startDataBack fills it from the server's target hero list, so initEnemies can
	/// only run after that reply.
	/// </summary>
	private List<int> enemyIDList;
	
	/// <summary>
	/// Stars from countWinStar on a win, forced to 0 on a loss; sent with the result and shown on
	/// the win panel.
	/// </summary>
	private int winStar;
	/// <summary>
	/// Set by the first start reply; any later ArenaStart event only closes the wait dialog and
	/// does not rebuild the battle.
	/// </summary>
	private bool isReady;

	// MonoBehaviour
	private void Start()
	{
		// Registered for the object's whole life and removed in OnDestroy, so a destroyed logic
		// stops receiving start replies.
		AddEventHandler(BattleEvent.ArenaStart.ToString(), this.startDataBack);
	}
	private void OnDestroy()
	{
		RemoveEventHandler(BattleEvent.ArenaStart.ToString(), this.startDataBack);
	}

	// BattleLogic
	public override void startLogic(List<int> pFormationIDs)
	{
		// Stored before the request because getReady and initFriends read it only once the server
		// reply arrives.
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
		// Arena fights get a 180-second total on the battle map.
		this.battleMap.battleTotalSeconds = 180;

		// 技能
		foreach (int tID in this.friendIDList)
		{
			HeroCardUnitData tCardUnitData = HeroCardData.getHeroCardUnitData(tID);
			this.preloadSkillOfHero(tCardUnitData);
		}

		// Arena battles run fully automatic: the logic flag, the UI sign and every created hero
		// are set to auto.
		this.battleRoundCount = 1;
		this.isAuto = true;
		this.battleUI.setAutoSign(true, true);
		this.normalMusic = BackgroundMusicType.BattleArena;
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
			// Slots wrap every five heroes; for example, a sixth hero (i = 5) reuses the position
			// of the first (5 % 5 = 0).
			tNewHero.transform.position = this.friendsPos[i % 5];
			tNewHero.configHero(HeroPropertyConfig.configFromHeroCard(tHeroCard), false);
			// Only friendly heroes get a judge line, taken from the world point of their chosen
			// position.
			tNewHero.judgeLine = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(this.friendsPos[i % 5]);
			tNewHero.isAuto = true;
			tNewHero.isFocusable = false;

			// Both sides report effects to checkStates, but only friendly heroes are wired to the
			// HP, MP, death and vigour displays of the UI.
			tNewHero.getEffectEvent += this.checkStates;
			tNewHero.hpChangeEvent += this.battleUI.heroHpChanged;
			tNewHero.mpChangeEvent += this.battleUI.heroMpChanged;
			tNewHero.dieEvent += this.battleUI.heroDeadSign;
			tNewHero.vigorousEvent += this.battleUI.heroVigorousSign;

			this.battleUI.setHeroIcon(i, HeroDataStore.getIconOfAvatarIndex(tHeroMetadata, tHeroCard.heroBaseData.avatarIndex),
			                          (int)tNewHero.property.heroStar, (int)tNewHero.property.heroQuality, (int)tNewHero.property.heroLevel);
			this.battleUI.setHeroNull(i, false);

			// Pushes the starting values into UI slot i right away instead of waiting for the
			// first change event.
			this.battleUI.heroHpChanged(i);
			this.battleUI.heroMpChanged(i);
			this.battleUI.heroDeadSign(i);
			this.battleUI.heroVigorousSign(i);

			// Arena-type technology buffs go to each friendly hero; enemies get none.
			List<int> tBuffList = SocialityTechnologyData.GetBuffList(TechnologyBuffBattleType.Arena);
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
			HeroCardUnitData tHeroCard = null;
			// Same source as startDataBack used to build enemyIDList, so each ID has a matching
			// card.
			if (!GameCore.singleTon().isRevenge)
			{
				tHeroCard = RequestChallengeData.getCardByID(this.enemyIDList[i]);
			}
			else
			{
				tHeroCard = RequestRevengeData.getCardByID(this.enemyIDList[i]);
			}
			HeroMetadata tHeroMetadata = HeroDataStore.getDataByHeroID(this.enemyIDList[i]);
			// 创建
			Hero tNewHero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Enemy, HeroDataStore.getModelIdOfAvatarIndex(tHeroMetadata, tHeroCard.heroBaseData.avatarIndex));
			tNewHero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(tNewHero.myGroup);
			tNewHero.transform.position = this.enemiesPos[i % 5];
			tNewHero.configHero(HeroPropertyConfig.configFromHeroCard(tHeroCard), false);
			tNewHero.isAuto = true;
			tNewHero.isFocusable = false;

			tNewHero.getEffectEvent += this.checkStates;
		}
	}

	/// <summary>
	/// 战斗中退出需要确认.
	/// </summary>
	protected override void returnToWorld()
	{
		// Leaves at once when no fight is running or a round or battle has finished; otherwise a
		// yes/no dialog asks first.
		if (this.status == BattleLogicState.None || this.status == BattleLogicState.RoundFinish || this.status == BattleLogicState.BattleFinish)
		{
			base.returnToWorld();
		}
		else
		{
			DlgYesNoUIData tDlgData = new DlgYesNoUIData(this.OnResultRepose,
			                                             Localization.Get("Arena_ExitTitle"), Localization.Get("Arena_ExitTip"), DlgYesNoType.YesNo, string.Empty, string.Empty, true);
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tDlgData);
		}
	}
	private void OnResultRepose(int pResult)
	{
		// Only result 1 ends the battle; any other answer leaves the fight running.
		if (pResult == 1)
		{
			this.battleUI.hideBattleAndPause();
			this.finishBattle();
		}
	}

	protected override void battleWin()
	{
		// Battle points of both sides are captured here because the result request sends them.
		this.friendsBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Friend, false, false);
		this.enemiesBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);

		this.winStar = this.countWinStar();
		
		this.sendWinData();
	}
	protected override void battleLose()
	{
		this.friendsBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Friend, false, false);
		this.enemiesBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);
		
		// A loss always reports zero stars.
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
		// A revenge request also carries the revengeID; both kinds target the same targetPlayerID.
		if (!GameCore.singleTon().isRevenge)
		{
			RequestChallengeData.RequestChallenge(GameCore.singleTon().targetPlayerID);
		}
		else
		{
			RequestRevengeData.RequestRevenge(GameCore.singleTon().targetPlayerID, GameCore.singleTon().revengeID);
		}
	}
	/// <summary>
	/// 返回战斗开始数据，设置敌人，初始化.
	/// </summary>
	/// <param name="arg1">Arg1.</param>
	private void startDataBack(params object[] arg1)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);

		// Guard against a repeated start reply starting a second battle setup.
		if (this.isReady)
		{
			return;
		}
		this.isReady = true;

		// 通论战斗ui
		this.getReady();
		// 关闭阵型界面
		this.battleUI.closeFormation();
		// 减有冷却的战报
		CompeteRankData.RemoveOneChallenge();

		// 设置敌人
		this.enemyIDList = new List<int>();
		List<HeroCardUnitData> tEnemyList = null;
		if (!GameCore.singleTon().isRevenge)
		{
			tEnemyList = RequestChallengeData.getTargetHeroList();
		}
		else
		{
			tEnemyList = RequestRevengeData.getTargetHeroList();
		}
		foreach (HeroCardUnitData tData in tEnemyList)
		{
			this.enemyIDList.Add(tData.heroBaseData.heroId);
			this.preloadSkillOfHero(tData);
		}
		// Enemies are sorted with compareHero before positions are chosen; the friend list keeps
		// its given order.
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

		// The win path attaches winDataBack and the lose path loseDataBack, and both attach
		// resultDataError; whichever reply arrives detaches both.
		this.AddEventHandler(BattleEvent.ArenaEnd.ToString(), this.winDataBack);
		this.AddEventHandler(BattleEvent.ArenaError.ToString(), this.resultDataError);

		if (!GameCore.singleTon().isRevenge)
		{
			// The value 1 marks a win; sendLoseData sends 0 in the same place.
			ChallengeResultData.RequestChallengeResultData(GameCore.singleTon().targetPlayerID, 1, this.winStar, this.realTimeUsed, this.friendsBPList, this.enemiesBPList);
		}
		else
		{
			RevengeResultData.RequestRevengeResult(GameCore.singleTon().targetPlayerID, GameCore.singleTon().revengeID, 1, this.winStar, this.realTimeUsed, this.friendsBPList, enemiesBPList);
		}
	}
	private void winDataBack(params object[] arg1)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);

		// Detached so a later ArenaEnd or ArenaError from another request is not handled by this
		// battle again.
		this.RemoveEventHandler(BattleEvent.ArenaEnd.ToString(), this.winDataBack);
		this.RemoveEventHandler(BattleEvent.ArenaError.ToString(), this.resultDataError);

		this.battleUI.hideBattleAndPause();
		this.battleUI.showWinPanel(this.winStar, this.friendIDList, Singleton<GameStateManager>.Instance.currentState);
		// finalCheck runs only on the win path.
		this.finalCheck();
	}

	/// <summary>
	/// 发送失败信息.
	/// </summary>
	private void sendLoseData()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);

		this.AddEventHandler(BattleEvent.ArenaEnd.ToString(), this.loseDataBack);
		this.AddEventHandler(BattleEvent.ArenaError.ToString(), this.resultDataError);

		if (!GameCore.singleTon().isRevenge)
		{
			ChallengeResultData.RequestChallengeResultData(GameCore.singleTon().targetPlayerID, 0, this.winStar, this.realTimeUsed, this.friendsBPList, this.enemiesBPList);
		}
		else
		{
			RevengeResultData.RequestRevengeResult(GameCore.singleTon().targetPlayerID, GameCore.singleTon().revengeID, 0, this.winStar, this.realTimeUsed, this.friendsBPList, this.enemiesBPList);
		}
	}
	private void loseDataBack(params object[] arg1)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		
		this.RemoveEventHandler(BattleEvent.ArenaEnd.ToString(), this.loseDataBack);
		this.RemoveEventHandler(BattleEvent.ArenaError.ToString(), this.resultDataError);
		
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
		// Uses the inherited isWin flag to pick which End handler to detach, so it has to agree
		// with whichever of sendWinData or sendLoseData attached it.
		if (this.isWin)
		{
			this.RemoveEventHandler(BattleEvent.ArenaEnd.ToString(), this.winDataBack);
		}
		else
		{
			this.RemoveEventHandler(BattleEvent.ArenaEnd.ToString(), this.loseDataBack);
		}
		this.RemoveEventHandler(BattleEvent.ArenaError.ToString(), this.resultDataError);
		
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
		// Result 0 gives up and leaves for the world; any other value resends the same result,
		// which attaches the handlers again.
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
