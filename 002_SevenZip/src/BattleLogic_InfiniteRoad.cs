/*
 * Runs the endless-road battle mode. A party of up to five heroes, backed by a bench of
 * substitutes, fights numbered waves along a chain of road points on a map, and saved per-hero HP
 * and MP ratios are restored when they exist. startLogic splits the heroes into party and bench
 * and requests start data; startDataBack then runs initBattle and enterMap, which place the party
 * and start the fight after a short delay. After each wave, roundWin either walks the survivors on
 * to the next Fight point through keepGoing, or on every fifth wave reports the party state to the
 * server and shows the reward window. currentProtocol remembers the last request so the error
 * dialog can resend it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleLogic_InfiniteRoad : BattleLogic
{
    /// <summary>
    /// Filled by enterMap from battleMap.setMap. Code reads roadPoints[roadIndex] for a position
    /// and roadPoints[roadIndex + 1] for a facing direction, so roadIndex must stay below the last
    /// index.
    /// </summary>
    public List<MapRoadPoint> roadPoints;

    /// <summary>
    /// Index of the road point where the party currently stands. enterMap resets it to 0, and
    /// keepGoing moves it to the next Fight point it finds.
    /// </summary>
    private int roadIndex;

    /// <summary>
    /// Stays -1 until the first request. chooseResult reads it to decide which request to resend
    /// after a network error.
    /// </summary>
    private int currentProtocol = -1;

    /// <summary>
    /// Set by keepGoing when the walk path crosses a Transfer point. It makes locatedFinish
    /// teleport the party away instead of starting the next round, and enterMap clears it.
    /// </summary>
    private bool startTransfer;

    /// <summary>
    /// Counts heroes that have finished walking during a transfer. It is reset to 0 once it reaches
    /// the number of in-battle friends.
    /// </summary>
    private int transferReadyCount;

    /// <summary>
    /// Hero ids on the bench. getOnBackUp removes them by the index the player tapped.
    /// </summary>
    private List<int> backUpIDs;

    /// <summary>
    /// Hero ids (not position ids) of fallen party members, in order of death. replaceADeadID
    /// consumes them from the front, and end-of-wave reports list whatever remains.
    /// </summary>
    private List<int> deadIDs;

    /// <summary>
    /// Hero ids of the active party, kept sorted with HeroDataStore.compareHero. Their order gives
    /// each hero its UI slot and position id.
    /// </summary>
    private List<int> friendIDList;

    /// <summary>
    /// Rebuilt for each wave by generateOneWave and read by initEnemies to spawn monsters.
    /// </summary>
    private List<BattleMonster> enemyIDList;

    /// <summary>
    /// Created in getReady and grown by endDataBack with each reported wave's rewards.
    /// </summary>
    private List<ResourceData> totalRewards;

    /// <summary>
    /// Sent as the star argument of the end request.
    /// </summary>
    private int winStar;

    private bool isReady;

    /// <summary>
    /// Prefab loaded in Start. A copy is spawned at a hero's position each time the hero appears or
    /// teleports.
    /// </summary>
    private GameObject transferLight;

    /// <summary>
    /// Per-hero snapshot sent with the end request and also passed to
    /// InfiniteRoadCheckData.updateHeroListData.
    /// </summary>
    private List<InfiniteHeroBPData> allFriendBPList;

    #region Override

    private void Start()
    {
        // The prefab has to be loaded before any hero is placed, because enterMap and
        // locatedFinish instantiate it.
        transferLight = (GameObject)Resources.Load("GameUnits/Heroes/Others/TransferLight");

        // These three server responses drive the whole flow. Start leads to initBattle, End leads
        // to the reward window, and Error offers a retry.
        AddEventHandler(BattleEvent.InfiniteRoadStart.ToString(), startDataBack);
        AddEventHandler(BattleEvent.InfiniteRoadEnd.ToString(), endDataBack);
        AddEventHandler(BattleEvent.InfiniteRoadError.ToString(), infiniteDataError);
    }

    private void OnDestroy()
    {
        // Removes the same three handlers that Start added, so a destroyed logic no longer reacts
        // to server responses.
        RemoveEventHandler(BattleEvent.InfiniteRoadStart.ToString(), startDataBack);
        RemoveEventHandler(BattleEvent.InfiniteRoadEnd.ToString(), endDataBack);
        RemoveEventHandler(BattleEvent.InfiniteRoadError.ToString(), infiniteDataError);
    }

    /// <summary>
    /// 启动战斗逻辑
    /// </summary>
    public override void startLogic(List<int> pFormationIDs)
    {
        // Every run starts with fresh lists, so nothing from an earlier battle carries over.
        backUpIDs = new List<int>();
        deadIDs = new List<int>();
        allFriendBPList = new List<InfiniteHeroBPData>();

        friendIDList = new List<int>();

        // When a saved hero list exists, it decides the lineup and pFormationIDs is ignored.
        // Heroes with HPRatio 0 are dropped entirely, IsFight 1 heroes fight, and the rest go to
        // the bench.
        if (InfiniteRoadCheckData.getCurrent().allFriendHeroList.Count > 0)
        {
            foreach (InfiniteHeroBPData list in InfiniteRoadCheckData.getCurrent().allFriendHeroList)
            {
                if (list.HPRatio != 0)
                {
                    if (list.IsFight == 1)
                    {
                        friendIDList.Add(list.heroID);
                    }
                    else
                    {
                        backUpIDs.Add(list.heroID);
                    }
                }
            }

            // Fills a short party from the front of the bench. Example: with 3 fighters and bench
            // [7, 8, 9], tDie is 2, heroes 7 and 8 join, and the bench becomes [9]. Picks are
            // copied to tBackupSwap first, so that backUpIDs is not modified while it is being
            // enumerated.
            if (friendIDList.Count < 5)
            {
                List<int> tBackupSwap = new List<int>();
                int tDie = 5 - friendIDList.Count;
                foreach (int backUp in backUpIDs)
                {
                    tBackupSwap.Add(backUp);
                    tDie--;
                    if (tDie == 0)
                    {
                        break;
                    }
                }
                foreach (int swap in tBackupSwap)
                {
                    friendIDList.Add(swap);
                    backUpIDs.Remove(swap);
                }
            }
            // The party is sorted the same way everywhere alive ids are sorted, so slot i here
            // matches slot i in later placements.
            friendIDList.Sort(HeroDataStore.compareHero);
        }else
        {
            // With no saved data, the first five formation ids fight and the rest go to the bench.
            // Example: 7 ids give a party of 5 and a bench of 2.
            for (int index = 0; index < pFormationIDs.Count; index++)
            {
                if (index < 5)
                {
                    friendIDList.Add(pFormationIDs[index]);
                }else
                {
                    backUpIDs.Add(pFormationIDs[index]);
                }
            }
            friendIDList.Sort(HeroDataStore.compareHero);
        }
        // UI and settings are prepared first. The battle itself waits for the server reply in
        // startDataBack.
        getReady();

        sendStartData();
    }

    private void getReady()
    {
        battleUI.getUIReady(friendIDList);

        battleMap.cameraCtrl.limitRotateY = false;

        // Sets the battle timer total to 180.
        battleMap.battleTotalSeconds = 180;

        // Skills are preloaded only for the starting party; a substitute brought in later is not
        // preloaded here.
        foreach (var id in friendIDList)
        {
            HeroCardUnitData data = HeroCardData.getHeroCardUnitData(id);
            preloadSkillOfHero(data);
        }

        // The round count of 100 matches the final-pass check in endDataBack, where currentRound
        // == 100.
        battleRoundCount = 100;

        // The auto flag is read from GameCore. setAuto writes it back, so the choice persists
        // between runs.
        isAuto = GameCore.singleTon().bTimeCrackAuto;

        battleUI.setAutoSign(isAuto);

        normalMusic = BackgroundMusicType.BattleNormal;
        bossMusic = BackgroundMusicType.BattleBoss;
        // totalRewards must exist before endDataBack calls AddRange on it.
        totalRewards = new List<ResourceData>();
    }

    /// <summary>
    /// 设置自动战斗
    /// </summary>
    public override void setAuto()
    {
        // Toggles the flag and applies it to every hero, friend or enemy, that is not Dead. Dead
        // heroes are skipped.
        isAuto = !isAuto;
        battleUI.setAutoSign(isAuto);
        List<Hero> tAllHero = Singleton<HeroManager>.Instance.getAllHeroes();
        foreach (Hero h in tAllHero)
        {
            if (h.stateManager.curStateType != HeroStateType.Dead)
            {
                h.setAuto(isAuto);
            }
        }
        // Stored globally so the next run's getReady and initFriends pick up the same mode.
        GameCore.singleTon().bTimeCrackAuto = isAuto;
    }

    protected override void initBattle()
    {
        // The guard stops a repeated start reply, for example after a retry, from building the
        // scene twice.
        if (isInit)
        {
            return;
        }
        isInit = true;

        battleUI.showBattleUI(true);

        battleMap.sceneTrans.gameObject.SetActive(true);

        Singleton<SoundManager>.Instance.playBackgroundMusic(normalMusic);

        battleMap.cameraCtrl.enabled = true;
        battleMap.cameraCtrl.enableFollow(true);

        status = BattleLogicState.Ready;

        // currentRound starts at the saved wave, so enterMap sees currentRound equal to
        // CurrentWave and takes its first-entry path.
        currentRound = InfiniteRoadCheckData.getCurrent().CurrentWave;

        enterMap();
    }

    protected override void initFriends()
    {
        // Formation slots are laid out at the current road point, facing toward the next point.
        friendsPos = chooseForHero(
            friendIDList,
            true, 
            true, 
            roadPoints[roadIndex].transform.position,
            roadPoints[roadIndex + 1].transform.position - roadPoints[roadIndex].transform.position);
        for (int i = 0; i < friendIDList.Count; i++)
        {
            HeroCardUnitData data = HeroCardData.getHeroCardUnitData(friendIDList[i]);
            HeroMetadata metadata = HeroDataStore.getDataByHeroID(friendIDList[i]);
            Hero h = Singleton<HeroManager>.Instance.createHero(HeroGroup.Friend, HeroDataStore.getModelIdOfAvatarIndex(metadata, data.heroBaseData.avatarIndex));
            h.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(h.myGroup);
            // i % 5 wraps the index onto the formation slots; for example, i = 5 would reuse slot
            // 0.
            h.transform.position = friendsPos[i % 5];
            h.configHero(HeroPropertyConfig.configFromHeroCard(data), false);
            h.judgeLine = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(friendsPos[i % 5]);
            h.isAuto = GameCore.singleTon().bTimeCrackAuto;
            h.isFocusable = true;
            // Saved ratios scale the configured maxima. Example: a ratio of 0.5 with maxHp 1000
            // gives hp 500. Without saved data, heroes keep the values set by configHero.
            if (InfiniteRoadCheckData.getCurrent().allFriendHeroList.Count > 0)
            {
                h.property.hp = InfiniteRoadCheckData.GetHeroHPRatio(data.heroBaseData.heroId) * h.property.maxHp;
                h.property.mp = InfiniteRoadCheckData.GetHeroMPRatio(data.heroBaseData.heroId) * h.property.maxMp;
            }

            // addADeadID later removes these subscriptions when the hero dies. locatedEvent is
            // what lets locatedFinish react when the hero finishes a walk.
            h.getEffectEvent += checkStates;
            h.hpChangeEvent += battleUI.heroHpChanged;
            h.mpChangeEvent += battleUI.heroMpChanged;
            h.dieEvent += battleUI.heroDeadSign;
            h.vigorousEvent += battleUI.heroVigorousSign;
            h.dieEvent += addADeadID;
            h.locatedEvent += locatedFinish;

            // The UI slot is the hero's index in the sorted friendIDList. The calls below refresh
            // every indicator in that slot.
            battleUI.setHeroIcon(
                i, 
                HeroDataStore.getIconOfAvatarIndex(metadata, data.heroBaseData.avatarIndex),
                h.property.heroStar,
                h.property.heroQuality,
                h.property.heroLevel);
            battleUI.setHeroNull(i, false);
            battleUI.heroHpChanged(i);
            battleUI.heroMpChanged(i);
            battleUI.heroDeadSign(i);
            battleUI.heroVigorousSign(i);

            // Technology buffs for this mode are applied when a hero is created, and resetFriends
            // applies them again at each reset.
            List<int> tBuffs = SocialityTechnologyData.GetBuffList(TechnologyBuffBattleType.InfiniteRoad);
            foreach(int buffid in tBuffs){
                h.buffManager.addABuff(buffid, null, null);
            }
        }
    }

    protected override void initEnemies()
    {
        // Drops are filled before the wave is built, using the table that fillDrops picks from
        // currentRound.
        fillDrops();

        InfiniteRoadWaveMetadata tWaveData = InfiniteRoadWaveDataStore.getDataByWaveNumber(currentRound);

        // generateOneWave must run before chooseForMonster, because it rebuilds enemyIDList.
        generateOneWave(tWaveData);
        enemiesPos = chooseForMonster(
            enemyIDList,
            false, 
            true,
            roadPoints[roadIndex].transform.position,
            roadPoints[roadIndex + 1].transform.position - roadPoints[roadIndex].transform.position);
        for (int i = 0; i < enemyIDList.Count; i++)
        {
            BattleMonster monster = enemyIDList[i];
            MonsterMetadata metadata = MonsterDataStore.getDataByID(monster.monsterID);
            Hero h = Singleton<HeroManager>.Instance.createHero(HeroGroup.Enemy, HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(metadata.heroID), 0));
            h.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(h.myGroup);
            h.transform.position = enemiesPos[i % 5];
            h.configHero(HeroPropertyConfig.configFromMonster(metadata), false);
            // Enemies always fight on auto and cannot be focused.
            h.isAuto = true;
            h.isFocusable = false;
            h.markBoss(monster.isBoss, 1.2f);
            h.getEffectEvent += checkStates;
            // Every buff id chosen by generateOneWave for this monster's class (normal or boss) is
            // applied.
            foreach(int id in monster.buffList)
            {
                h.buffManager.addABuff(id, null, null);
            }
        }
    }

    protected override void resetFriends()
    {
        foreach (Hero h in Singleton<HeroManager>.Instance.getFriends())
        {
            // Summoned and shaped units are removed, so only real party heroes are placed again.
            if (h.isSummoned || h.isShaped)
            {
                Singleton<HeroManager>.Instance.removeHero(h.myGroup, h);
            }
        }
        List<int> tAliveIDs = new List<int>();
        foreach (Hero h in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend))
        {
            tAliveIDs.Add(h.property.heroID);
        }
        // Sorting gives the same slot order as friendIDList, so each hero's judge line matches its
        // formation slot.
        tAliveIDs.Sort(HeroDataStore.compareHero);

        friendsPos = chooseForHero(
            tAliveIDs,
            true,
            true,
            roadPoints[roadIndex].transform.position,
            roadPoints[roadIndex + 1].transform.position - roadPoints[roadIndex].transform.position);
        for (int i = 0; i < tAliveIDs.Count; i++)
        {
            // Looks up the hero by id, then passes it through checkShape to get the unit that
            // should be updated.
            Hero normalHero = Singleton<HeroManager>.Instance.getFriends().Find(
                delegate(Hero pHero)
                {
                    return pHero.property.heroID == tAliveIDs[i];
                });
            Hero h = Singleton<HeroManager>.Instance.checkShape(normalHero);
            // Only the judge line is updated here; the hero's position is left unchanged.
            h.judgeLine = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(friendsPos[i % 5]);

            List<int> tBuffs = SocialityTechnologyData.GetBuffList(TechnologyBuffBattleType.InfiniteRoad);
            foreach (int buffid in tBuffs)
            {
                h.buffManager.addABuff(buffid, null, null);
            }
        }
    }

    protected override void resetEnemies()
    {
        // All enemies are removed, and initEnemies then builds a new wave for currentRound.
        Singleton<HeroManager>.Instance.clearEnemies();

        initEnemies();
    }

    #endregion

    #region Battle

    private void generateOneWave(InfiniteRoadWaveMetadata pWaveData)
    {
        int[] buffs = null;
        int[] bossbuffs = null;


        // Picks one buff set pair for the whole wave. Every normal monster shares buffs, and every
        // boss shares bossbuffs.
        int rand = Random.Range(0, 3);
        if (rand == 0)
        {
            buffs = pWaveData.monsterBuffList;
            bossbuffs = pWaveData.bossBuffList;
        }else if(rand == 1)
        {
            buffs = pWaveData.monsterBuffList1;
            bossbuffs = pWaveData.bossBuffList1;
        }else if(rand == 2)
        {
            buffs = pWaveData.monsterBuffList2;
            bossbuffs = pWaveData.bossBuffList2;
        }else if(rand == 3)
        {
            buffs = pWaveData.monsterBuffList3;
            bossbuffs = pWaveData.bossBuffList3;
        }

        enemyIDList = new List<BattleMonster>();
        List<int> monsterList = new List<int>();
        // The ids are copied into a list so that picks can be removed without altering the
        // metadata arrays.
        for (int i = 0; i < pWaveData.monsterList.Length; i++)
        {
            monsterList.Add(pWaveData.monsterList[i]);
        }
        for (int i = 0; i < pWaveData.monsterAmount; i++)
        {
            BattleMonster m = new BattleMonster();
            // A random id is picked and then removed, so one wave never repeats a monster id.
            // Example: from [a, b, c] with an amount of 2, the two ids are always different.
            m.monsterID = monsterList[Random.Range(0, 10000) % monsterList.Count];
            m.isBoss = false;
            m.buffList = buffs;
            monsterList.Remove(m.monsterID);
            enemyIDList.Add(m);
        }
        List<int> bossList = new List<int>();
        for (int i = 0; i < pWaveData.bossList.Length; i++)
        {
            bossList.Add(pWaveData.bossList[i]);
        }
        for (int i = 0; i < pWaveData.bossAmount; i++)
        {
            BattleMonster m = new BattleMonster();
            // Bosses are chosen the same way from bossList, without repeats, and get the boss buff
            // set.
            m.monsterID = bossList[Random.Range(0, 10000) % bossList.Count];
            m.isBoss = true;
            m.buffList = bossbuffs;
            bossList.Remove(m.monsterID);
            enemyIDList.Add(m);
        }
        // Sorting with compareMonster fixes the order that is mapped onto the enemy formation
        // slots.
        enemyIDList.Sort(MonsterDataStore.compareMonster);

        // 设置雾的位置
        if (battleMap.fogTrans != null)
        {
            // The fog is moved to the front of the friendly group.
            battleMap.fogTrans.position = Singleton<HeroManager>.Instance.getFrontOfGroup(HeroGroup.Friend);
        }
    }

    private void fillDrops()
    {
        InfiniteRoadStartData data = Singleton<DataManager>.Instance.getData<InfiniteRoadStartData>();

        // The wave number modulo 5 selects a drop table. Waves 1, 6 and 11 use dropItems1; waves 5
        // and 10 give 0 and use dropItems5.
        int tRound = currentRound % 5;
        // isLastRound is set to true for every wave in this mode.
        Singleton<TreasureManager>.Instance.isLastRound = true;
        if (tRound == 1)
        {
            Singleton<TreasureManager>.Instance.fillNormalDrops(data.dropItems1);
        }
        else if (tRound == 2)
        {
            Singleton<TreasureManager>.Instance.fillNormalDrops(data.dropItems2);
        }
        else if (tRound == 3)
        {
            Singleton<TreasureManager>.Instance.fillNormalDrops(data.dropItems3);
        }
        else if (tRound == 4)
        {
            Singleton<TreasureManager>.Instance.fillNormalDrops(data.dropItems4);
        }
        else if (tRound == 0)
        {
            Singleton<TreasureManager>.Instance.fillNormalDrops(data.dropItems5);
        }
    }

    private void locatedFinish(int pPositionID)
    {
        // Transfer path: each hero that arrives is counted, gets a light effect and fades out over
        // 0.3. The sound plays only for the first arrival.
        if (startTransfer)
        {
            transferReadyCount++;
            // The event gives a position id, so the hero is found by heroPositionID rather than by
            // hero id.
            Hero h = Singleton<HeroManager>.Instance.checkShape(Singleton<HeroManager>.Instance.getFriends().Find(
            delegate(Hero pHero)
            {
                return pHero.property.heroPositionID == pPositionID;
            }));
            Instantiate(transferLight, h.transform.position, Quaternion.identity);
            if (transferReadyCount == 1)
            {
                Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Transfer);
            }
            h.hideSelf(0.3f);
            // Once every in-battle friend has arrived, the counter resets, walking stops, and
            // after 1 second delayClean leaves for the map state.
            if (transferReadyCount >= Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend).Count)
            {
                transferReadyCount = 0;
                foreach (Hero tFriend in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend))
                {
                    tFriend.actionManager.cancelLocate();
                }
                TimedDelayCall.startCalling(
                    gameObject,
                    1f,
                    delayClean);
            }
        }
        else
        {
            // Normal path: the first hero to finish cancels walking for every in-battle friend.
            // The world is then moved to the new roadIndex and the next round begins.
            foreach (Hero tFriend in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend))
            {
                tFriend.actionManager.cancelLocate();
            }
            resetWorld(roadIndex);
            nextRound();
        }
    }

    protected override void roundWin()
    {
        // Only waves 5, 10, 15 and so on report to the server. Other waves walk straight on
        // through keepGoing.
        if (currentRound % 5 == 0)
        {
            List<HeroBattlePointData> tPoints = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Friend, false, false);
            friendsBPList = new List<HeroBattlePointData>();
            allFriendBPList = new List<InfiniteHeroBPData>();

            HeroBattlePointData tPoint;
            foreach (int tID in friendIDList)
            {
                // Party members with no battle-point entry are left out of both lists.
                tPoint = tPoints.Find(delegate(HeroBattlePointData obj)
                    {
                        return obj.heroID == tID;
                    });
                if (tPoint != null)
                {
                    friendsBPList.Add(tPoint);

                    InfiniteHeroBPData tFriendBP = new InfiniteHeroBPData();
                    tFriendBP.heroID = tPoint.heroID;
                    // The saved HPRatio and SPRatio come from topBattlePoint and
                    // bottomBattlePoint.
                    tFriendBP.HPRatio = tPoint.topBattlePoint;
                    tFriendBP.SPRatio = tPoint.bottomBattlePoint;
                    tFriendBP.IsFight = 1;
                    allFriendBPList.Add(tFriendBP);
                }
            }
            enemiesBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);

            // Dead heroes are saved with HPRatio 0, so the next startLogic filters them out of
            // both party and bench.
            foreach (int deadID in deadIDs)
            {
                InfiniteHeroBPData tReJiBP = new InfiniteHeroBPData();
                tReJiBP.heroID = deadID;
                tReJiBP.HPRatio = 0;
                tReJiBP.SPRatio = 0;
                tReJiBP.IsFight = 0;
                allFriendBPList.Add(tReJiBP);
            }

            // Bench heroes are saved with HPRatio 10000 and IsFight 0, so the next startLogic puts
            // them back on the bench.
            foreach (int backupID in backUpIDs)
            {
                InfiniteHeroBPData tReJiBP = new InfiniteHeroBPData();
                tReJiBP.heroID = backupID;
                tReJiBP.HPRatio = 10000;
                tReJiBP.SPRatio = 0;
                tReJiBP.IsFight = 0;
                allFriendBPList.Add(tReJiBP);
            }

            sendEndData();
        }
        else
        {
            keepGoing();
        }
    }

    protected override void battleWin()
    {
        // Collects all pending drops before building the same party snapshot as roundWin, then
        // reports.
        Singleton<TreasureManager>.Instance.collectAll();
        allFriendBPList = new List<InfiniteHeroBPData>();

        List<HeroBattlePointData> tPoints = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Friend, false, false);
        friendsBPList = new List<HeroBattlePointData>();

        HeroBattlePointData tPoint;
        foreach (int tID in friendIDList)
                {
                    tPoint = tPoints.Find(delegate(HeroBattlePointData obj)
                    {
                        return obj.heroID == tID;
                    });
                    if (tPoint != null)
                    {
                        friendsBPList.Add(tPoint);

                        InfiniteHeroBPData tFriendBP = new InfiniteHeroBPData();
                        tFriendBP.heroID = tPoint.heroID;
                        tFriendBP.HPRatio = tPoint.topBattlePoint;
                        tFriendBP.SPRatio = tPoint.bottomBattlePoint;
                        tFriendBP.IsFight = 1;
                        allFriendBPList.Add(tFriendBP);
                    }
                    enemiesBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);
        }

        // The same dead and bench entries as in roundWin are added, so a final win and a
        // fifth-wave win report in the same format.
        foreach (int deadID in deadIDs)
        {
            InfiniteHeroBPData tReJiBP = new InfiniteHeroBPData();
            tReJiBP.heroID = deadID;
            tReJiBP.HPRatio = 0;
            tReJiBP.SPRatio = 0;
            tReJiBP.IsFight = 0;
            allFriendBPList.Add(tReJiBP);
        }

        foreach (int backupID in backUpIDs)
        {
            InfiniteHeroBPData tReJiBP = new InfiniteHeroBPData();
            tReJiBP.heroID = backupID;
            tReJiBP.HPRatio = 10000;
            tReJiBP.SPRatio = 0;
            tReJiBP.IsFight = 0;
            allFriendBPList.Add(tReJiBP);
        }

        sendEndData();
    }

    protected override void battleLose()
    {
        // If substitutes remain and time has not run out, the fight is frozen instead of ended.
        // Enemies drop their targets, timers and skills and stand still, until a bench tap in
        // replaceADeadID resumes the fight.
        if (backUpIDs.Count > 0 && !isTimeUp)
        {
            status = BattleLogicState.Stop;

            foreach (Hero h in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Enemy))
            {
                Tools.SetGameObjectLayer(h.gameObject, GameLayer.HeroLayer);
                h.unlockTarget();
                h.clearOffset();
                h.stopPersistentCure();

                h.timeManager.stopTimer();
                h.skillManager.repealCurrentSkill();
                h.actionManager.stand();
                h.stateManager.changeState(HeroStateType.Stay);
            }

        }
        else
        {
            // A real loss discards pending treasure and reports an empty friend list.
            // allFriendBPList is not rebuilt here, so the request carries the list left by
            // startLogic or the last reporting wave.
            Singleton<TreasureManager>.Instance.clearTreasure();
            friendsBPList = new List<HeroBattlePointData>();
            enemiesBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);

            sendEndData();
        }
    }

    #endregion


    #region Events

    private void resetWorld(int pIndex)
    {
        // pIndex + 1 must be a valid road point. The segment from pIndex to pIndex + 1 defines the
        // world front and the rotation given to both group parents.
        Singleton<GameStateManager>.Instance.setWorldFront(roadPoints[pIndex].transform.position, roadPoints[pIndex + 1].transform.position);
        battleMap.friendsParent.position = roadPoints[pIndex].transform.position;
        battleMap.friendsParent.rotation = Singleton<GameStateManager>.Instance.getWorldPositiveQuaternion();
        battleMap.enemiesParent.rotation = Singleton<GameStateManager>.Instance.getWorldPositiveQuaternion();
    }

    private void delayClean()
    {
        // Clears enemies, skills and buffs before switching to the map state, so none of them
        // outlive the battle scene.
        Singleton<HeroManager>.Instance.clearEnemies();
        Singleton<SkillManager>.Instance.clearSkills();
        Singleton<BuffManager>.Instance.clearBuffs();

        Singleton<GameStateManager>.Instance.changeState(GameStateType.InfiniteRoadBattleMapState);
    }

    private void enterMap()
    {
        // Map index is (currentRound - 1) / 5 % maps.Count with integer division. With 3 maps,
        // waves 1 to 5 use map 0, waves 6 to 10 use map 1, and wave 16 gives 15 / 5 = 3 and 3 % 3
        // = 0, so map 0 again.
        roadPoints = battleMap.setMap((currentRound - 1) / 5 % battleMap.maps.Count);

        // Every map is entered at its first road point.
        roadIndex = 0;

        resetWorld(0);

        battleMap.cameraCtrl.transform.position = battleMap.friendsParent.position;

        // First entry creates the party hidden, with a light at each hero. Otherwise the existing
        // survivors are placed again on the new map's first segment.
        if (currentRound == InfiniteRoadCheckData.getCurrent().CurrentWave)
        {
            initFriends();
            foreach (Hero h in Singleton<HeroManager>.Instance.getFriends())
            {
                h.hideSelf(0);
                Instantiate(transferLight, h.transform.position, Quaternion.identity);
            }
            Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Transfer);
        }
        else
        {
            // Clears the transfer flag so that the next finished walk starts a round instead of a
            // teleport.
            startTransfer = false;

            List<int> tAliveIDs = new List<int>();
            foreach (Hero h in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend))
            {
                tAliveIDs.Add(h.property.heroID);
            }
            tAliveIDs.Sort(HeroDataStore.compareHero);

            friendsPos = chooseForHero(
                tAliveIDs, 
                true, 
                true, 
                roadPoints[roadIndex].transform.position,
                roadPoints[roadIndex + 1].transform.position - roadPoints[roadIndex].transform.position);
            for (int i = 0; i < tAliveIDs.Count; i++)
            {
                Hero normalHero = Singleton<HeroManager>.Instance.getFriends().Find(
                delegate(Hero pHero)
                {
                    return pHero.property.heroID == tAliveIDs[i];
                });
                Hero h = Singleton<HeroManager>.Instance.checkShape(normalHero);
                h.transform.position = friendsPos[i % 5];
                h.judgeLine = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(friendsPos[i % 5]);
                Instantiate(transferLight, h.transform.position, Quaternion.identity);
            }
            Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Transfer);
        }

        // The heroes are shown and the fight starts 0.5 seconds later, in delayEnterMap.
        TimedDelayCall.startCalling(
            gameObject,
            0.5f,
            delayEnterMap);
    }

    private void delayEnterMap()
    {
        // On first entry the heroes become visible, the battle starts, and the saved speed is
        // restored from PlayerPrefs under the identity key plus GameSpeedLevel, with Normal as the
        // default.
        if (currentRound == InfiniteRoadCheckData.getCurrent().CurrentWave)
        {
            foreach (Hero h in Singleton<HeroManager>.Instance.getFriends())
            {
                h.showSelf(0);
            }

            startBattle();

            setSpeed(PlayerPrefs.GetInt(Singleton<DataManager>.Instance.getIdentityKey() + PlayerPrefType.GameSpeedLevel.ToString(), (int)SpeedLevelType.Normal));
        } else
        {
            // Otherwise the survivors' formation is recomputed, the heroes are shown, and the next
            // round starts at once.
            List<int> tAliveIDs = new List<int>();
            foreach (Hero h in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend))
            {
                tAliveIDs.Add(h.property.heroID);
            }
            tAliveIDs.Sort(HeroDataStore.compareHero);
            friendsPos = chooseForHero(
                tAliveIDs,
                true,
                true,
                roadPoints[roadIndex].transform.position,
                roadPoints[roadIndex + 1].transform.position - roadPoints[roadIndex].transform.position);
            for (int i = 0; i < tAliveIDs.Count; i++)
            {
                Hero normalHero = Singleton<HeroManager>.Instance.getFriends().Find(
                delegate(Hero pHero)
                {
                    return pHero.property.heroID == tAliveIDs[i];
                });
                Hero h = Singleton<HeroManager>.Instance.checkShape(normalHero);
                h.showSelf(0);
            }
            nextRound();
        }

        // Both paths schedule showGiveUp one second later.
        StartCoroutine("delayShowGiveUp");
    }

    private void keepGoing()
    {
        // Pending drops are collected before the walk. Summoned and shaped units are removed so
        // they do not receive walk paths.
        Singleton<TreasureManager>.Instance.collectAll();

        foreach (Hero h in Singleton<HeroManager>.Instance.getFriends())
        {
            if (h.isSummoned || h.isShaped)
            {
                Singleton<HeroManager>.Instance.removeHero(h.myGroup, h);
            }
        }
        List<int> tAliveIDs = new List<int>();
        foreach (Hero h in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend))
        {
            tAliveIDs.Add(h.property.heroID);
        }
        tAliveIDs.Sort(HeroDataStore.compareHero);
        // Holds one waypoint list per sorted slot, filled while scanning the road ahead.
        Dictionary<int, List<Vector3>> friendWalkPos = new Dictionary<int, List<Vector3>>();
        for (int i = 0; i < tAliveIDs.Count; i++)
        {
            friendWalkPos[i] = new List<Vector3>();
        }

        // The scan starts at roadIndex + 2. The friends parent stays at half scale while waypoints
        // are computed and is set back to one at the end.
        for (int i = roadIndex + 2; i < roadPoints.Count; i++)
        {
            battleMap.friendsParent.localScale = Vector3.one * 0.5f;
            battleMap.friendsParent.position = roadPoints[i].transform.position;
            // Each point faces toward the next one. The last point faces along the segment from
            // the previous point to itself.
            if (i + 1 < roadPoints.Count)
            {
                battleMap.friendsParent.rotation = Quaternion.Euler(0f, UsefulMath.angleAroundAxis(Vector3.right, roadPoints[i + 1].transform.position - roadPoints[i].transform.position, Vector3.up), 0f);
                friendsPos = chooseForHero(
                tAliveIDs,
                true,
                true,
                roadPoints[i].transform.position,
                roadPoints[i + 1].transform.position - roadPoints[i].transform.position);
            }else
            {
                battleMap.friendsParent.rotation = Quaternion.Euler(0f, UsefulMath.angleAroundAxis(Vector3.right, roadPoints[i].transform.position - roadPoints[i-1].transform.position, Vector3.up), 0f);
                friendsPos = chooseForHero(
                tAliveIDs,
                true,
                true,
                roadPoints[i-1].transform.position,
                roadPoints[i].transform.position - roadPoints[i-1].transform.position);
            }
            // Normal points add a waypoint and the scan continues. Fight points add a waypoint,
            // become the new roadIndex and end the scan. Transfer points set startTransfer and the
            // scan continues. Example: from roadIndex 0, Normal at 2 and Fight at 3 give each hero
            // two waypoints and roadIndex 3.
            if (roadPoints[i].pointType == RoadPointType.Normal)
            {
                for (int j = 0; j < tAliveIDs.Count; j++)
                {
                    friendWalkPos[j].Add(friendsPos[j % 5]);
                }
            }
            else if (roadPoints[i].pointType == RoadPointType.Fight)
            {
                for (int j = 0; j < tAliveIDs.Count; j++)
                {
                    friendWalkPos[j].Add(friendsPos[j % 5]);
                }
                roadIndex = i;
                break;
            }
            else if (roadPoints[i].pointType == RoadPointType.Transfer)
            {
                startTransfer = true;
                for (int j = 0; j < tAliveIDs.Count; j++)
                {
                    friendWalkPos[j].Add(friendsPos[j % 5]);
                }
            }
        }

        Hero tHero;
        for (int i = 0; i < tAliveIDs.Count; i++)
        {
            Hero normalHero = Singleton<HeroManager>.Instance.getFriends().Find(
                delegate(Hero pHero)
                {
                    return pHero.property.heroID == tAliveIDs[i];
                });
            tHero = Singleton<HeroManager>.Instance.checkShape(normalHero);
            // A hero is sent walking only if it has waypoints; locatedFinish runs when a hero
            // finishes its walk.
            if (friendWalkPos[i].Count > 0)
            {
                tHero.actionManager.locate(friendWalkPos[i]);
            }
        }

        battleMap.friendsParent.localScale = Vector3.one;
        
    }

    #endregion

    #region BackUp

    /// <summary>
    /// 记录死亡的自动独立英雄id
    /// </summary>
    /// <param name="pIndex"></param>
    private void addADeadID(int pIndex)
    {
        // The bench list opens only when substitutes remain.
        if (backUpIDs.Count > 0)
        {
            battleUI.openBackUpList();
        }

        // pIndex is a position id and is turned into a hero id before being queued.
        int tDeadID = Singleton<HeroManager>.Instance.getHeroByPositionID(pIndex).property.heroID;
        deadIDs.Add(tDeadID);

        Hero normalHero = Singleton<HeroManager>.Instance.getFriends().Find(
                delegate(Hero pHero)
                {
                    return pHero.property.heroID == tDeadID;
                });
        Hero h = Singleton<HeroManager>.Instance.checkShape(normalHero);
        // deadOffset records where the hero fell, relative to the judge line. getOnBackUp uses it
        // to place the substitute.
        h.deadOffset = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(h.transform.position);
        // Removing these handlers stops the dead hero from updating the UI slot or being queued a
        // second time.
        h.getEffectEvent -= checkStates;
        h.hpChangeEvent -= battleUI.heroHpChanged;
        h.mpChangeEvent -= battleUI.heroMpChanged;
        h.dieEvent -= battleUI.heroDeadSign;
        h.vigorousEvent -= battleUI.heroVigorousSign;
        h.dieEvent -= addADeadID;
    }

    /// <summary>
    /// 使用替补英雄
    /// </summary>
    /// <param name="pIndex"></param>
    private void replaceADeadID(int pIndex)
    {
        Debug.Log("pIndex:" + pIndex);
        // Taps are ignored before the fight starts and between rounds or after the battle ends.
        if (
            status == BattleLogicState.RoundFinish || 
            status == BattleLogicState.BattleFinish || 
            status == BattleLogicState.Ready)
        {
            return;
        }

        // A tap while the fight stands stopped (battleLose with substitutes left) starts it again
        // and resumes the timer.
        if (status == BattleLogicState.Stop)
        {
            status = BattleLogicState.Fighting;

            gameTimer.continueCounting();
            changeAllHeroState(HeroStateType.Aid);
        }
        // A tap with no dead hero queued does nothing more than the resume above.
        if (deadIDs.Count <= 0)
        {
            return;
        }

        // The earliest death is replaced first. The bench list closes when the queue empties.
        int tDeadID = deadIDs[0]; //英雄Id,不是位置id
        deadIDs.RemoveAt(0);
        if (deadIDs.Count <= 0)
        {
            battleUI.closeBackUpList();
        }

        // Time.timeScale is set back to gameSpeed before the swap.
        Time.timeScale = gameSpeed;

        getOnBackUp(pIndex, tDeadID);
    }

    /// <summary>
    /// 换人操作
    /// </summary>
    /// <param name="pBackUpIndex">替补点击索引</param>
    /// <param name="pDeadID">死亡英雄ID</param>
    private void getOnBackUp(int pBackUpIndex, int pDeadID)
    {
        Debug.Log("pBackUpIndex:" + pBackUpIndex + "pIndex:" + pDeadID);
        Singleton<SoundManager>.Instance.playBackgroundMusic();

        Hero normalHero = Singleton<HeroManager>.Instance.getFriends().Find(
                delegate(Hero pHero)
                {
                    return pHero.property.heroID == pDeadID;
                });
        Hero h = Singleton<HeroManager>.Instance.checkShape(normalHero);
        // The dead hero's slot is cleared in the UI, and its position id is set to -1 so it no
        // longer maps to a slot.
        battleUI.setHeroNull(h.property.heroPositionID, true);

        h.property.heroPositionID = -1;

        // The spawn point is behind the friendly group, shifted sideways by deadOffset and two
        // units back along the friendly forward. With no friends left in battle, it is measured
        // from the enemy front instead.
        Vector3 pointPos = Singleton<HeroManager>.Instance.getBackOfGroup(HeroGroup.Friend) + (Singleton<GameStateManager>.Instance.getWorldRight() * h.deadOffset - Singleton<HeroManager>.Instance.getHeroForwardOfGroup(HeroGroup.Friend) * 2);
        if (Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend).Count <= 0)
        {
            pointPos = Singleton<HeroManager>.Instance.getFrontOfGroup(HeroGroup.Enemy) + (Singleton<GameStateManager>.Instance.getWorldRight() * h.deadOffset - Singleton<HeroManager>.Instance.getHeroForwardOfGroup(HeroGroup.Friend) * 2);
        }

        // pBackUpIndex is the index in the bench list that was tapped. The list is refreshed so
        // the UI matches backUpIDs again.
        int tNewHeroID = backUpIDs[pBackUpIndex];
        backUpIDs.RemoveAt(pBackUpIndex);
        if (backUpIDs.Count <= 0)
        {
            battleUI.closeBackUpList();
        }
        battleUI.refreshBackUpList(backUpIDs);

        // The substitute is configured from its hero card; unlike initFriends, no saved HP or MP
        // ratio is applied.
        HeroCardUnitData data = HeroCardData.getHeroCardUnitData(tNewHeroID);
        HeroMetadata metadata = HeroDataStore.getDataByHeroID(tNewHeroID);
        Hero tNewHero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Friend, HeroDataStore.getModelIdOfAvatarIndex(metadata, data.heroBaseData.avatarIndex));
        tNewHero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(tNewHero.myGroup);
        tNewHero.transform.position = pointPos;
        tNewHero.configHero(HeroPropertyConfig.configFromHeroCard(data), false);
        tNewHero.isAuto = isAuto;
        tNewHero.isFocusable = true;

        // The party list swaps the dead id for the new one and is sorted again. Position ids are
        // then reassigned in sorted order, so slot indices stay 0 to 4 without gaps.
        friendIDList.Remove(pDeadID);
        friendIDList.Add(tNewHeroID);
        friendIDList.Sort(HeroDataStore.compareHero);

        for (int i = 0; i < friendIDList.Count; i++)
        {
            Hero normalHero1 = Singleton<HeroManager>.Instance.getFriends().Find(
            delegate(Hero pHero)
            {
                return pHero.property.heroID == friendIDList[i];
            });
            Hero tHero = Singleton<HeroManager>.Instance.checkShape(normalHero1);
            tHero.property.heroPositionID = i;
        }

        // Every slot is redrawn, because the sort can shift other heroes to new slots.
        for (int i = 0; i < friendIDList.Count; i++)
        {
            Hero normalHero1 = Singleton<HeroManager>.Instance.getFriends().Find(
            delegate(Hero pHero)
            {
                return pHero.property.heroID == friendIDList[i];
            });
            Hero h1 = Singleton<HeroManager>.Instance.checkShape(normalHero1);
            HeroCardUnitData tData = HeroCardData.getHeroCardUnitData(h1.property.heroID);
            HeroMetadata tMetadata = HeroDataStore.getDataByHeroID(h1.property.heroID);
            int tInDex = tData == null ? 0 : tData.heroBaseData.avatarIndex;
            battleUI.setHeroIcon(i,
                HeroDataStore.getIconOfAvatarIndex(tMetadata, tInDex),
                h1.property.heroStar,
                h1.property.heroQuality,
                h1.property.heroLevel);
            battleUI.setHeroNull(i, false);
            battleUI.heroHpChanged(i);
            battleUI.heroMpChanged(i);
            battleUI.heroVigorousSign(i);
            battleUI.heroDeadSign(i);
        }

        // The substitute gets the same subscriptions as a starting hero, so it too can die, be
        // queued and walk.
        tNewHero.getEffectEvent += checkStates;
        tNewHero.hpChangeEvent += battleUI.heroHpChanged;
        tNewHero.mpChangeEvent += battleUI.heroMpChanged;
        tNewHero.dieEvent += battleUI.heroDeadSign;
        tNewHero.vigorousEvent += battleUI.heroVigorousSign;
        tNewHero.dieEvent += addADeadID;
        tNewHero.locatedEvent += locatedFinish;

        // The substitute appears after a short delay.
        StartCoroutine(delayGetOn(tNewHero));
    }

    protected IEnumerator delayGetOn(Hero pHero)
    {
        // The hero stays inactive for 0.5 seconds, then a light and sound play, and it appears 0.5
        // seconds later in the Aid state.
        pHero.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Instantiate(transferLight, pHero.transform.position, Quaternion.identity);
        Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Transfer);
        yield return new WaitForSeconds(0.5f);
        pHero.gameObject.SetActive(true);
        pHero.stateManager.changeState(HeroStateType.Aid);

        // If hasShower is true, the new hero is paused.
        if (Singleton<HeroManager>.Instance.hasShower())
        {
            pHero.timeManager.pauseHero();
        }
        pHero.notifyEffect();
    }

    #endregion

    #region Protocol

    private void sendStartData()
    {
        // Records the request type before sending, so an error can resend the same request. The
        // wait dialog stays open until a reply or error handler closes it.
        currentProtocol = CMDs.INFINITEROAD_START;
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait, new object[] { });
        InfiniteRoadStartData.requestInfiniteRoadStartData();
    }

    private void startDataBack(params object[] arg1)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        InfiniteRoadStartData data = Singleton<DataManager>.Instance.getData<InfiniteRoadStartData>();

        // The formation view is swapped for the bench list. Bench taps are wired to replaceADeadID
        // before the battle is built.
        battleUI.closeFormation();
        battleUI.showBackUpList(true);
        battleUI.refreshBackUpList(backUpIDs);
        battleUI.tapBackUpHeroEvent += replaceADeadID;

        initBattle();
    }

    IEnumerator delayShowGiveUp()
    {
        // A one-second delay before checking whether the player may keep fighting.
        yield return new WaitForSeconds(1);
        showGiveUp();
    }

    private void showGiveUp()
    {
        InfiniteRoadStartData data = Singleton<DataManager>.Instance.getData<InfiniteRoadStartData>();
        // When the start data says the party cannot fight, every hero waits and a dialog shows
        // needBP in yellow and totalBP in red.
        if (!data.ableToFight)
        {
            changeAllHeroState(HeroStateType.Wait);

            DlgTipsYesNo pWindow = (DlgTipsYesNo)Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo,
            new object[]{
            new DlgYesNoUIData(
            giveUpEvent,
            Localization.Get("InfiniteRoad_GiveUpTitle"), 
            string.Format(Localization.Get("InfiniteRoad_GiveUpContent"), Tools.ChangeColor(data.needBP.ToString(), TextColor.Yellow), Tools.ChangeColor(data.totalBP.ToString(), TextColor.Red)),
            DlgYesNoType.Confirm)});
        }

    }

    private void giveUpEvent(int pFlag)
    {
        // Only flag 1 leaves; any other flag returns without doing anything.
        if (pFlag == 1)
        {
            returnToWorld();
        }
    }

    private void sendEndData()
    {
        currentProtocol = CMDs.INFINITEROAD_END;
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait, new object[] { });

        // The request carries the wave, the constant 1, winStar, the server's randomSeed, the real
        // time used and the three point lists.
        InfiniteRoadEndData.requestInfiniteRoadEndData(
            currentRound,
            1,
            winStar, 
            Singleton<DataManager>.Instance.getData<InfiniteRoadStartData>().randomSeed,
            realTimeUsed,
            friendsBPList,
            enemiesBPList,
            allFriendBPList);

        // The local hero data is updated as soon as the request is sent, before any reply, so a
        // retry sends the same lists.
        InfiniteRoadCheckData.updateHeroListData(allFriendBPList);
    }

    private void endDataBack(params object[] arg1)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        InfiniteRoadEndData data = Singleton<DataManager>.Instance.getData<InfiniteRoadEndData>();
        // Rewards are added to the running total and also shown for this wave alone.
        totalRewards.AddRange(data.rewardItems);

        battleUI.gameObject.SetActive(false);
        TimeCrackTurnAccoutUIData tData = new TimeCrackTurnAccoutUIData();
        // The final pass is flagged when the wave equals 100, the round count set in getReady.
        tData.bFinalPass = currentRound == 100;
        tData.bPass = data.hasPassed;
        tData.WaveRewardList.AddRange(data.rewardItems);
        TimeCrackTurnAccount win = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.TimeCrackTurnAccount, new object[] { tData }) as TimeCrackTurnAccount;
        // Exit returns to the world. Go on shows the battle UI again and walks to the next fight.
        win.exitEvent += returnToWorld;
        win.goOnEvent += turnRewardGoOnHandler;
    }

    void turnRewardGoOnHandler()
    {
        battleUI.gameObject.SetActive(true);
        keepGoing();
    }

    private void infiniteDataError(params object[] arg1)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        // Offers a retry or a give-up after a failed request of either kind.
        UIWindow pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new object[]{
            new DlgYesNoUIData(chooseResult, 
                Localization.Get("Stage_NetError"),
                Localization.Get("Stage_ResendWin"),
                DlgYesNoType.YesNo,
                Localization.Get("Stage_Retry"),
                Localization.Get("Stage_GiveUp"))});
    }

    private void chooseResult(int pResult)
    {
        // Result 0 means give up. Any other result resends the request named by currentProtocol;
        // if no request was ever sent, nothing happens.
        if (pResult == 0)
        {
            returnToWorld();
        }
        else
        {
            if (currentProtocol == CMDs.INFINITEROAD_START)
            {
                sendStartData();
            }
            else if (currentProtocol == CMDs.INFINITEROAD_END)
            {
                sendEndData();
            }
        }
    }

    #endregion
}
