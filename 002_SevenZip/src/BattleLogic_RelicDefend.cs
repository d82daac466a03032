/*
 * Runs a relic defence battle. startLogic reads the shared relic data to pick the attack record
 * that drives the fight: monster point, Roushan point, or tower as the fallback. It then prepares
 * runes, UI and the friend and enemy ID lists, and calls initBattle; the initFriends and
 * initEnemies overrides spawn units from those lists. Friends start at saved HP and MP ratios, and
 * enemies are either saved heroes (Mode 1) or a randomly rolled monster group. At the end,
 * battleWin or battleLose sends a result request for the attack point and registers a matching
 * response handler plus an error handler. A response opens an account panel, and an error removes
 * both handlers and offers a retry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗逻辑(遗迹守卫战)
/// </summary>
public class BattleLogic_RelicDefend : BattleLogic
{
    //进入战斗前的参数
    private List<int> friendIDList;
    /// <summary>
    /// Hero IDs of the enemy team, filled only when the attack data is in Mode 1; in monster
    /// battles it stays unset and enemyMonstIDList is used instead.
    /// </summary>
    private List<int> enemyIDList;

    /// <summary>
    /// Monsters rolled by GenerateEmeryData for battles not in Mode 1, sorted with
    /// MonsterDataStore.compareMonster before positions are chosen.
    /// </summary>
    private List<BattleMonster> enemyMonstIDList; 

    /// <summary>
    /// Star count sent with the result request: countWinStar on a win, 0 on a loss.
    /// </summary>
    private int winStar;
    /// <summary>
    /// Attack record chosen in startLogic by the current AttackPoint. Every later step reads its
    /// mode, enemies, team ID and seed, and the Roushan and tower paths cast it back to its
    /// concrete type.
    /// </summary>
    private RelicAttackBaseData mAttackData = null;
    void Awake()
    {
        // The battle end response stays registered for the component's whole lifetime, unlike the
        // result responses, which are added per request and removed when they answer.
        base.AddEventHandler(RelicDefendEvent.RelicBattleEndResponse.ToString(), RelicBattleEndHandle);
    }

    protected void OnDestroy()
    {
        // Removes the handler added in Awake, so a destroyed battle no longer opens the end panel.
        base.RemoveEventHandler(RelicDefendEvent.RelicBattleEndResponse.ToString(), RelicBattleEndHandle);
    }

    public override void startLogic(List<int> pFormationIDs)
    {
        // Any attack point other than monster or Roushan is treated as a tower. That is why
        // sendWinData and sendLoseData cast mAttackData to RelicAttackTowerData in the same
        // fallback branch.
        if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.MonsterPoint)
        {
            mAttackData = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackMonsterData;
        }
        else if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.RoushanPoint)
        {
            mAttackData = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackRoushanData;
        }
        else
        {
            mAttackData = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackTowerData;
        }

        // The IDs keep RuneDataList order; sendWinData and sendLoseData later index RuneDataList
        // with usedRuneIndexes to get each used rune's long Id.
        List<RelicRuneData> runeList = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData.RuneDataList;
        List<int> runeIdList = new List<int>();
        for (int i = 0; i < runeList.Count; i++)
        {
            runeIdList.Add(runeList[i].RuneId);
        }
        fillRuneIDs(runeIdList);
        
        battleUI.showRuneBox(true);

        battleUI.getUIReady(pFormationIDs);
        battleMap.cameraCtrl.transform.position = battleMap.friendsParent.position;
        // Time limit of the battle in seconds, three minutes.
        battleMap.battleTotalSeconds = 180;

        // Skills of each friend are preloaded here; Mode 1 enemies are preloaded in the loop
        // below, while monster enemies get no preload in this method.
        foreach (int formationID in pFormationIDs)
        {
            HeroCardUnitData data = HeroCardData.getHeroCardUnitData(formationID);
            preloadSkillOfHero(data);
        }

        battleRoundCount = 1;
        isAuto = false;
        normalMusic = BackgroundMusicType.BattleArena;

        // friendIDList is the caller's list itself, not a copy, so the in-place sort below also
        // reorders pFormationIDs.
        friendIDList = pFormationIDs;
        friendIDList.Sort(HeroDataStore.compareHero);

        // Mode 1 fights a saved hero team. Heroes whose stored HP ratio is 0 or below are left
        // out, so ratios 0.5, 0 and 1.0 give a two-hero enemy list.
        if (mAttackData.Mode == 1)
        {
            enemyIDList = new List<int>();
            foreach (HeroCardUnitData data in mAttackData.TargetHeroList)
            {
                if (mAttackData.EmeryHPRatio(data.heroBaseData.heroId) <= 0) continue;
                enemyIDList.Add(data.heroBaseData.heroId);
                preloadSkillOfHero(data);
            }
            enemyIDList.Sort(HeroDataStore.compareHero);
        }

        
        // Called last because initFriends and initEnemies read friendIDList, enemyIDList and
        // mAttackData, which are all set above.
        initBattle();
    }

    /// <summary>
    /// Flips the auto flag and applies it to each hero from getAllHeroes that is not dead; dead
    /// heroes keep their previous setting.
    /// </summary>
    public override void setAuto()
    {
        isAuto = !isAuto;
        battleUI.setAutoSign(isAuto, false);
        List<Hero> friendList = HeroManager.Instance.getAllHeroes();
        foreach (Hero hero in friendList)
        {
            if (hero.stateManager.curStateType != HeroStateType.Dead)
            {
                hero.setAuto(isAuto);
            }
        }
    }

    protected override void initFriends()
    {
        // Positions come from the sorted friendIDList, and the loop uses the same order, so slot
        // i, position i and UI index i refer to the same hero.
        friendsPos = chooseForHero(friendIDList, true, false, Vector3.zero, Vector3.zero);
        for (int i = 0; i < friendIDList.Count; i++)
        {
            HeroCardUnitData data = HeroCardData.getHeroCardUnitData(friendIDList[i]);
            HeroMetadata heroData = HeroDataStore.getDataByHeroID(friendIDList[i]);

            Hero friend = HeroManager.Instance.createHero(HeroGroup.Friend, HeroDataStore.getModelIdOfAvatarIndex(heroData, data.heroBaseData.avatarIndex));
            friend.transform.rotation = HeroManager.Instance.getHeroRotationOfGroup(friend.myGroup);
            // Positions repeat every five heroes: index 5 shares slot 0 and index 6 shares slot 1.
            friend.transform.position = friendsPos[i % 5];
            friend.configHero(HeroPropertyConfig.configFromHeroCard(data), false);
            friend.judgeLine = GameStateManager.Instance.getJudgeLineOnWorld(friendsPos[i % 5]);
            friend.isAuto = false;
            friend.isFocusable = true;
            // Starting HP and MP are saved ratios applied after configHero; for example, ratio 0.4
            // with maxHp 5000 gives 2000 HP.
            friend.property.hp = ViewRelicTeamData.GetHeroHPRatio(data.heroBaseData.heroId) * friend.property.maxHp;
            friend.property.mp = ViewRelicTeamData.GetHeroMPRatio(data.heroBaseData.heroId) * friend.property.maxMp;
            // limitHp records the starting HP, not the configured maximum.
            friend.limitHp = friend.property.hp;
            // The HP, MP, death and vigorous events of each friend drive its UI slot by index.
            friend.getEffectEvent += new EventWithNoArgs(checkStates);
            friend.hpChangeEvent += new EventWithOneArg<int>(battleUI.heroHpChanged);
            friend.mpChangeEvent += new EventWithOneArg<int>(battleUI.heroMpChanged);
            friend.dieEvent += new EventWithOneArg<int>(battleUI.heroDeadSign);
            friend.vigorousEvent += new EventWithOneArg<int>(battleUI.heroVigorousSign);

            battleUI.setHeroIcon(i, HeroDataStore.getIconOfAvatarIndex(heroData, data.heroBaseData.avatarIndex), friend.property.heroStar, friend.property.heroQuality, friend.property.heroLevel);
            battleUI.setHeroNull(i, false);
            // The UI handlers are also called once directly with i, so the slot shows the starting
            // values before any event fires.
            battleUI.heroHpChanged(i);
            battleUI.heroMpChanged(i);
            battleUI.heroDeadSign(i);
            battleUI.heroVigorousSign(i);

            // After a losing streak, each friend gets the stage buffs FallNumDataStore lists for
            // that streak count; a count of 0 adds none.
            int straightLose = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData.StraightLoseCount;
            if (straightLose > 0)
            {
                int[] buffs = FallNumDataStore.getData(straightLose).stageBuff;
                foreach (int buffID in buffs)
                {
                    friend.buffManager.addABuff(buffID);
                }
            }

            // Technology buffs for the relic defence battle type are added to each friend on top
            // of any streak buffs.
            List<int> buffList = SocialityTechnologyData.GetBuffList(TechnologyBuffBattleType.RelicDefend);
            foreach (int buffID in buffList)
            {
                friend.buffManager.addABuff(buffID);
            }
        }
    }

    /// <summary>
    /// Builds enemies one of two ways: Mode 1 spawns the saved heroes in enemyIDList with their
    /// stored HP and MP ratios, and any other mode rolls a monster group from
    /// mAttackData.MonsterId. Both kinds are auto-controlled and not focusable, and unlike friends
    /// they get no UI slot.
    /// </summary>
    protected override void initEnemies()
    {
        if (mAttackData.Mode == 1)
        {
            enemiesPos = chooseForHero(enemyIDList, false, false, Vector3.zero, Vector3.zero);
            for (int i = 0; i < enemyIDList.Count; i++)
            {
                HeroCardUnitData data = mAttackData.GetEmeryHeroCardData(enemyIDList[i]);
                HeroMetadata heroData = HeroDataStore.getDataByHeroID(enemyIDList[i]);

                Hero enemy = HeroManager.Instance.createHero(HeroGroup.Enemy, HeroDataStore.getModelIdOfAvatarIndex(heroData, data.heroBaseData.avatarIndex));
                enemy.transform.rotation = HeroManager.Instance.getHeroRotationOfGroup(enemy.myGroup);
                enemy.transform.position = enemiesPos[i % 5];
                enemy.configHero(HeroPropertyConfig.configFromHeroCard(data), false);
                enemy.isAuto = true;
                enemy.isFocusable = false;
                // Same ratio scheme as friends, read from the attack record by hero ID.
                enemy.property.hp = mAttackData.EmeryHPRatio(data.heroBaseData.heroId) * enemy.property.maxHp;
                enemy.property.mp = mAttackData.EmeryMPRatio(data.heroBaseData.heroId) * enemy.property.maxMp;
                enemy.getEffectEvent += new EventWithNoArgs(checkStates);
            }
        }
        else
        {
            RelicMonsterGroupMetadata metadata = RelicMonsterGroupDataStore.getDataByID(mAttackData.MonsterId);
            // The group is rolled before positions are chosen, because chooseForMonster needs the
            // finished, sorted enemyMonstIDList.
            GenerateEmeryData(metadata);
            enemiesPos = chooseForMonster(enemyMonstIDList, false, false, Vector3.zero, Vector3.zero);
            for (int i = 0; i < enemyMonstIDList.Count; i++)
            {

                BattleMonster battleMonter = enemyMonstIDList[i];
                MonsterMetadata dataget = MonsterDataStore.getDataByID(battleMonter.monsterID);
                HeroMetadata metadata2 = HeroDataStore.getDataByHeroID(dataget.heroID);

                // Monsters use avatar index 0 of the hero their metadata points to.
                Hero enemy = HeroManager.Instance.createHero(HeroGroup.Enemy, HeroDataStore.getModelIdOfAvatarIndex(metadata2, 0));
                enemy.transform.rotation = HeroManager.Instance.getHeroRotationOfGroup(enemy.myGroup);
                enemy.transform.position = enemiesPos[i % 5];
                enemy.configHero(HeroPropertyConfig.configFromMonster(dataget), false);
                enemy.isAuto = true;
                enemy.isFocusable = false;

                // Saved HP and MP are restored only at the Roushan point; elsewhere monsters keep
                // what configHero gave them. If several states share a hero ID, the last one wins,
                // and a monster with no matching state keeps its configured values.
                if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.RoushanPoint)
                {
                    RelicAttackRoushanData mData = mAttackData as RelicAttackRoushanData;
                    // Each monster takes the saved state of its own hero.
                    foreach (RelicHeroState state in mData.RoushanStateList)
                    {
                        if (state.HeroId == dataget.heroID)
                        {
                            enemy.property.hp = state.HPRatio * enemy.property.maxHp;
                            enemy.property.mp = state.MPRatio * enemy.property.maxMp;
                        }
                    }

                }

                enemy.markBoss(battleMonter.isBoss, 1.2f);
                enemy.getEffectEvent += new EventWithNoArgs(checkStates);

                // Buffs come from the group metadata: the regular list for normal monsters and the
                // boss list for bosses.
                foreach (int nBuffId in battleMonter.buffList)
                {
                    enemy.buffManager.addABuff(nBuffId);
                } 
            }
        }    
    }

    /// <summary>
    /// Fills enemyMonstIDList from the group metadata: defenceMonsterAmount normal monsters drawn
    /// with replacement, then defenceBossAmount bosses drawn without replacement, then sorts the
    /// result.
    /// </summary>
    private void GenerateEmeryData(RelicMonsterGroupMetadata pMetadata)
    {
        enemyMonstIDList = new List<BattleMonster>();
        for (int i = 0; i < pMetadata.defenceMonsterAmount; i++)
        {
            BattleMonster battleMonter = new BattleMonster();
            // Random.Range with int bounds returns 0 to 9999, which is reduced modulo the list
            // length. A roll of 7 with 3 candidates picks index 1, and the same monster can be
            // drawn more than once.
            battleMonter.monsterID = pMetadata.defenceMonsterList[Random.Range(0, 10000) % pMetadata.defenceMonsterList.Length];
            battleMonter.isBoss = false;
            // Every normal monster shares the same buff list object from the metadata.
            battleMonter.buffList = pMetadata.monsterBuffList;

            enemyMonstIDList.Add(battleMonter);
        }
        // Bosses are drawn from a copy, so removing drawn IDs leaves the metadata array untouched.
        List<int> bosslist = new List<int>();
        for (int i = 0; i < pMetadata.defenceBossList.Length;i++)
        {
            bosslist.Add(pMetadata.defenceBossList[i]);
        }

        for (int i = 0; i <pMetadata.defenceBossAmount; i++)
        {
            BattleMonster battleMonter = new BattleMonster();
            // defenceBossAmount must not exceed the number of boss entries. Each draw removes one
            // occurrence of its ID, and once the copy is empty the modulo would divide by zero.
            battleMonter.monsterID = bosslist[Random.Range(0, 10000) % bosslist.Count];
            battleMonter.isBoss = true;
            battleMonter.buffList = pMetadata.bossBuffList;

            bosslist.Remove(battleMonter.monsterID);

            enemyMonstIDList.Add(battleMonter);
        }

        enemyMonstIDList.Sort(MonsterDataStore.compareMonster);
    }

    protected override void returnToWorld()
    {
        // Leaving is immediate only when no fight is in progress (None, RoundFinish or
        // BattleFinish); otherwise a yes/no dialog asks the player to confirm.
        if (status == BattleLogicState.None
            || status == BattleLogicState.RoundFinish
            || status == BattleLogicState.BattleFinish)
        {
            base.returnToWorld();
        }
        else
        {
            DlgYesNoUIData dialogData = new DlgYesNoUIData(OnConfirmDlgHandle, Localization.Get("Relic_ExitTitle"), Localization.Get("Relic_ExitTip"), DlgYesNoType.YesNo, string.Empty, string.Empty, true);
            UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo, dialogData);
        }
    }

    private void OnConfirmDlgHandle(int result)
    { 
        // A result of 1 hides the battle and ends it through finishBattle; any other answer does
        // nothing.
        if (result == 1)
        {
            battleUI.hideBattleAndPause();
            finishBattle();
        }
    }

    protected override void battleWin()
    {
        friendsBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Friend, false, true);
        enemiesBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);

        // Battle points are gathered before the request, because sendWinData and any later retry
        // send friendsBPList and enemiesBPList as stored here.
        winStar = countWinStar();

        sendWinData();
    }

    protected override void battleLose()
    {
        // The second argument of the friend battle point query is true only when the loss was not
        // by timeout; both branches query enemies the same way.
        if (isTimeUp)
        {
            friendsBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Friend, false, true);
            enemiesBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);
        }
        else
        {
            friendsBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Friend, true, true);
            enemiesBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);
        }

        winStar = 0;

        sendLoseData();
    }
    
    /// <summary>
    /// Handles the event registered in Awake: it shows the end panel built from
    /// mRelicBattleEndData, and closing that panel calls returnToWorld.
    /// </summary>
    public void RelicBattleEndHandle(params object[] args)
    {
        RelicBattleEndUIData data = new RelicBattleEndUIData(Singleton<DataManager>.Instance.mRelicDefendData.mRelicBattleEndData);
        RelicBattleEndPanel panel = (RelicBattleEndPanel)UIWindowManager.Instance.OpenWindow(WindowID.RelicBattleEndPanel,data);
        panel.exitEvent += returnToWorld;
    }

    /// <summary>
    /// Opens the wait dialog, turns used rune indexes into RuneDataList Ids, and posts a win (first
    /// argument 1) through the request type that matches the attack point.
    /// </summary>
    private void sendWinData()
    {
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
        List<long> usedRuneIDs = new List<long>();
        // usedRuneIndexes may be null when no rune was used; an empty ID list is then sent.
        if (usedRuneIndexes != null)
        {
            foreach (int index in usedRuneIndexes)
            {
                long ID = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData.RuneDataList[index].Id;
                usedRuneIDs.Add(ID);
            }
        }

        // The error handler is shared by all three request types. The response handler added below
        // matches the attack point and is the one winDataBack removes.
        AddEventHandler(RelicDefendEvent.RelicAttackResultError.ToString(), resultDataError);

        if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.MonsterPoint)
        { 
            AddEventHandler(RelicDefendEvent.RelicAttackMonsterResultResponse.ToString(), winDataBack);
            RelicAttackMonsterResultData.RequestData(1, winStar, mAttackData.TeamID, mAttackData.Mode, mAttackData.RandSeed, realTimeUsed, friendsBPList, enemiesBPList, usedRuneIDs);
        }
        else if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.RoushanPoint)
        {
            AddEventHandler(RelicDefendEvent.RelicAttackRoushanResultResponse.ToString(), winDataBack);
            RelicAttackRoushanResultData.RequestData(1, winStar, mAttackData.TeamID, mAttackData.Mode, mAttackData.RandSeed, realTimeUsed, friendsBPList, enemiesBPList, usedRuneIDs);
        }
        else
        {
            AddEventHandler(RelicDefendEvent.RelicAttackTowerResultResponse.ToString(), winDataBack);
            // Only tower requests carry a TowerID, read by casting mAttackData, which startLogic
            // took from mRelicAttackTowerData in the same fallback case.
            RelicAttackTowerResultData.RequestData(1, winStar, mAttackData.TeamID, mAttackData.Mode, ((RelicAttackTowerData)mAttackData).TowerID, mAttackData.RandSeed, realTimeUsed, friendsBPList, enemiesBPList, usedRuneIDs);
        }
    }

    private void winDataBack(params object[] arg1)
    {
        UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);

        // All three attack points reuse RelicAttackTowerUIData, built from whichever result record
        // matches the point.
        RelicAttackTowerUIData data = null;
        if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.MonsterPoint)
        {
            RemoveEventHandler(RelicDefendEvent.RelicAttackMonsterResultResponse.ToString(), winDataBack);
            data = new RelicAttackTowerUIData(Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackMonsterResultData);
        }
        else if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.RoushanPoint)
        {
            RemoveEventHandler(RelicDefendEvent.RelicAttackRoushanResultResponse.ToString(), winDataBack);
            data = new RelicAttackTowerUIData(Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackRoushanResultData);
        }
        else
        {
            RemoveEventHandler(RelicDefendEvent.RelicAttackTowerResultResponse.ToString(), winDataBack);
            data = new RelicAttackTowerUIData(Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackTowerResuletData);
        }
        // The error handler is removed together with the response handler, so an error event
        // arriving after a response is not handled.
        RemoveEventHandler(RelicDefendEvent.RelicAttackResultError.ToString(), resultDataError);

        battleUI.hideBattleAndPause();

        RelicAttackTowerAccountPanel panel = (RelicAttackTowerAccountPanel)UIWindowManager.Instance.OpenWindow(WindowID.RelicAttackTowerAccountPanel, data);
        panel.exitEvent += returnToWorld;

        // finalCheck runs only on the win path; loseDataBack skips it.
        finalCheck(); 
    }

    /// <summary>
    /// Same as sendWinData but reports a loss (first argument 0) and answers into loseDataBack;
    /// winStar is 0 here as set by battleLose.
    /// </summary>
    private void sendLoseData()
    {
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
        List<long> usedRuneIDs = new List<long>();
        if (usedRuneIndexes != null)
        {
            foreach (int index in usedRuneIndexes)
            {
                long ID = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData.RuneDataList[index].Id;
                usedRuneIDs.Add(ID);
            }
        }

        AddEventHandler(RelicDefendEvent.RelicAttackResultError.ToString(), resultDataError);

        if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.MonsterPoint)
        {
            AddEventHandler(RelicDefendEvent.RelicAttackMonsterResultResponse.ToString(), loseDataBack);
            RelicAttackMonsterResultData.RequestData(0, winStar, mAttackData.TeamID, mAttackData.Mode, mAttackData.RandSeed, realTimeUsed, friendsBPList, enemiesBPList, usedRuneIDs);
        }
        else if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.RoushanPoint)
        {
            AddEventHandler(RelicDefendEvent.RelicAttackRoushanResultResponse.ToString(), loseDataBack);
            RelicAttackRoushanResultData.RequestData(0, winStar, mAttackData.TeamID, mAttackData.Mode, mAttackData.RandSeed, realTimeUsed, friendsBPList, enemiesBPList, usedRuneIDs);
        }
        else
        {
            AddEventHandler(RelicDefendEvent.RelicAttackTowerResultResponse.ToString(), loseDataBack);
            RelicAttackTowerResultData.RequestData(0, winStar, mAttackData.TeamID, mAttackData.Mode, ((RelicAttackTowerData)mAttackData).TowerID  , mAttackData.RandSeed, realTimeUsed, friendsBPList, enemiesBPList, usedRuneIDs);
        }
    }

    /// <summary>
    /// Same cleanup and account panel as winDataBack, without finalCheck.
    /// </summary>
    private void loseDataBack(params object[] arg1)
    {
        UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);

        RelicAttackTowerUIData data = null;
        if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.MonsterPoint)
        {
            RemoveEventHandler(RelicDefendEvent.RelicAttackMonsterResultResponse.ToString(), loseDataBack);
            data = new RelicAttackTowerUIData(Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackMonsterResultData);
        }
        else if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.RoushanPoint)
        {
            RemoveEventHandler(RelicDefendEvent.RelicAttackRoushanResultResponse.ToString(), loseDataBack);
            data = new RelicAttackTowerUIData(Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackRoushanResultData);
        }
        else
        {
            RemoveEventHandler(RelicDefendEvent.RelicAttackTowerResultResponse.ToString(), loseDataBack);
            data = new RelicAttackTowerUIData(Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackTowerResuletData);
        }
        RemoveEventHandler(RelicDefendEvent.RelicAttackResultError.ToString(), resultDataError);

        battleUI.hideBattleAndPause();

        RelicAttackTowerAccountPanel panel = (RelicAttackTowerAccountPanel)UIWindowManager.Instance.OpenWindow(WindowID.RelicAttackTowerAccountPanel, data);
        panel.exitEvent += returnToWorld;
    }

    /// <summary>
    /// Which response handler to remove is chosen by isWin, so isWin must still match the path that
    /// sent the request: winDataBack for sendWinData, loseDataBack for sendLoseData. With both
    /// handlers gone, a retry registers each one once rather than twice.
    /// </summary>
    private void resultDataError(params object[] arg1)
    {
        UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);

        if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.MonsterPoint)
        {
            if (isWin)
            {
                RemoveEventHandler(RelicDefendEvent.RelicAttackMonsterResultResponse.ToString(), winDataBack);
            }
            else
            {
                RemoveEventHandler(RelicDefendEvent.RelicAttackMonsterResultResponse.ToString(), loseDataBack);
            }
        }
        else if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.RoushanPoint)
        {
            if (isWin)
            {
                RemoveEventHandler(RelicDefendEvent.RelicAttackRoushanResultResponse.ToString(), winDataBack);
            }
            else
            {
                RemoveEventHandler(RelicDefendEvent.RelicAttackRoushanResultResponse.ToString(), loseDataBack);
            }
        }
        else
        {
            if (isWin)
            {
                RemoveEventHandler(RelicDefendEvent.RelicAttackTowerResultResponse.ToString(), winDataBack);
            }
            else
            {
                RemoveEventHandler(RelicDefendEvent.RelicAttackTowerResultResponse.ToString(), loseDataBack);
            }
        }
        RemoveEventHandler(RelicDefendEvent.RelicAttackResultError.ToString(), resultDataError);

        battleUI.hideBattleAndPause();

        // The dialog offers retry or give up; its answer goes to chooseResult.
        DlgYesNoUIData dialogData = new DlgYesNoUIData(chooseResult, Localization.Get("Stage_NetError"), Localization.Get("Stage_ResendWin"), DlgYesNoType.YesNo, Localization.Get("Stage_Retry"), Localization.Get("Stage_GiveUp"), false);

        UIWindow window = UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo, dialogData);
    }

    private void chooseResult(int pResult)
    {
        // A result of 0 returns to the world; any other value resends the same outcome with the
        // battle points and stars kept from battleWin or battleLose.
        if (pResult == 0)
        {
            returnToWorld();
        }
        else
        {
            if (isWin)
            {
                sendWinData();
            }
            else
            {
                sendLoseData();
            }
        }
    }
    
}
