/*
 * Runs a guild boss battle: the player's formation fights one boss monster whose HP and buffs come
 * from guild boss data. startLogic stores the formation and requests the start; the BossStart
 * event calls startDataBack, which loads the boss data through getReady, builds a one-entry enemy
 * list and calls initBattle. Win or lose both send the same end request carrying the damage dealt,
 * capped by the server's theoretical figure. endDataBack picks the win or lose panel from isWin,
 * and on error the player can retry the send or leave.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Declaration: 公会BOSS的逻辑控制.
/// </summary>
public class BattleLogic_Boss : BattleLogic
{
	/// <summary>
	/// Formation hero IDs from startLogic; index i selects both the UI slot and position slot i %
	/// 5.
	/// </summary>
	private List<int> friendIDList;
	/// <summary>
	/// Filled by startDataBack with exactly one entry, the hero ID of the boss monster, so
	/// initEnemies creates one enemy.
	/// </summary>
	private List<int> enemyIDList;
	
	private int winStar;
	private bool isReady;

	/// <summary>
	/// Loaded in getReady for the current boss; startDataBack and initEnemies both read it, so
	/// getReady must run first.
	/// </summary>
	private GuildBossDetailMetadata bossMeta;

	// MonoBehaviour
	private void Start()
	{
		// Kept for the object's life and removed in OnDestroy.
		AddEventHandler(BattleEvent.BossStart.ToString(), this.startDataBack);
	}
	private void OnDestroy()
	{
		RemoveEventHandler(BattleEvent.BossStart.ToString(), this.startDataBack);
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
		
		// 技能
		foreach (int tID in this.friendIDList)
		{
			HeroCardUnitData tCardUnitData = HeroCardData.getHeroCardUnitData(tID);
			this.preloadSkillOfHero(tCardUnitData);
		}
		
		this.battleRoundCount = 1;
		// Boss battles start in manual mode; setAuto flips it.
		this.isAuto = false;
		this.normalMusic = BackgroundMusicType.BattleArena;

		// Looked up here so that startDataBack can read defenceBossList right after getReady
		// returns.
		this.bossMeta = GuildBossDetailDataStore.getDataByBossID(BossBattleCheckData.getCurrent().currentBossID);
	}

	public override void setAuto()
	{
		// Flips the flag, updates the UI sign, then applies the new mode to each hero returned by
		// getAllHeroes that is not in the Dead state.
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
			tNewHero.transform.position = this.friendsPos[i % 5];
			tNewHero.configHero(HeroPropertyConfig.configFromHeroCard(tHeroCard), false);
			tNewHero.judgeLine = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(this.friendsPos[i % 5]);
			tNewHero.isAuto = false;
			// Unlike the arena, friendly heroes here start manual and can be focused.
			tNewHero.isFocusable = true;
			
			// Friends are wired to the UI events and then pushed their starting values, so slot i
			// is filled before any change fires.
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
			MonsterMetadata tHeroCard = MonsterDataStore.getDataByID(this.bossMeta.defenceBossList);
			// Model and stats come from the boss monster data, while the hero metadata is looked
			// up by the enemy ID.
			HeroMetadata tHeroMetadata = HeroDataStore.getDataByHeroID(this.enemyIDList[i]);
			// 创建
			Hero tNewHero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Enemy, HeroDataStore.getModelIdOfAvatarIndex(tHeroMetadata, tHeroCard.avatarIndex));
			tNewHero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(tNewHero.myGroup);
			tNewHero.transform.position = this.enemiesPos[i % 5];
			tNewHero.configHero(HeroPropertyConfig.configFromMonster(tHeroCard), false);
			tNewHero.isAuto = true;
			tNewHero.isFocusable = false;
			// Marked as boss with a factor of 1.8.
			tNewHero.markBoss(true, 1.8f);
			
			tNewHero.getEffectEvent += this.checkStates;

			// Each buff listed for this boss is applied to the boss hero.
			foreach (int tBuffId in this.bossMeta.bossBuffList)
			{
				tNewHero.buffManager.addABuff(tBuffId, null, null);
			}

			// 赋予怪物血量
			tNewHero.property.setProperty(HeroAttributeType.MaxHp, this.bossMeta.bossHP);
			// Max HP comes from the boss table and current HP from BossBattleCheckData, so the
			// boss can start below full health.
			tNewHero.property.setProperty(HeroAttributeType.CurHp, BossBattleCheckData.getCurrent().currentBossHP);
		}
	}
	
	protected override void battleWin()
	{
		this.friendsBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Friend, false, false);
		this.enemiesBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);
		
		// Win and lose both end in sendEndData; only winStar differs, and the damage sent is the
		// same measure either way.
		this.winStar = this.countWinStar();
		
		this.sendEndData();
	}
	protected override void battleLose()
	{
		this.friendsBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Friend, false, false);
		this.enemiesBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);
		
		this.winStar = 0;
		
		this.sendEndData();
	}
	
	// server
	/// <summary>
	/// 发送开始战斗的数据.
	/// </summary>
	private void sendStartData()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		// Needs no arguments; the BossStart reply starts the battle.
		BossBattleStartData.requestBossBattleStartData();
	}
	/// <summary>
	/// 返回战斗开始数据，设置敌人，初始化.
	/// </summary>
	/// <param name="arg1">Arg1.</param>
	private void startDataBack(params object[] arg1)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		
		// A repeated start reply only closes the wait dialog.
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
		// The boss ID comes from the monster record named by bossMeta, loaded during getReady just
		// above.
		this.enemyIDList.Add(MonsterDataStore.getDataByID(this.bossMeta.defenceBossList).heroID);
		
		// 开战
		this.initBattle();
	}
	
	/// <summary>
	/// 发送战斗结果.
	/// </summary>
	private void sendEndData()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		
		// Attached just before the request and detached by whichever reply arrives, so a retry can
		// attach them again.
		this.AddEventHandler(BattleEvent.BossEnd.ToString(), this.endDataBack);
		this.AddEventHandler(BattleEvent.BossError.ToString(), this.resultDataError);

		// Adds up each friendly hero's totalDamage, truncating each to an int before adding; for
		// example, 1200.7 and 800.2 give 1200 + 800 = 2000.
		int tHp = 0;
		foreach (Hero tHero in Singleton<HeroManager>.Instance.getFriends())
		{
			tHp += (int)(tHero.property.totalDamage);
		}

		// The value sent is capped by theoreticalHarm from the start data; with 2000 dealt and a
		// cap of 1500, 1500 is sent.
		BossBattleEndData.requestBossBattleEndData(Mathf.Min(tHp, BossBattleStartData.getCurrent().theoreticalHarm));
	}
	private void endDataBack(params object[] arg1)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		
		this.RemoveEventHandler(BattleEvent.BossEnd.ToString(), this.endDataBack);
		this.RemoveEventHandler(BattleEvent.BossError.ToString(), this.resultDataError);
		
		this.battleUI.hideBattleAndPause();

		// One reply handler serves both outcomes; isWin chooses the panel, and finalCheck runs
		// only on a win.
		if (this.isWin)
		{
			this.battleUI.showWinPanel(this.winStar, this.friendIDList, Singleton<GameStateManager>.Instance.currentState);
			this.finalCheck();
		}
		else
		{
			this.battleUI.showLosePanel();
		}
	}
	
	private void resultDataError(params object[] arg1)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);

		// Both handlers are detached before the retry dialog, because sendEndData attaches them
		// again.
		this.RemoveEventHandler(BattleEvent.BossEnd.ToString(), this.endDataBack);
		this.RemoveEventHandler(BattleEvent.BossError.ToString(), this.resultDataError);
		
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
		// Result 0 gives up and returns to the world; any other value resends the same damage
		// request.
		if (pResult == 0)
		{
			this.returnToWorld();
		}
		else
		{
			// 重新链接
			this.sendEndData();
		}
	}
}
