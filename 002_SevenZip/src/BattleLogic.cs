/*
 * Drives a multi-round battle: initLogic wires a BattleMap and a BattleUI together, hooks the UI
 * and manager events, and adds a TimerCounter whose ticks feed setTime. Subclasses fill in the
 * virtual hooks (preload, startLogic, initFriends, initEnemies, the resets, roundWin, battleWin,
 * battleLose). This base runs the shared flow: initBattle, then startBattle, then checkStates,
 * then finishRound or finishBattle, then the matching coroutine, then the subclass result hook,
 * with nextRound looping back into startBattle. The status field is the shared gate: once it is
 * RoundFinish or BattleFinish, checkStates, tapRune and both finish methods do nothing until
 * nextRound or startBattle moves it on. Speed, pause and the real-time counter all work through
 * Time.timeScale and Time.realtimeSinceStartup, so the scaled waits in the coroutines stretch or
 * shrink with the chosen speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleLogic : MonoNotifier
{
    /// <summary>
    /// Gate for the round flow: Ready before a round starts, Fighting while it runs, RoundFinish or
    /// BattleFinish once a finish method has run, which blocks further finishing and rune use.
    /// </summary>
    public BattleLogicState status = BattleLogicState.None;
	/// <summary>
	/// When true, toNext moves straight into nextRound instead of showing the next-round button.
	/// </summary>
	public bool isAuto;
    
    protected BattleMap battleMap;
	protected BattleUI battleUI;

	/// <summary>
	/// Created in initBattle by the hero manager; tapRune needs it set before any rune is fired.
	/// </summary>
	protected Hero playerAvatar;
	/// <summary>
	/// Holds at most three rune IDs in slot order, filled by fillRuneIDs; a used slot is
	/// overwritten with -1 rather than removed, so indexes stay aligned with the UI icons.
	/// </summary>
	protected List<int> runeIDs;
	/// <summary>
	/// Created lazily by tapRune, and only emptied, not set back to null, by clearUsedRunes.
	/// </summary>
	protected List<int> usedRuneIndexes;

	protected List<HeroBattlePointData> friendsBPList;
	protected List<HeroBattlePointData> enemiesBPList;

	protected List<Vector3> friendsPos;
	protected List<Vector3> enemiesPos;

	protected BackgroundMusicType normalMusic;
    protected BackgroundMusicType bossMusic;

	protected TimerCounter gameTimer;

	/// <summary>
	/// Time.timeScale for the chosen speed level (1.0, 1.5 or 2.0); pause and finishRound restore
	/// the scale from this value.
	/// </summary>
	protected float gameSpeed;
	/// <summary>
	/// 1-based; set to 1 by initBattle and raised by nextRound, then compared with battleRoundCount
	/// to choose between ending the round and ending the battle.
	/// </summary>
	protected int currentRound;
	protected int battleRoundCount;

	protected bool isInit;
	protected bool isNextShowed;
	/// <summary>
	/// Set by setTime when the countdown reaches zero and cleared by startBattle; it turns a
	/// NoResult into a battle end and makes the finish methods stop every hero, not just friends.
	/// </summary>
	protected bool isTimeUp;
	/// <summary>
	/// Result of the last finish coroutine; the local variable of the same name in
	/// detectFightResult is separate from this field.
	/// </summary>
	protected bool isWin;
    
    /// <summary>
    /// Accumulated real seconds, unaffected by timeScale, summed over each realTimeOn/realTimeOff
    /// pair.
    /// </summary>
    protected double realTimeUsed;
    private double realTimeStartPoint;

	#region - 生命周期 -

	/// <summary>
	/// Handlers added here must match the ones taken off in removeEvents one for one, or a later
	/// battle gets duplicate calls on the UI and manager events. preload runs last, after the
	/// listeners are in place.
	/// </summary>
	protected void addEvents()
	{
		this.battleUI.startEvent += startLogic;
		this.battleUI.switchAutoEvent += setAuto;
		this.battleUI.nextRoundEvent += nextRound;
		this.battleUI.tapHeroEvent += tapHero;
		this.battleUI.tapRuneEvent += tapRune;
		this.battleUI.pauseEvent += pause;
		this.battleUI.changeSpeedEvent += changeSpeed;
		this.battleUI.returnEvent += returnToWorld;
		this.battleUI.nextBattleEvent += nextBattle;
		this.battleUI.againEvent += fightAgain;
		Singleton<HeroManager>.Instance.showTimeStartEvent += focusIn;
		Singleton<HeroManager>.Instance.showTimeFinishEvent += focusOut;
		Singleton<TreasureManager>.Instance.collectCoinEvent += battleUI.addGold;
		Singleton<TreasureManager>.Instance.collectChestEvent += battleUI.addTreasure;

		Input.multiTouchEnabled = true;
		preload();
    }

	/// <summary>
	/// Undoes addEvents, turns multi-touch back off and drops all preloaded resources; it runs when
	/// returning to the world map, or when a level window opened by nextBattle or fightAgain raises
	/// its fightEvent.
	/// </summary>
	protected void removeEvents()
	{
		this.battleUI.startEvent -= startLogic;
		this.battleUI.switchAutoEvent -= setAuto;
		this.battleUI.nextRoundEvent -= nextRound;
		this.battleUI.tapHeroEvent -= tapHero;
		this.battleUI.tapRuneEvent -= tapRune;
		this.battleUI.pauseEvent -= pause;
		this.battleUI.changeSpeedEvent -= changeSpeed;
		this.battleUI.returnEvent -= returnToWorld;
		this.battleUI.nextBattleEvent -= nextBattle;
		this.battleUI.againEvent -= fightAgain;
		Singleton<HeroManager>.Instance.showTimeStartEvent -= focusIn;
		Singleton<HeroManager>.Instance.showTimeFinishEvent -= focusOut;
		Singleton<TreasureManager>.Instance.collectCoinEvent -= battleUI.addGold;
		Singleton<TreasureManager>.Instance.collectChestEvent -= battleUI.addTreasure;
		
		Input.multiTouchEnabled = false;
		Singleton<PreloadManager>.Instance.clearAllPreloads();
    }

    /// <summary>
    /// Map and UI are initialised before addEvents, since the handlers subscribe to events on
    /// battleUI; the timer component is added last, and its ticks drive setTime.
    /// </summary>
    public void initLogic(BattleMap pMap, BattleUI pUI)
    {
        battleMap = pMap;
        battleUI = pUI;
        battleMap.initMap();
        battleUI.initUI();
        addEvents();
        
        this.gameTimer = this.gameObject.AddComponent<TimerCounter>();
        this.gameTimer.countEvent += setTime;
    }

	public virtual void startLogic(List<int> pFormationIDs)
	{
	}

	#endregion

	#region - 各子类重写这俩方法 -

	public virtual void preload()
	{
	}

	/// <summary>
	/// Loads up to four skills of a monster, always from avatar index 0 of its hero data. A slot is
	/// loaded only when its level is above 0 and the hero has a skill ID above 0 there; then the
	/// buffs and summons of that skill at that level are preloaded too. For example, skill2Level 0
	/// skips the second slot even if the hero defines a second skill.
	/// </summary>
	protected void preloadSkillOfMonster(MonsterMetadata pMonsterMeta)
	{
		HeroMetadata heroMeta = HeroDataStore.getDataByHeroID(pMonsterMeta.heroID);
		int modelID = HeroDataStore.getModelIdOfAvatarIndex(heroMeta, 0);

		int skillID = HeroDataStore.getUniqueSkillIdOfAvatarIndex(heroMeta, 0);
		if (pMonsterMeta.skill1Level > 0 && skillID > 0)
		{
			int path = SkillPrototypeDataStore.getDataByID(skillID).skillPathID;
			ResourceLoader.loadSkill(path, modelID, true);
			
			preloadBuffOfSkill(SkillDataStore.getDataByLevelAndPrototypeID(pMonsterMeta.skill1Level, skillID));
		}
		
		skillID = HeroDataStore.getSecondSkillIdOfAvatarIndex(heroMeta, 0);
		if (pMonsterMeta.skill2Level > 0 && skillID > 0)
		{
			int path = SkillPrototypeDataStore.getDataByID(skillID).skillPathID;
			ResourceLoader.loadSkill(path, modelID, true);
			
			preloadBuffOfSkill(SkillDataStore.getDataByLevelAndPrototypeID(pMonsterMeta.skill2Level, skillID));
		}
		
		skillID = HeroDataStore.getThirdSkillIdOfAvatarIndex(heroMeta, 0);
		if (pMonsterMeta.skill3Level > 0 && skillID > 0)
		{
			int path = SkillPrototypeDataStore.getDataByID(skillID).skillPathID;
			ResourceLoader.loadSkill(path, modelID, true);
			
			preloadBuffOfSkill(SkillDataStore.getDataByLevelAndPrototypeID(pMonsterMeta.skill3Level, skillID));
		}
		
		skillID = HeroDataStore.getForthSkillIdOfAvatarIndex(heroMeta, 0);
		if (pMonsterMeta.skill4Level > 0 && skillID > 0)
		{
			int path = SkillPrototypeDataStore.getDataByID(skillID).skillPathID;
			ResourceLoader.loadSkill(path, modelID, true);
			
			preloadBuffOfSkill(SkillDataStore.getDataByLevelAndPrototypeID(pMonsterMeta.skill4Level, skillID));
		}
	}
	
	/// <summary>
	/// Same four-slot pass as preloadSkillOfMonster, but the model and skill IDs come from the
	/// card's own avatar index and the levels come from its skillLevelData.
	/// </summary>
	protected void preloadSkillOfHero(HeroCardUnitData pHeroCard)
	{
		HeroMetadata heroMeta = HeroDataStore.getDataByHeroID(pHeroCard.heroBaseData.heroId);
		int avatarIndex = pHeroCard.heroBaseData.avatarIndex;
		int modelID = HeroDataStore.getModelIdOfAvatarIndex(heroMeta, avatarIndex);
		
		int skillID = HeroDataStore.getUniqueSkillIdOfAvatarIndex(heroMeta, avatarIndex);
		if (pHeroCard.skillLevelData.skill1Level > 0 && skillID > 0)
		{
			int path = SkillPrototypeDataStore.getDataByID(skillID).skillPathID;
			ResourceLoader.loadSkill(path, modelID, true);
			
			preloadBuffOfSkill(SkillDataStore.getDataByLevelAndPrototypeID(pHeroCard.skillLevelData.skill1Level, skillID));
		}
		
		skillID = HeroDataStore.getSecondSkillIdOfAvatarIndex(heroMeta, avatarIndex);
		if (pHeroCard.skillLevelData.skill2Level > 0 && skillID > 0)
		{
			int path = SkillPrototypeDataStore.getDataByID(skillID).skillPathID;
			ResourceLoader.loadSkill(path, modelID, true);
			
			preloadBuffOfSkill(SkillDataStore.getDataByLevelAndPrototypeID(pHeroCard.skillLevelData.skill2Level, skillID));
		}
		
		skillID = HeroDataStore.getThirdSkillIdOfAvatarIndex(heroMeta, avatarIndex);
		if (pHeroCard.skillLevelData.skill3Level > 0 && skillID > 0)
		{
			int path = SkillPrototypeDataStore.getDataByID(skillID).skillPathID;
			ResourceLoader.loadSkill(path, modelID, true);
			
			preloadBuffOfSkill(SkillDataStore.getDataByLevelAndPrototypeID(pHeroCard.skillLevelData.skill3Level, skillID));
		}
		
		skillID = HeroDataStore.getForthSkillIdOfAvatarIndex(heroMeta, avatarIndex);
		if (pHeroCard.skillLevelData.skill4Level > 0 && skillID > 0)
		{
			int path = SkillPrototypeDataStore.getDataByID(skillID).skillPathID;
			ResourceLoader.loadSkill(path, modelID, true);
			
			preloadBuffOfSkill(SkillDataStore.getDataByLevelAndPrototypeID(pHeroCard.skillLevelData.skill4Level, skillID));
		}
	}

	/// <summary>
	/// Walks the skill's effect IDs and preloads what each effect will need: the buff prefab for
	/// AddBuff, where effectValue is read as a buff ID, and the battle model of avatar 0 for
	/// Summon, where effectValue is read as a monster ID.
	/// </summary>
	protected void preloadBuffOfSkill(SkillMetadata pSkillMeta)
	{
		for (int idIndex = 0; idIndex < pSkillMeta.skillEffectIDs.Length; ++idIndex)
		{
			SkillEffect effect = new SkillEffect();
			SkillEffectMetadata data = SkillEffectDataStore.getDataBySkillEffectID(pSkillMeta.skillEffectIDs[idIndex]);
			// When no metadata is found, the effect keeps the state a new SkillEffect starts with,
			// and the type checks below decide whether anything is loaded.
			if (data != null)
			{
				effect.loadFromSkillEffectMetadata(data);
			}
			
			// 加载buff特效
			if (effect.type == SkillEffectType.AddBuff)
			{
				BuffMetadata buffMeta = BuffDataStore.getDataByBuffID(effect.effectValue);
				ResourceLoader.loadBuff(buffMeta.buffPrefab, true);
			}
			else if (effect.type == SkillEffectType.Summon)
			{
				// 加载召唤渲染
				MonsterMetadata monsterMeta = MonsterDataStore.getDataByID(effect.effectValue);
				HeroMetadata heroMeta = HeroDataStore.getDataByHeroID(monsterMeta.heroID);
				int modelId = HeroDataStore.getModelIdOfAvatarIndex(heroMeta, 0);
				ResourceLoader.loadHeroModelForBattle(modelId, true);
			}
		}
	}

	#endregion

	#region - 战局逻辑 -

	public virtual void setAuto()
    {
    }

	protected virtual void initFriends()
	{
	}

	protected virtual void initEnemies()
	{
	}
	
	protected virtual void resetFriends()
	{
	}
	
	protected virtual void resetEnemies()
	{
	}

    /// <summary>
    /// Picks spawn positions for one side. Heroes with attackDistanceType 0 count as close range
    /// and all others as long range; an even close-range count (including 0) selects the Double
    /// anchor list, an odd count the Single list. One position is returned per anchor. If the
    /// long-range count is odd, the entry at index pHeroIDs.Count - 1 is changed: it goes through
    /// GameStateManager.getPositionOnWorld, or, with pChangeAxis, it is projected from pStart along
    /// pAxis. Example: two close-range heroes and one long-range hero give the Double list and
    /// change the entry at index 2.
    /// </summary>
    protected List<Vector3> chooseForHero(List<int> pHeroIDs, bool pIsFriend, 
		bool pChangeAxis = false, Vector3 pStart = new Vector3(), Vector3 pAxis = new Vector3())
	{
		int closeRangeCount = 0;
		int longRangeCount = 0;
		HeroMetadata heroMeta = null;
		foreach (int heroID in pHeroIDs)
		{
			heroMeta = HeroDataStore.getDataByHeroID(heroID);
			if (heroMeta.attackDistanceType == 0)
			{
				closeRangeCount++;
			}
			else
			{
				longRangeCount++;
			}
		}
		
		List<Transform> anchors = null;
		if (pIsFriend)
		{
			anchors = ((closeRangeCount % 2) == 0) ? battleMap.friendsDouble : battleMap.friendsSingle;
		}
		else
		{
			anchors = ((closeRangeCount % 2) == 0) ? battleMap.enemiesDouble : battleMap.enemiesSingle;
		}
		
		List<Vector3> results = new List<Vector3>();
		Vector3 pos;
		for (int i = 0; i < anchors.Count; ++i)
		{
			pos = anchors[i].position;
			if (i == pHeroIDs.Count - 1 && longRangeCount > 0 && (longRangeCount % 2) == 1)
			{
				if (!pChangeAxis)
				{
					pos = Singleton<GameStateManager>.Instance.getPositionOnWorld(pos);
				}
				else
				{
					// Keeps only the part of the offset along pAxis and zeroes its y, so the point
					// sits at pStart's height, shifted horizontally along that projection.
					Vector3 diff = Vector3.Project(pos - pStart, pAxis);
					diff.y = 0;
					pos = pStart + diff;
				}
			}
			results.Add(pos);
		}

		return results;
	}
	
	/// <summary>
	/// Same placement rule as chooseForHero, but each monster's range type is read through its
	/// monster metadata's hero ID, and pIsFriend defaults to the enemy anchors.
	/// </summary>
	protected List<Vector3> chooseForMonster(List<BattleMonster> pMonsters, 
		bool pIsFriend = false , bool pChangeAxis = false, Vector3 pStart = new Vector3(), Vector3 pAxis = new Vector3())
	{
		int closeRangeCount = 0;
		int longRangeCount = 0;
		MonsterMetadata monsterMeta = null;
		HeroMetadata heroMeta = null;
		foreach (BattleMonster monster in pMonsters)
		{
			monsterMeta = MonsterDataStore.getDataByID(monster.monsterID);
			heroMeta = HeroDataStore.getDataByHeroID(monsterMeta.heroID);
			if (heroMeta.attackDistanceType == 0)
			{
				closeRangeCount++;
			}
			else
			{
				longRangeCount++;
			}
		}
		
		List<Transform> anchors = null;
		if (pIsFriend)
		{
			anchors = ((closeRangeCount % 2) == 0) ? battleMap.friendsDouble : battleMap.friendsSingle;
		}
		else
		{
			anchors = ((closeRangeCount % 2) == 0) ? battleMap.enemiesDouble : battleMap.enemiesSingle;
		}
		
		List<Vector3> results = new List<Vector3>();
		Vector3 pos;
		for (int i = 0; i < anchors.Count; ++i)
		{
			pos = anchors[i].position;
			if (i == pMonsters.Count - 1 && longRangeCount > 0 && (longRangeCount % 2) == 1)
			{
				if (!pChangeAxis)
				{
					pos = Singleton<GameStateManager>.Instance.getPositionOnWorld(pos);
				}
				else
				{
					Vector3 diff = Vector3.Project(pos - pStart, pAxis);
					diff.y = 0;
					pos = pStart + diff;
				}
			}
			results.Add(pos);
		}
		
		return results;
	}

	protected virtual void roundWin()
    {
    }

	protected virtual void battleWin()
	{
	}

    protected virtual void battleLose()
    {
    }

	#endregion

	#region - timer class -

	/// <summary>
	/// Called by the timer with the remaining milliseconds; reaching zero only raises isTimeUp, and
	/// the battle ends the next time checkStates sees a NoResult.
	/// </summary>
	protected virtual void setTime(long pMS)
	{
		battleUI.setTime(UsefulMath.getMinuteTime(pMS));
		if (pMS <= 0)
		{
			isTimeUp = true;
		}
	}

	/// <summary>
	/// Maps a level to a timeScale: 1 or lower gives 1.0, 2 gives 1.5, 3 or higher gives 2.0. The
	/// sign shows the raw level, so level 2 shows X2.
	/// </summary>
	protected virtual void setSpeed(int pLevel)
	{
		if (pLevel <= 1)
		{
			gameSpeed = 1.0f;
		}
		else if (pLevel == 2)
		{
			gameSpeed = 1.5f;
		}
		else if (pLevel >= 3)
		{
			gameSpeed = 2.0f;
		}
		
		Time.timeScale = gameSpeed;
		battleUI.setSpeedSign("X" + pLevel);
	}

	/// <summary>
	/// Show-time handlers: the countdown is frozen while a hero's show time plays and resumes when
	/// it finishes.
	/// </summary>
	protected void focusIn(Vector3 pDrawPos)
	{
		gameTimer.stopCounting();
		battleMap.focusIn(pDrawPos);
	}

	protected void focusOut()
	{
		gameTimer.continueCounting();
		battleMap.focusOut();
	}

	/// <summary>
	/// Pause and resume counterparts: the timer, heroes and skills are stopped or restarted
	/// together, and Time.timeScale is left untouched.
	/// </summary>
	public void resumeAll()
	{
		gameTimer.continueCounting();
        Singleton<HeroManager>.Instance.resumeAllHero(null, null);
		Singleton<SkillManager>.Instance.resumeAllSkill();
    }

	public void pauseAll()
	{
		gameTimer.stopCounting();
		Singleton<HeroManager>.Instance.pauseAllHero(null, null);
		Singleton<SkillManager>.Instance.pauseAllSkill();
    }

	#endregion

	#region - 帮助类方法 -

	/// <summary>
	/// Returns NoResult while any non-summoned, non-shaped hero is still in LastWords, so no
	/// verdict is given in the middle of a death. Otherwise it returns Lose when no such friend is
	/// alive; this is checked first, so a wiped-out friend side loses even if every enemy is dead
	/// too. An enemy in isRebirthing also holds off the Lose. Win is the mirror case, with a
	/// rebirthing friend holding it off. Summoned and shaped heroes are left out of the LastWords
	/// and alive checks.
	/// </summary>
	protected BattleResult detectFightResult()
	{
		// 如果有战斗者正在最后遗言中
		foreach (Hero hero in Singleton<HeroManager>.Instance.getAllHeroes())
		{
			// 这几种召唤物去除
			if (hero != null && hero.stateManager.curStateType == HeroStateType.LastWords
				&& !hero.isSummoned && !hero.isShaped)
			{
				return BattleResult.NoResult;
			}
		}

		bool isLose = true;
		foreach (Hero hero in Singleton<HeroManager>.Instance.getFriends())
		{
			if (hero != null && hero.stateManager.curStateType != HeroStateType.Dead
				&& !hero.isSummoned && !hero.isShaped)
			{
				isLose = false;
				break;
			}
		}

		foreach (Hero hero in Singleton<HeroManager>.Instance.getEnemies())
		{
			if (hero.isRebirthing)
			{
				isLose = false;
				break;
			}
		}

		if (isLose)
		{
			return BattleResult.Lose;
		}

		bool isWin = true;
		foreach (Hero hero in Singleton<HeroManager>.Instance.getEnemies())
		{
			if (hero != null && hero.stateManager.curStateType != HeroStateType.Dead
				&& !hero.isSummoned && !hero.isShaped)
			{
				isWin = false;
				break;
			}
		}
		
		foreach (Hero hero in Singleton<HeroManager>.Instance.getFriends())
		{
			if (hero.isRebirthing)
			{
				isWin = false;
				break;
			}
		}

		if (isWin)
		{
			return BattleResult.Win;
		}

		return BattleResult.NoResult;
	}
	
	/// <summary>
	/// Turns a result into the right finish call. A Win ends the battle only on the last round
	/// (currentRound &gt;= battleRoundCount) and otherwise ends just the round. A Lose always ends
	/// the battle. With no result, the battle ends only once the timer has run out. Example: a Win
	/// in round 2 of 3 calls finishRound.
	/// </summary>
	protected void checkStates()
	{
		if (status == BattleLogicState.RoundFinish 
		    || status == BattleLogicState.BattleFinish)
		{
			return;
		}
		
		BattleResult result = detectFightResult();
		switch (result)
		{
		case BattleResult.Win:
			if (currentRound >= battleRoundCount)
			{
				finishBattle();
			}
			else
			{
				finishRound();
			}
			break;
			
		case BattleResult.Lose:
			finishBattle();
			break;
			
		case BattleResult.NoResult:
			if (isTimeUp)
			{
				finishBattle();
			}
			break;
		}
	}
	
	/// <summary>
	/// Stars come from the count of dead friends, leaving out summoned and shaped ones: 0 dead
	/// gives 3, 1 gives 2, and 2 or more gives 1.
	/// </summary>
	protected int countWinStar()
	{
		int deadCount = 0;
		foreach (Hero hero in Singleton<HeroManager>.Instance.getFriends())
		{
			if (hero.isSummoned || hero.isShaped)
			{
				// 召唤物和变形者排除在外
				continue;
			}
			else if (hero.stateManager.curStateType == HeroStateType.Dead)
			{
				deadCount++;
			}
		}

		if (deadCount == 0)
		{
			return 3;
		}
		else if (deadCount == 1)
		{
			return 2;
		}
		return 1;
	}
	
	/// <summary>
	/// pNumber is a position ID, which the hero manager resolves to a hero.
	/// </summary>
	protected virtual void tapHero(int pNumber)
	{
		Hero hero = Singleton<HeroManager>.Instance.getHeroByPositionID(pNumber);
		hero.showTime();
	}
	
	protected virtual void tapRune(int pIndex)
	{
		if (status == BattleLogicState.RoundFinish 
		    || status == BattleLogicState.BattleFinish)
		{
			return;
		}
		// -1 marks a slot that is empty or already used, so each rune fires once. An index past
		// the end of runeIDs is also an empty slot, as it holds only as many IDs as fillRuneIDs was given.
		if (pIndex >= runeIDs.Count || runeIDs[pIndex] == -1)
		{
			return;
		}
		
		playerAvatar.liberateRune(runeIDs[pIndex]);
		battleUI.setRuneIcon(pIndex, -1);
		runeIDs[pIndex] = -1;
		
		if (usedRuneIndexes == null)
		{
			usedRuneIndexes = new List<int>();
		}
		usedRuneIndexes.Add(pIndex);
	}
	
	/// <summary>
	/// Toggles between a timeScale of 0 and gameSpeed, so resuming keeps the chosen speed. The
	/// real-time counter is closed on pause and reopened on resume, leaving paused time out of
	/// realTimeUsed.
	/// </summary>
	protected virtual void pause()
	{
		bool tCurIsPaused = Time.timeScale == 0.0f;
		Time.timeScale = tCurIsPaused ? gameSpeed : 0.0f;
		battleUI.showPausePart(!tCurIsPaused);
        if (tCurIsPaused)
        {
            this.realTimeOn();
        }
        else
        {
            this.realTimeOff();
        }
	}
	
	/// <summary>
	/// Advances the stored speed level by one, wrapping back to 1. Level 2 needs the VIP threshold
	/// for x2 or player level 15; level 3 needs the VIP threshold for x3. A locked step resets the
	/// level to 1 and opens a tip instead. Example: stored 2 with x3 locked becomes 3, fails the
	/// second check, saves 1 and shows a tip. With both speeds unlocked, stored 3 becomes 4 and
	/// wraps to 1 with no tip.
	/// </summary>
	protected virtual void changeSpeed()
	{
		// The key is prefixed with the player's identity key, so each account keeps its own speed
		// level; 1 is the default when nothing is stored.
		int lGameSpeed = PlayerPrefs.GetInt(Singleton<DataManager>.Instance.getIdentityKey() + PlayerPrefType.GameSpeedLevel.ToString(), 1);
		lGameSpeed++;

		PlayerDetailData lPlayerDetail = PlayerDetailData.getCurrent();
		bool speedupWith2IsOpen = (lPlayerDetail.vipLevel >= ConstDataStore.getDefault().vipLevelTwoQuick) || lPlayerDetail.level >= 15;
        bool speedupWith3IsOpen = (lPlayerDetail.vipLevel >= ConstDataStore.getDefault().vipLevelThreeQuick);

		if (!speedupWith2IsOpen && lGameSpeed >= 2)
		{
			lGameSpeed = 1;
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, string.Format(Localization.Get("Stage_X2_OpenTips"), ConstDataStore.getDefault().vipLevelTwoQuick, 15));
		}
        else if (!speedupWith3IsOpen && lGameSpeed >= 3)
        {
            lGameSpeed = 1;
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, string.Format(Localization.Get("Stage_X3_OpenTips"), ConstDataStore.getDefault().vipLevelThreeQuick));
        }
		else if (lGameSpeed >= 4)
		{
			lGameSpeed = 1;
		}
		
		PlayerPrefs.SetInt(Singleton<DataManager>.Instance.getIdentityKey() + PlayerPrefType.GameSpeedLevel.ToString(), lGameSpeed);
		setSpeed(lGameSpeed);
	}
	
	protected virtual void returnToWorld()
	{
        battleMap.cameraCtrl.enableFollow(false);
        
		removeEvents();
		
		Singleton<GameStateManager>.Instance.changeState(GameStateType.WorldMapState);
	}
	
	/// <summary>
	/// Works only in the main-line battle state and with enough energy for the fight's
	/// passEnergyCost; otherwise it opens BuyEnergyPanel. A boss fight reopens its own level's
	/// panel, chosen by setMap: below 33 the stage panel, otherwise the instance panel. A normal
	/// fight first advances fightMetadata through StageData.GetCurrentFight and then opens the
	/// stage panel for that level. In each case removeEvents is hooked to the panel's fightEvent.
	/// </summary>
	protected virtual void nextBattle()
	{
		if (Singleton<GameStateManager>.Instance.currentState !=	GameStateType.MainLineBattleMapState)
		{
			return ; //变成不再第一章了，不允许在“第一章”打了。
		}
		
		if(!PlayerDetailData.hasEnoughEnergy(GameCore.singleTon().fightMetadata.passEnergyCost))
		{
		
			Singleton<UIWindowManager>.Instance.OpenWindow (WindowID.BuyEnergyPanel);
			return ;
		}

		UIWindow tWindow = null;
		if (GameCore.singleTon().fightMetadata.ifBoss == 1)
		{
			// unit5-boss关：
			BattleLevelMetadata battleLevelMeta = BattleLevelDataStore.getLevelMetadataWithId(GameCore.singleTon().fightMetadata.belongLevel);
			if (battleLevelMeta.setMap < 33)
			{
				tWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.StageLevelPanel, battleLevelMeta);
				((UIStageLevel)tWindow).fightEvent += removeEvents;
			}
			else
			{
                tWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.InstanceLevelPanel, battleLevelMeta);
				((UIInstanceLevel)tWindow).fightEvent += removeEvents;
			}
		}
		else
		{
			// unit5-非boss关：
			StageData stageData = Singleton<DataManager>.Instance.getData<StageData>();
			StageLevelData stageLvData = stageData.getLevelDataWithSplit(GameCore.singleTon().fightMetadata.belongLevel);
			// With no level data for the fight's level, nothing opens and fightMetadata is left as
			// it was.
			if (stageLvData == null)
			{
				return;
			}
			
			GameCore.singleTon().fightMetadata = stageData.GetCurrentFight(GameCore.singleTon().fightMetadata);
			BattleLevelMetadata battleLevelMeta = BattleLevelDataStore.getLevelMetadataWithId(GameCore.singleTon().fightMetadata.belongLevel);
			tWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.StageLevelPanel, battleLevelMeta);
			((UIStageLevel)tWindow).fightEvent += removeEvents;
		}
	}

    /// <summary>
    /// Like the boss branch of nextBattle, but for any fight: it reopens the panel of the current
    /// fight's level without advancing fightMetadata.
    /// </summary>
    protected virtual void fightAgain()
    {
        if (Singleton<GameStateManager>.Instance.currentState != GameStateType.MainLineBattleMapState)
        {
            return; //变成不再第一章了，不允许在“第一章”打了。
        }

        if (!PlayerDetailData.hasEnoughEnergy(GameCore.singleTon().fightMetadata.passEnergyCost))
        {

            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyEnergyPanel);
            return;
        }

        UIWindow tWindow = null;
        BattleLevelMetadata battleLevelMeta = BattleLevelDataStore.getLevelMetadataWithId(GameCore.singleTon().fightMetadata.belongLevel);
        if (battleLevelMeta.setMap < 33)
        {
            tWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.StageLevelPanel, battleLevelMeta);
            ((UIStageLevel)tWindow).fightEvent += removeEvents;
        }
        else
        {
            tWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.InstanceLevelPanel, battleLevelMeta);
            ((UIInstanceLevel)tWindow).fightEvent += removeEvents;
        }
    }

	#endregion

	#region - 状态改变 -
	
	/// <summary>
	/// Shows three rune slots. IDs past the third are ignored, and missing slots get the -1 icon
	/// but no entry in runeIDs. Example: two IDs fill slots 0 and 1, leave slot 2 blank, and give
	/// runeIDs.Count 2.
	/// </summary>
	protected void fillRuneIDs(List<int> pRuneIds)
	{
		runeIDs = new List<int>();
		for (int i = 0; i < 3; ++i)
		{
			if (i < pRuneIds.Count)
			{
				battleUI.setRuneIcon(i, pRuneIds[i]);
				runeIDs.Add(pRuneIds[i]);
			}
			else
			{
				battleUI.setRuneIcon(i, -1);
			}
		}
	}
	
	protected void clearUsedRunes()
	{
		if (usedRuneIndexes != null)
		{
			usedRuneIndexes.Clear();
		}
	}
	
	/// <summary>
	/// Dead heroes are skipped and keep the Dead state.
	/// </summary>
	protected void changeAllHeroState(HeroStateType pStateType)
	{
		foreach (Hero hero in Singleton<HeroManager>.Instance.getAllHeroes())
		{
			if (hero.stateManager.curStateType == HeroStateType.Dead)
			{
				continue;
			}
			
			hero.stateManager.changeState(pStateType);
		}
	}
	
	protected void changeAllFriendsState(HeroStateType pStateType)
	{
		foreach (Hero hero in Singleton<HeroManager>.Instance.getFriends())
		{
			if (hero.stateManager.curStateType == HeroStateType.Dead)
			{
				continue;
			}
			
			hero.stateManager.changeState(pStateType);
		}
	}
	
	/// <summary>
	/// Runs once per BattleLogic: the isInit flag makes later calls return at once, so music,
	/// camera, player avatar and friends are set up only before the first round, which then starts
	/// at round 1.
	/// </summary>
	protected virtual void initBattle()
	{
		// 避免在复活中重复初始化
		if (isInit)
		{
			return;
		}
		isInit = true;
		
		// 1. 播放背景音乐
		Singleton<SoundManager>.Instance.playBackgroundMusic(normalMusic);

		// 2. 开启相机
		this.battleMap.cameraCtrl.enabled = true;
		this.battleMap.cameraCtrl.enableFollow(true);
		
		// 3. 初始化雇佣兵
		playerAvatar = Singleton<HeroManager>.Instance.createPlayerAvatar();
		initFriends();
		
		// 4. 从第一回合开始
		status = BattleLogicState.Ready;
		currentRound = 1;
		startBattle();
	}

	/// <summary>
	/// Starts the current round. Round 1 applies the saved speed level and creates the enemies;
	/// later rounds reset both sides instead. The timer counts down battleTotalSeconds in 1000 ms
	/// ticks, isTimeUp is cleared after the timer restarts, and one checkStates runs two scaled
	/// seconds later.
	/// </summary>
	protected virtual void startBattle()
	{
		status = BattleLogicState.Fighting;
		realTimeOn();
		battleUI.setRound(currentRound, battleRoundCount);
		
		battleMap.resetEnemySpawnPosition();

		if (currentRound == 1)
		{
			setSpeed(PlayerPrefs.GetInt(Singleton<DataManager>.Instance.getIdentityKey() + PlayerPrefType.GameSpeedLevel.ToString(), 1));
			initEnemies();
		}
		else
		{
			resetFriends();
			resetEnemies();
		}

		resumeAll();
		
		gameTimer.startCountSeconds(battleMap.battleTotalSeconds * 1000, 1000, true);
		changeAllHeroState(HeroStateType.Born);
		isTimeUp = false;
		
		// Coroutines here are started by method name as a string, so renaming delayCheckStates or
		// any other coroutine method breaks its start call with no compile error.
		StartCoroutine("delayCheckStates");
	}
	
	protected IEnumerator delayCheckStates()
	{
		yield return new WaitForSeconds(2f);
		
		checkStates();
	}

	/// <summary>
	/// Ends a round only once: status changes to RoundFinish, real time stops counting, and
	/// timeScale returns to gameSpeed even if the game was paused. Heroes and skills are resumed so
	/// the state changes can apply. On a timeout every living hero waits; otherwise only friends
	/// do. roundOverCheck then settles the outcome.
	/// </summary>
	protected void finishRound()
	{
		if (status == BattleLogicState.RoundFinish 
		    || status == BattleLogicState.BattleFinish)
		{
			return;
		}
		
		status = BattleLogicState.RoundFinish;
		realTimeOff();
        Time.timeScale = gameSpeed;
		
		gameTimer.stopCounting();
		battleMap.clearField();
		// unit5-将回合结束时再恢复的放到这里面来
		Singleton<HeroManager>.Instance.resumeAllHero(null, null);
		Singleton<SkillManager>.Instance.resumeAllSkill();
		
		if (isTimeUp)
		{
			changeAllHeroState(HeroStateType.Wait);
		}
		else
		{
			changeAllFriendsState(HeroStateType.Wait);
		}
		
		StartCoroutine("roundOverCheck");
	}
	
	/// <summary>
	/// After 0.8 scaled seconds and the removal of skills, the result is detected again. On a Win,
	/// the enemy's living summons go to LastWords, friends wait, and roundWin runs after another
	/// 0.5 s. Any other result counts as a loss: the friends' living summons go to LastWords, the
	/// music stops after 1.5 s, and battleLose is called.
	/// </summary>
	protected IEnumerator roundOverCheck()
	{
		yield return new WaitForSeconds(0.5f);
		Singleton<SkillManager>.Instance.removeSkills();
		
		yield return new WaitForSeconds(0.3f);
		BattleResult result = detectFightResult();
		if (result == BattleResult.Win)
		{
			foreach (Hero hero in Singleton<HeroManager>.Instance.getEnemies())
			{
				if (hero.isSummoned && hero.stateManager.curStateType != HeroStateType.Dead)
				{
					hero.stateManager.changeState(HeroStateType.LastWords);
				}
			}
			isWin = true;
			changeAllFriendsState(HeroStateType.Wait);
			// unit5-加更长的延迟时间，避免显示UIBattleRoundProcess时的那个大特效还没结束就被停止了
			yield return new WaitForSeconds(0.5f);
            roundWin();
		}
		else
		{
			foreach (Hero hero in Singleton<HeroManager>.Instance.getFriends())
			{
				if (hero.isSummoned && hero.stateManager.curStateType != HeroStateType.Dead)
				{
					hero.stateManager.changeState(HeroStateType.LastWords);
				}
			}
			isWin = false;
			yield return new WaitForSeconds(1.5f);
			Singleton<SoundManager>.Instance.stopBackgroundMusic();
			battleLose();
		}
	}

	/// <summary>
	/// Same shape as finishRound, but it sets BattleFinish, resets timeScale to 1 rather than
	/// gameSpeed, and hands over to battleOverCheck.
	/// </summary>
	protected void finishBattle()
	{
		if (status == BattleLogicState.RoundFinish 
		    || status == BattleLogicState.BattleFinish)
		{
			return;
		}

		status = BattleLogicState.BattleFinish;
		realTimeOff();
        Time.timeScale = 1.0f;

		gameTimer.stopCounting();
		battleMap.clearField();
		// unit5-将回合结束时再恢复的放到这里面来
		Singleton<HeroManager>.Instance.resumeAllHero(null, null);
		Singleton<SkillManager>.Instance.resumeAllSkill();
		
		if (isTimeUp)
		{
			changeAllHeroState(HeroStateType.Wait);
		}
		else
		{
			changeAllFriendsState(HeroStateType.Wait);
		}
		
		StartCoroutine("battleOverCheck");
	}
	
	/// <summary>
	/// Like roundOverCheck, but a Win puts friends into the Win state and stops the music. When the
	/// game state asks for final recovery, it also heals each living friend by the finish-battle HP
	/// and MP formulas before battleWin.
	/// </summary>
	protected IEnumerator battleOverCheck()
	{
		yield return new WaitForSeconds(0.5f);
		Singleton<SkillManager>.Instance.removeSkills();
		
		yield return new WaitForSeconds(0.3f);
		BattleResult result = detectFightResult();
		if (result == BattleResult.Win)
		{
			foreach (Hero hero in Singleton<HeroManager>.Instance.getEnemies())
			{
				if (hero.isSummoned && hero.stateManager.curStateType != HeroStateType.Dead)
				{
					hero.stateManager.changeState(HeroStateType.LastWords);
				}
			}
			isWin = true;
			changeAllFriendsState(HeroStateType.Win);
			yield return new WaitForSeconds(1.5f);
			Singleton<SoundManager>.Instance.stopBackgroundMusic();
            
            if (Singleton<GameStateManager>.Instance.needFinalRecovery())
            {
    			// 军团恢复每局结束候的每个雇佣军指定比例的生命值和魔法值
    			foreach (Hero hero in Singleton<HeroManager>.Instance.getFriends())
    			{
    				if (hero != null && hero.stateManager.curStateType != HeroStateType.Dead)
    				{
    					hero.changeHP(Formulas.calculateFinishBattleRecoverHp(hero.property.getProperty(HeroAttributeType.RecoverHp)), true);
    					hero.changeMP(Formulas.calculateFinishBattleRecoverMp(hero.property.getProperty(HeroAttributeType.RecoverMp)), true);
    				}
    			}    
    			yield return new WaitForSeconds(0.5f);
    		}

			battleWin();
		}
		else
		{
			foreach (Hero hero in Singleton<HeroManager>.Instance.getFriends())
			{
				if (hero.isSummoned && hero.stateManager.curStateType != HeroStateType.Dead)
				{
					hero.stateManager.changeState(HeroStateType.LastWords);
				}
			}
			isWin = false;
			yield return new WaitForSeconds(1.5f);
			Singleton<SoundManager>.Instance.stopBackgroundMusic();
			battleLose();
		}
	}

	/// <summary>
	/// Starts the fight-result guide check 2.5 scaled seconds after the call.
	/// </summary>
	protected void finalCheck()
	{
		StartCoroutine("resultGuide");
	}
	
	protected IEnumerator resultGuide()
	{
		yield return new WaitForSeconds(2.5f);
		Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.FightResult, true, GuideTirggerType.None);
	}

	/// <summary>
	/// Called between rounds: in auto mode the next round starts at once; otherwise the next button
	/// is shown and nextRound waits for the UI event.
	/// </summary>
	protected void toNext()
	{
		if (isAuto)
		{
			nextRound();
		}
		else
		{
			isNextShowed = true;
			battleUI.showNext(true);
		}
	}
	
	/// <summary>
	/// Hides the next button, collects all remaining treasure, and heals living friends by the same
	/// formulas as the battle end, then moves to the next round. When that round is the last one,
	/// the music changes: a boss fight with setMap below 33 plays the bossComing sequence, and
	/// anything else switches to boss music. Example: with three rounds, leaving round 2 sets
	/// currentRound to 3 and triggers the change.
	/// </summary>
	public void nextRound()
	{
		isNextShowed = false;
		battleUI.showNext(false);

		Singleton<TreasureManager>.Instance.collectAll();
		
		// 军团恢复每个回合的每个雇佣军指定比例的生命值和魔法值
		foreach (Hero hero in Singleton<HeroManager>.Instance.getFriends())
		{
			if (hero != null && hero.stateManager.curStateType != HeroStateType.Dead)
			{
				hero.changeHP(Formulas.calculateFinishBattleRecoverHp(hero.property.getProperty(HeroAttributeType.RecoverHp)), true);
				hero.changeMP(Formulas.calculateFinishBattleRecoverMp(hero.property.getProperty(HeroAttributeType.RecoverMp)), true);
			}
		}
		
		status = BattleLogicState.Ready;
		++currentRound;
        
        if (currentRound == battleRoundCount)
        {
            if (GameCore.singleTon().fightMetadata.ifBoss == 1)
            {
                BattleLevelMetadata battleLevelMeta = BattleLevelDataStore.getLevelMetadataWithId(GameCore.singleTon().fightMetadata.belongLevel);
        		if (battleLevelMeta.setMap < 33)
        		{
                    StartCoroutine("bossComing");
                }
                else
                {
                    Singleton<SoundManager>.Instance.playBackgroundMusic(bossMusic);
                }
            }
            else
            {
                Singleton<SoundManager>.Instance.playBackgroundMusic(bossMusic);
            }
        }
        
		startBattle();
	}
	
	/// <summary>
	/// Waits 1.2 scaled seconds after stopping the music before the alert sound and the boss
	/// display.
	/// </summary>
	protected IEnumerator bossComing()
    {
        Singleton<SoundManager>.Instance.stopBackgroundMusic();
		yield return new WaitForSeconds(1.2f);
		Singleton<SoundManager>.Instance.playerUISound(UISoundType.Alert);
		battleUI.showBoss();
	}
    
    // 要计算一下战局等待正常返回的时间
    protected void realTimeOn()
    {
        // Marks the start of a real-time span; each realTimeOff adds the time since the last mark,
        // so the two calls must alternate.
        realTimeStartPoint = Time.realtimeSinceStartup;
    }
    
    protected void realTimeOff()
    {
        double tSpan = Time.realtimeSinceStartup - realTimeStartPoint;
        realTimeUsed += tSpan;
    }
	#endregion
}
