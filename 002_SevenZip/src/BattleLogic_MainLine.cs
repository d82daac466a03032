/*
 * Runs one main-line stage battle from the server start request to the server result report.
 * startLogic stores the formation and sends the start request; the MainLineStart event then calls
 * startDataBack, which prepares UI, camera, skills, music, scene offset and drops once before
 * handing over to the base initBattle. Each round builds its enemy wave from the shared
 * fightMetadata by currentRound, then may show a dialogue and spawn friendly aid and enemy assault
 * guests. Every dialogue pauses all animation until its end handler resumes it, and
 * conversationEnd decides what comes next from status. The result request registers its reply
 * handlers first and removes them in whichever handler fires, with a retry dialog on error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//主线战斗逻辑类
public class BattleLogic_MainLine : BattleLogic
{
    /// <summary>
    /// Same list object the caller passed to startLogic, so the in-place sort in getReady also
    /// reorders the caller's list; index i in this list is the UI slot and position slot in
    /// initFriends.
    /// </summary>
    List<int> friendIDList;				 //我方ID队列
    /// <summary>
    /// Rebuilt from scratch by generateOneWave for the current round, so it only ever holds one
    /// wave.
    /// </summary>
    List<BattleMonster> enemyIDList;				 //敌方ID队列
    /// <summary>
    /// Set by countWinStar in battleWin and to 0 in battleLose, then sent with the result request.
    /// </summary>
    int winStar;				 //胜利时的星数
    /// <summary>
    /// Starts true and is recomputed only in getReady when stage level data exists, so a stage with
    /// no level record always allows auto.
    /// </summary>
    bool canAuto = true;
    /// <summary>
    /// Once set, any later MainLineStart reply on this instance returns early instead of setting
    /// the battle up a second time.
    /// </summary>
    bool isReady;				 //是否已进入战斗准备状态（收到服务器数据）
    /// <summary>
    /// Prefab spawned at each aid or assault hero's position by the two delayed entry coroutines.
    /// </summary>
    GameObject transferLight;

    //------------【初始化】------------//
    //加载资源并注册监听
    void Start()
    {
        // Loaded once here and reused for every guest entry effect.
        transferLight = (GameObject)Resources.Load("GameUnits/Heroes/Others/TransferLight");

        //添加事件监听
        AddEventHandler(BattleEvent.MainLineStart.ToString(), startDataBack);
    }
    /// <summary>
    /// Removes the handler added in Start so the event stops calling into this component after it
    /// is destroyed.
    /// </summary>
    void OnDestroy()
    {
        //移除事件监听
        RemoveEventHandler(BattleEvent.MainLineStart.ToString(), startDataBack);
    }

    //------------【请求开战】------------//
    //开始战斗
    public override void startLogic(List<int> pFormationIDs)
    {
        // Stored by reference, not copied; getReady later sorts this same list.
        friendIDList = pFormationIDs;
        // Opens the wait dialog before the request; startDataBack closes it.
        sendStartData();
    }
    //1.开战指令
    void sendStartData()
    {
        //打开开始请求动画
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        //发送开始指令
        BattleStartData.requestBattleStartData(GameCore.singleTon().fightMetadata.chapterID, friendIDList);
    }
    //2.开战数据返回
    void startDataBack(params object[] arg1)
    {
        //关闭开始请求动画
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        //数据回复前不允许开启战斗
        if (isReady)
        {
            // The wait dialog is closed before this early return, so a duplicate reply still
            // clears it.
            return;
        }
        isReady = true;
        //获取本次战斗必须信息
        getReady();
        //关闭我方UI
        battleUI.closeFormation();
        //掉落信息初始化
        Singleton<TreasureManager>.Instance.fillNormalDrops(Singleton<DataManager>.Instance.getData<BattleStartData>().normalDrops);
        // Both drop lists come from the BattleStartData held by DataManager, the same entry whose
        // randomSeed is later sent with the result.
        Singleton<TreasureManager>.Instance.fillBossDrops(Singleton<DataManager>.Instance.getData<BattleStartData>().bossDrops);
        // Reset here; startBattle sets it again for each round.
        Singleton<TreasureManager>.Instance.isLastRound = false;
        //开战
        initBattle();
    }
    //获取战斗必须信息
    void getReady()
    {
        //设置战斗界面所用图片等信息
        battleUI.getUIReady(friendIDList);
        //摄像机初始化
        battleMap.cameraCtrl.transform.position = battleMap.friendsParent.position;
        //预加载我方技能
        foreach (int heroUnitDataID in friendIDList)
        {
            // Each formation ID is looked up as a hero card so its skills are loaded before the
            // first round.
            HeroCardUnitData heroUnitData = HeroCardData.getHeroCardUnitData(heroUnitDataID);
            preloadSkillOfHero(heroUnitData);
        }
        //战斗大回合数为传入回合数
        battleRoundCount = GameCore.singleTon().fightMetadata.stagesNumber;
        //战斗状态设置为手动
        isAuto = false;
        //打开“暂停”标记
        battleUI.showPause(!GameCore.singleTon().isGuideOn);
        
        //关卡自动挂机开启检查
        StageData stageData = Singleton<DataManager>.Instance.getData <StageData>();
        // A null result means no record for this level, and canAuto then keeps its current value.
        StageLevelData stageLevelData = stageData.getLevelDataWithSplit(GameCore.singleTon().fightMetadata.belongLevel);
        if (stageLevelData != null)
        {
            // Example: rating 0 with a VIP level below vipLevelAuto gives false; any rating above
            // 0 enables auto whatever the VIP level.
            canAuto = (stageLevelData.rating > 0 || PlayerDetailData.getCurrent().vipLevel >= ConstDataStore.getDefault().vipLevelAuto);
        }
        
        //设置战斗中背景音乐
        normalMusic = BackgroundMusicType.BattleNormal;
        //如果是boss战，将场景后移，并设置背景音乐
        if (GameCore.singleTon().fightMetadata.ifBoss == 1)
        {
            // Boss fights keep the scene at the origin; bossMusic is only played later by checkAid
            // on the last round of a boss fight.
            bossMusic = BackgroundMusicType.BattleBoss;
            if (battleMap.sceneTrans != null)
            {
                battleMap.sceneTrans.position = Vector3.zero;
            }
        }
        else
        {
            // Non-boss fights push the scene 8 units along the world front direction.
            bossMusic = BackgroundMusicType.BattleElite;
            if (battleMap.sceneTrans != null)
            {
                battleMap.sceneTrans.position = Singleton<GameStateManager>.Instance.getWorldFront() * 8f;
            }
        }

        //我方ID排序
        friendIDList.Sort(HeroDataStore.compareHero);
    }
    //预加载所有回合的怪物模型及技能
    public override void preload()
    {
        // Always walks three rounds whatever battleRoundCount is, so every stagesN and stagesNBoss
        // array must be non-null, since foreach over a null array throws.
        BattleFightMetadata fightData = GameCore.singleTon().fightMetadata;
        int[] monsterIDs = null;
        int[] bossIDs = null;
        for (int round = 0; round < 3; round++)
        {
            if (round == 0)
            {
                monsterIDs = fightData.stages1;
                bossIDs = fightData.stages1Boss;
            }
            else if (round == 1)
            {
                monsterIDs = fightData.stages2;
                bossIDs = fightData.stages2Boss;
            }
            else if (round == 2)
            {
                monsterIDs = fightData.stages3;
                bossIDs = fightData.stages3Boss;
            }
            foreach (int monsterID in monsterIDs)
            {
                MonsterMetadata pMonsterMetadata = MonsterDataStore.getDataByID(monsterID);
                HeroMetadata pHeroMetadata = HeroDataStore.getDataByHeroID(pMonsterMetadata.heroID);
                // Uses avatar index 0, the same model index initEnemies creates, so the preloaded
                // model is the one spawned.
                ResourceLoader.loadHeroModelForBattle(HeroDataStore.getModelIdOfAvatarIndex(pHeroMetadata, 0), true);
                preloadSkillOfMonster(pMonsterMetadata);
            }
            foreach (int bossID in bossIDs)
            {
                MonsterMetadata pBossMetadata = MonsterDataStore.getDataByID(bossID);
                HeroMetadata pHeroMetadata = HeroDataStore.getDataByHeroID(pBossMetadata.heroID);
                ResourceLoader.loadHeroModelForBattle(HeroDataStore.getModelIdOfAvatarIndex(pHeroMetadata, 0), true);
                preloadSkillOfMonster(pBossMetadata);
            }
        }
        // Loaded once after all rounds, outside the round loop.
        Singleton<PreloadManager>.Instance.preloadOne("GameUnits/Treasures/Chest", 15);
    }
    //自动挂机切换
    public override void setAuto()
    {
        // When auto is locked, a tip shows the required VIP level formatted into the localized
        // text and isAuto is left unchanged.
        if (!canAuto)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, string.Format(Localization.Get("Stage_Auto_OpenTips"), ConstDataStore.getDefault().vipLevelAuto));
            return;
        }
        isAuto = !isAuto;
        battleUI.setAutoSign(isAuto, false);
        //开启自动挂机时若已显示进入下一回合，直接进入下一回合
        if (isAuto && isNextShowed)
        {
            // Only switching auto on skips a waiting next-round prompt; switching it off leaves
            // the prompt for the player.
            nextRound();
        }
        List<Hero> allHeroes = Singleton<HeroManager>.Instance.getAllHeroes();
        foreach (Hero hero in allHeroes)
        {
            // Dead heroes are skipped, so only living heroes from getAllHeroes receive the new
            // auto flag.
            if (hero.stateManager.curStateType != HeroStateType.Dead)
            {
                hero.setAuto(isAuto);
            }
        }
    }

    //战前对话
    protected override void startBattle()
    {
        // Base setup runs first so currentRound is the round being started. Example: with
        // battleRoundCount 3, only round 3 marks the last round.
        base.startBattle();

        //设置是否是最终回合
        Singleton<TreasureManager>.Instance.isLastRound = (currentRound == battleRoundCount);

        //对话开始
        TimedDelayCall.startCalling(this.gameObject, 2f, showConversation);
    }
    /// <summary>
    /// Called 2 seconds after startBattle. With no start dialogue the aid and assault guests enter
    /// at once; otherwise conversationEnd brings them in after the dialogue closes.
    /// </summary>
    void showConversation()
    {
        // true selects the round's start dialogue list rather than its end list.
        bool isShowed = checkConversation(true);

        //没有对话，怪物援助
        if (!isShowed)
        {
            checkAid();

            //没有对话，超魂加入
            checkAssault();
        }
    }
    //0.检查是否存在对话
    bool checkConversation(bool pIsStart)
    {
        //已经胜利过一次不会再有战前对话。
        StageData stageData = Singleton<DataManager>.Instance.getData<StageData>();
        // This early return ignores pIsStart, so a cleared stage skips both start and end
        // dialogues.
        StageLevelData stageLevelData = stageData.getLevelDataWithSplit(GameCore.singleTon().fightMetadata.belongLevel);
        if (stageLevelData != null && stageLevelData.rating > 0)
        {
            return false;
        }
        // If currentRound is not 1, 2 or 3 this one-element default is kept, so isShowed is true
        // and that array is shown.
        int[] dIDs = new int[] { 1 };
        if (currentRound == 1)
        {
            // pIsStart picks the start list or the end list of the same round.
            dIDs = pIsStart ? GameCore.singleTon().fightMetadata.stages1DialogueID : GameCore.singleTon().fightMetadata.stages1DialogueOverID;
        }
        else if (currentRound == 2)
        {
            dIDs = pIsStart ? GameCore.singleTon().fightMetadata.stages2DialogueID : GameCore.singleTon().fightMetadata.stages2DialogueOverID;
        }
        else if (currentRound == 3)
        {
            dIDs = pIsStart ? GameCore.singleTon().fightMetadata.stages3DialogueID : GameCore.singleTon().fightMetadata.stages3DialogueOverID;
        }
        //有对话
        bool isShowed = (dIDs != null && dIDs.Length > 0);
        //开始对话
        if (isShowed)
        {
            // The dialogue is shown first, then conversationStart adds the end listener and pauses
            // everything.
            battleUI.showConversation(dIDs);
            conversationStart();
        }
        return isShowed;
    }
    //对话开始
    void conversationStart()
    {
        //对话结束监听
        battleUI.conversationEndEvent += conversationEnd;
        //暂停所有动画
        pauseAll();
    }
    //对话结束
    void conversationEnd()
    {
        //移除对话结束监听
        battleUI.conversationEndEvent -= conversationEnd;
        //恢复所有动画
        resumeAll();

        //检查回合或战斗是否已结束
        if (status == BattleLogicState.RoundFinish)
        {
            // status tells which path opened the dialogue: a finished round continues like
            // roundWin's no-dialogue branch, a finished battle reports the win like battleWin's,
            // and anything else is a start dialogue, so the guests enter now.
            toNext();
        }
        else if (status == BattleLogicState.BattleFinish)
        {
            sendWinData();
        }
        else
        {
            checkAid();
            checkAssault();
        }
    }

    //3.怪物援助检测
    bool checkAid()
    {
        //最后一回合的boss战播放boss音乐（神话、异界剧情除外）
        if (currentRound == battleRoundCount && GameCore.singleTon().fightMetadata.ifBoss == 1)
        {
            // levelData must be non-null here because setMap is read directly.
            BattleLevelMetadata levelData = BattleLevelDataStore.getLevelMetadataWithId(GameCore.singleTon().fightMetadata.belongLevel);
            if (levelData.setMap < 33)
            {
                // Maps with setMap 33 or above, the myth and other-world ranges used in
                // initFriends, keep their own music.
                Singleton<SoundManager>.Instance.playBackgroundMusic(bossMusic);
            }
        }

        // The boss music check above runs even when this stage has no aid data.
        BattleAidMetadata pAidData = BattleAidDataStore.getDataByFightID(GameCore.singleTon().fightMetadata.chapterID);
        if (pAidData == null)
        {
            return false;
        }
        int[] heroIDs = null;
        if (currentRound == 1)
        {
            heroIDs = pAidData.stage1HeroList;
        }
        else if (currentRound == 2)
        {
            heroIDs = pAidData.stage2HeroList;
        }
        else if (currentRound == 3)
        {
            heroIDs = pAidData.stage3HeroList;
        }
        if (heroIDs == null)
        {
            return false;
        }
        foreach (int heroID in heroIDs)
        {
            MonsterMetadata pMonsterMetadata = MonsterDataStore.getDataByID(heroID);
            // Aid guests join the friendly group and use the avatar index from the monster record,
            // unlike initEnemies which always uses 0.
            Hero hero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Friend, HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(pMonsterMetadata.heroID), pMonsterMetadata.avatarIndex));
            hero.configHero(HeroPropertyConfig.configFromMonster(pMonsterMetadata));
            // AI-driven and not selectable by the player.
            hero.isAuto = true;
            hero.isFocusable = false;
            //设置为客串武将
            hero.isGuest = true;
            //补助时触发状态检查
            hero.getEffectEvent += checkStates;
            //出现位置
            Vector3 showPos = Singleton<HeroManager>.Instance.getBackOfGroup(HeroGroup.Friend) - Singleton<GameStateManager>.Instance.getWorldFront() * 2f;
            // Spawn point is 2 units behind the friendly back line, shifted sideways by a random
            // amount. Example: a Range result of -3.5 puts the hero 3.5 units to the left of that
            // point.
            Vector3 birthPos = showPos + Singleton<GameStateManager>.Instance.getWorldRight() * Random.Range(-3.5f, 3.5f);
            hero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(hero.myGroup);
            hero.transform.position = birthPos;
            // Each spawned hero runs its own entry coroutine, and each coroutine ends by calling
            // showAidConversation.
            StartCoroutine(delayGetOnAid(hero));
        }
        return true;
    }
    //3.1播放怪物援助对话
    void showAidConversation()
    {
        // Looked up again by chapterID because checkAid keeps no reference to its data.
        BattleAidMetadata pAidData = BattleAidDataStore.getDataByFightID(GameCore.singleTon().fightMetadata.chapterID);
        if (pAidData == null)
        {
            return;
        }
        int[] dIDs = null;
        if (currentRound == 1)
        {
            dIDs = pAidData.stage1AdditionDialogueList;
        }
        else if (currentRound == 2)
        {
            dIDs = pAidData.stage2AdditionDialogueList;
        }
        else if (currentRound == 3)
        {
            dIDs = pAidData.stage3AdditionDialogueList;
        }

        if (dIDs != null && dIDs.Length > 0)
        {
            battleUI.showConversation(dIDs);
            // The end listener is added after the dialogue is shown; aidConversationEnd removes it
            // and resumes animation.
            aidConversationStart();
        }
    }
    //对话开始
    void aidConversationStart()
    {
        //对话结束监听
        battleUI.conversationEndEvent += aidConversationEnd;
        //暂停所有动画
        pauseAll();
    }
    //对话结束
    void aidConversationEnd()
    {
        //移除对话结束监听
        battleUI.conversationEndEvent -= aidConversationEnd;
        //恢复所有动画
        resumeAll();
    }
    //3.2延迟出场
    protected IEnumerator delayGetOnAid(Hero pHero)
    {
        // Hero is hidden while the transfer light and sound play, shown after 0.3 seconds in the
        // Aid state, and the dialogue follows 0.5 seconds later, 0.8 seconds after entry began.
        pHero.gameObject.SetActive(false);
        Instantiate(transferLight, pHero.transform.position, Quaternion.identity);
        Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Transfer);
        yield return new WaitForSeconds(0.3f);
        pHero.gameObject.SetActive(true);
        pHero.stateManager.changeState(HeroStateType.Aid);
        yield return new WaitForSeconds(0.5f);
        //3.3播放对话
        showAidConversation();
    }

    //4.超魂怪援助检测
    bool checkAssault()
    {
        // Same flow as checkAid, but the guests join the enemy group.
        BattleAssaultMetadata pAidData = BattleAssaultDataStore.getData(GameCore.singleTon().fightMetadata.chapterID);
        if (pAidData == null)
        {
            return false;
        }
        int[] heroIDs = null;
        if (currentRound == 1)
        {
            heroIDs = pAidData.stage1HeroList;
        }
        else if (currentRound == 2)
        {
            heroIDs = pAidData.stage2HeroList;
        }
        else if (currentRound == 3)
        {
            heroIDs = pAidData.stage3HeroList;
        }
        if (heroIDs == null)
        {
            return false;
        }
        foreach (int heroID in heroIDs)
        {
            MonsterMetadata pMonsterMetadata = MonsterDataStore.getDataByID(heroID);
            // Assault guests are created in the Enemy group from the monster record's avatar
            // index.
            Hero hero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Enemy, HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(pMonsterMetadata.heroID), pMonsterMetadata.avatarIndex));
            hero.configHero(HeroPropertyConfig.configFromMonster(pMonsterMetadata));
            hero.isAuto = true;
            hero.isFocusable = false;
            //设置为客串武将
            hero.isGuest = true;
            //补助时触发状态检查
            hero.getEffectEvent += checkStates;
            //出现位置
            Vector3 showPos = Singleton<HeroManager>.Instance.getBackOfGroup(HeroGroup.Enemy) + Singleton<GameStateManager>.Instance.getWorldFront() * 2f;
            // Spawn point is 2 units beyond the enemy back line along the world front, then
            // shifted randomly up to 3.5 units either side.
            Vector3 birthPos = showPos + Singleton<GameStateManager>.Instance.getWorldRight() * Random.Range(-3.5f, 3.5f);
            hero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(hero.myGroup);
            hero.transform.position = birthPos;
            // Each assault hero ends its entry by calling showAssaultConversation.
            StartCoroutine(delayGetOnAssault(hero));
        }
        return true;
    }
    //4.1播放对话
    void showAssaultConversation()
    {
        // Data is read again by chapterID, as in showAidConversation.
        BattleAssaultMetadata pAidData = BattleAssaultDataStore.getData(GameCore.singleTon().fightMetadata.chapterID);
        if (pAidData == null)
        {
            return;
        }
        int[] dIDs = null;
        if (currentRound == 1)
        {
            dIDs = pAidData.stage1AdditionDialogueList;
        }
        else if (currentRound == 2)
        {
            dIDs = pAidData.stage2AdditionDialogueList;
        }
        else if (currentRound == 3)
        {
            dIDs = pAidData.stage3AdditionDialogueList;
        }

        if (dIDs != null && dIDs.Length > 0)
        {
            battleUI.showConversation(dIDs);
            assaultConversationStart();
        }
    }
    //对话开始
    void assaultConversationStart()
    {
        //对话结束监听
        battleUI.conversationEndEvent += assaultConversationEnd;
        //暂停所有动画
        pauseAll();
    }
    //对话结束
    void assaultConversationEnd()
    {
        //移除对话结束监听
        battleUI.conversationEndEvent -= assaultConversationEnd;
        //恢复所有动画
        resumeAll();
    }
    //4.2延迟出场
    protected IEnumerator delayGetOnAssault(Hero pHero)
    {
        // Same 0.3 plus 0.5 second timing as delayGetOnAid, and the hero also enters in the Aid
        // state.
        pHero.gameObject.SetActive(false);
        Instantiate(transferLight, pHero.transform.position, Quaternion.identity);
        Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Transfer);
        yield return new WaitForSeconds(0.3f);
        pHero.gameObject.SetActive(true);
        pHero.stateManager.changeState(HeroStateType.Aid);
        yield return new WaitForSeconds(0.5f);
        //4.3播放对话
        showAssaultConversation();
    }

    //------------【开始战斗】------------//
    //初始化我方队员
    protected override void initFriends()
    {
        //初始化我方位置
        friendsPos = chooseForHero(friendIDList, true);
        // friendsPos is chosen from the sorted list, so slot i matches UI slot i; i % 5 wraps, so
        // a sixth hero would share slot 0.
        for (int i = 0; i < friendIDList.Count; i++)
        {
            HeroCardUnitData pUnitData = HeroCardData.getHeroCardUnitData(friendIDList[i]);
            HeroMetadata pHeroMetadata = HeroDataStore.getDataByHeroID(friendIDList[i]);
            // The model comes from the card's chosen avatar index.
            Hero hero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Friend, HeroDataStore.getModelIdOfAvatarIndex(pHeroMetadata, pUnitData.heroBaseData.avatarIndex));
            hero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(hero.myGroup);
            hero.transform.position = friendsPos[i % 5];
            hero.configHero(HeroPropertyConfig.configFromHeroCard(pUnitData));
            // The judge line is derived from the same slot position the hero stands on.
            hero.judgeLine = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(friendsPos[i % 5]);
            // Player heroes start manual and focusable; setAuto switches them later.
            hero.isAuto = false;
            hero.isFocusable = true;

            hero.getEffectEvent += checkStates;//武将出手必须触发检查Buff，因为可能在Buff效果结束时清除Buff的检查
            hero.hpChangeEvent += battleUI.heroHpChanged;
            hero.mpChangeEvent += battleUI.heroMpChanged;
            hero.dieEvent += battleUI.heroDeadSign;
            hero.vigorousEvent += battleUI.heroVigorousSign;
            // Guide handlers are added only while the guide runs; heroDead has no body.
            if (GameCore.singleTon().isGuideOn)
            {
                hero.vigorousEvent += heroVigorous;
                hero.dieEvent += heroDead;
            }

            // Calling the same UI handlers directly with slot i draws the starting icon, HP, MP,
            // death and vigorous state before any event fires.
            battleUI.setHeroIcon(i, HeroDataStore.getIconOfAvatarIndex(pHeroMetadata, pUnitData.heroBaseData.avatarIndex), hero.property.heroStar, hero.property.heroQuality, hero.property.heroLevel);
            battleUI.setHeroNull(i, false);
            battleUI.heroHpChanged(i);
            battleUI.heroMpChanged(i);
            battleUI.heroDeadSign(i);
            battleUI.heroVigorousSign(i);

            // setMap ranges choose the extra buff set: 33 to 35 Ancient, 36 to 37 Transfer,
            // everything else MainLine. Example: setMap 36 gets the Transfer buffs.
            BattleLevelMetadata levelData = BattleLevelDataStore.getLevelMetadataWithId(GameCore.singleTon().fightMetadata.belongLevel);
            //神话剧情额外buff
            if (levelData.setMap >= 33 && levelData.setMap <= 35)
            {
                List<int> buffList = SocialityTechnologyData.GetBuffList(TechnologyBuffBattleType.Ancient);
                foreach (var item in buffList)
                {
                    hero.buffManager.addABuff(item);
                }
            }
            //异界剧情额外buff
            else if (levelData.setMap >= 36 && levelData.setMap <= 37)
            {
                List<int> buffList = SocialityTechnologyData.GetBuffList(TechnologyBuffBattleType.Transfer);
                foreach (var item in buffList)
                {
                    hero.buffManager.addABuff(item);
                }
            }
            else
            {
                List<int> buffList = SocialityTechnologyData.GetBuffList(TechnologyBuffBattleType.MainLine);
                foreach (var item in buffList)
                {
                    hero.buffManager.addABuff(item);
                }
            }
        }
    }
    //初始化敌方队员
    protected override void initEnemies()
    {
        //生成敌方队员ID队列
        generateOneWave(GameCore.singleTon().fightMetadata);

        //初始化敌方位置
        enemiesPos = chooseForMonster(enemyIDList);
        // Enemy index i matches the sorted enemyIDList, so position i % 5 follows the order from
        // compareMonster.
        for (int i = 0; i < enemyIDList.Count; i++)
        {
            BattleMonster pEnemyData = enemyIDList[i];
            MonsterMetadata pMonsterMetadata = MonsterDataStore.getDataByID(pEnemyData.monsterID);
            // Always avatar index 0, matching what preload loaded.
            Hero hero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Enemy, HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(pMonsterMetadata.heroID), 0));
            hero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(hero.myGroup);
            hero.transform.position = enemiesPos[i % 5];
            hero.configHero(HeroPropertyConfig.configFromMonster(pMonsterMetadata));
            hero.isAuto = true;
            hero.isFocusable = false;

            // Boss marking comes from whether the entry came from the boss array in
            // generateOneWave.
            hero.markBoss(pEnemyData.isBoss);
            hero.getEffectEvent += checkStates;
            //必须加在显示界血条之前
            foreach (int buffID in pEnemyData.buffList)
            {
                // buffList is whichever buff array generateOneWave assigned, so it must be
                // non-null for the foreach.
                hero.buffManager.addABuff(buffID);
            }
        }
    }
    //重置我方队员
    protected override void resetFriends()
    {
        List<Hero> heroList = Singleton<HeroManager>.Instance.getFriends();
        foreach (var item in heroList)
        {
            // Summoned and shaped units are removed before the survivors are counted, so they do
            // not take a slot.
            if (item.isSummoned||item.isShaped)
            {
                Singleton<HeroManager>.Instance.removeHero(item.myGroup, item);
            }
        }
        List<int> tAliveIDs = new List<int>();
        foreach (Hero hero in Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(HeroGroup.Friend))
        {
            // Only heroes still in battle are kept; their hero IDs are sorted with the same
            // comparer getReady used.
            tAliveIDs.Add(hero.property.heroID);
        }
        tAliveIDs.Sort(HeroDataStore.compareHero);
        friendsPos = chooseForHero(tAliveIDs, true);
        for (int i = 0; i < tAliveIDs.Count; i++)
        {
            // Each survivor is found by hero ID, passed through checkShape, and only its judge
            // line is moved to the new slot; its transform is left as it is.
            Hero hero = Singleton<HeroManager>.Instance.checkShape(Singleton<HeroManager>.Instance.getFriends().Find((Hero pHero) => { return pHero.property.heroID == tAliveIDs[i]; }));
            hero.judgeLine = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(friendsPos[i % 5]);
            // The stage buffs are added again to every survivor at each reset, using the same
            // setMap ranges as initFriends.
            BattleLevelMetadata levelData = BattleLevelDataStore.getLevelMetadataWithId(GameCore.singleTon().fightMetadata.belongLevel);
            //神话剧情额外buff
            if (levelData.setMap >= 33 && levelData.setMap <= 35)
            {
                List<int> buffList = SocialityTechnologyData.GetBuffList(TechnologyBuffBattleType.Ancient);
                foreach (var item in buffList)
                {
                    hero.buffManager.addABuff(item);
                }
            }
            //异界剧情额外buff
            else if (levelData.setMap >= 36 && levelData.setMap <= 37)
            {
                List<int> buffList = SocialityTechnologyData.GetBuffList(TechnologyBuffBattleType.Transfer);
                foreach (var item in buffList)
                {
                    hero.buffManager.addABuff(item);
                }
            }
            else
            {
                List<int> buffList = SocialityTechnologyData.GetBuffList(TechnologyBuffBattleType.MainLine);
                foreach (var item in buffList)
                {
                    hero.buffManager.addABuff(item);
                }
            }
        }
    }
    //重置敌方队员
    protected override void resetEnemies()
    {
        // Old enemies are cleared first; initEnemies then rebuilds the wave for the new
        // currentRound.
        Singleton<HeroManager>.Instance.clearEnemies();
        //初始化敌方队员
        initEnemies();
    }
    void generateOneWave(BattleFightMetadata pFightData)
    {
        int[] monsterIDs = null;
        int[] bossIDs = null;
        int[] buffIDs = null;
        int[] bossBuffIDs = null;
        // currentRound outside 1 to 3 leaves all four arrays null, and the Length read below then
        // throws.
        if (currentRound == 1)
        {
            monsterIDs = pFightData.stages1;
            bossIDs = pFightData.stages1Boss;
            buffIDs = pFightData.stages1Buff;
            bossBuffIDs = pFightData.stages1BossBuff;
        }
        else if (currentRound == 2)
        {
            monsterIDs = pFightData.stages2;
            bossIDs = pFightData.stages2Boss;
            buffIDs = pFightData.stages2Buff;
            bossBuffIDs = pFightData.stages2BossBuff;
        }
        else if (currentRound == 3)
        {
            monsterIDs = pFightData.stages3;
            bossIDs = pFightData.stages3Boss;
            buffIDs = pFightData.stages3Buff;
            bossBuffIDs = pFightData.stages3BossBuff;
        }

        enemyIDList = new List<BattleMonster>();
        // Normal monsters come first, then bosses. Example: 3 monsters and 1 boss give indices 0
        // to 2 as normal and index 3 as bossIDs[0].
        int monsterNum = monsterIDs.Length + bossIDs.Length;
        for (int monsterCount = 0; monsterCount < monsterNum; monsterCount++)
        {
            BattleMonster pEnemyData = new BattleMonster();
            if (monsterCount < monsterIDs.Length)
            {
                // The stored ID is read back from the monster record rather than copied from the
                // stage array.
                pEnemyData.monsterID = MonsterDataStore.getDataByID(monsterIDs[monsterCount]).monsterID;
                pEnemyData.isBoss = false;
            }
            else
            {
                pEnemyData.monsterID = MonsterDataStore.getDataByID(bossIDs[monsterCount - monsterIDs.Length]).monsterID;
                pEnemyData.isBoss = true;
            }

            if (pEnemyData.isBoss)
            {
                // Every boss entry shares the same buff array reference, as do all normal entries.
                pEnemyData.buffList = bossBuffIDs;
            }
            else
            {
                pEnemyData.buffList = buffIDs;
            }
            enemyIDList.Add(pEnemyData);
        }

        // Sorting after building mixes bosses and normal monsters into compareMonster order.
        enemyIDList.Sort(MonsterDataStore.compareMonster);
    }

    //------------【战斗结束】------------//
    //单回合胜利，检测是否在接下来的新身敌人前加入对话
    protected override void roundWin()
    {
        // false asks for the round's end dialogue; if one shows, conversationEnd later calls
        // toNext.
        bool isShowed = checkConversation(false);
        //没有对话，判定开启下一回合
        if (!isShowed)
        {
            toNext();
            //新手引导：进入下一回合检测
            if (GameCore.singleTon().isGuideOn)
            {
                // The guide check runs only on this no-dialogue path, not when conversationEnd
                // calls toNext.
                Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.NextFightRound);
            }
        }
    }
    //某回合结束，全部最终回合胜利
    protected override void battleWin()
    {
        //一关战斗胜利时接收战利品
        Singleton<TreasureManager>.Instance.collectAll();
        //统计双方战斗数据
        friendsBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Friend, false, false);
        // Battle points are collected before any dialogue so sendWinData has them whichever path
        // calls it.
        enemiesBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);
        //第一次进入检测是否战后有对话
        winStar = countWinStar();
        // winStar is set before the end dialogue because conversationEnd may send the win after
        // the dialogue closes.
        bool isShowed = checkConversation(false);
        //没有对话，直接结算
        if (!isShowed)
        {
            sendWinData();
        }
    }
    //某回合结束，我方存活数为0
    protected override void battleLose()
    {
        //一关战斗失败时清空战利品
        Singleton<TreasureManager>.Instance.clearTreasure();
        //统计双方战斗数据
        friendsBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Friend, false, false);
        enemiesBPList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);
        // A loss always reports zero stars.
        winStar = 0;

        battleUI.hideBattleAndPause();
        // The lose panel shows with no server request here; sendLoseData is only called from
        // chooseResult.
        battleUI.showLosePanel();
    }

    //越战越勇检测
    public void heroVigorous(int pPositionID)
    {
        // The event passes a position ID, which maps back to the hero here.
        Hero tHero = Singleton<HeroManager>.Instance.getHeroByPositionID(pPositionID);
        if (tHero.Vigorous == false)
        {
            return;
        }
        // The skill-release guide fires only once the hero actually has Vigorous set.
        Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.ReleaseSkill);
    }

    //武将死亡检测
    public void heroDead(int pPositionID)
    {
    }

    //------------【战斗结算】------------//
    //胜利结算
    void sendWinData()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        // Both handlers are added before the request so the reply always finds one; whichever
        // reply fires removes both.
        AddEventHandler(BattleEvent.MainLineEnd.ToString(), winDataBack);
        AddEventHandler(BattleEvent.MainLineError.ToString(), resultDataError);

        // 1 marks a win; the random seed from the start data goes back with the time used and both
        // battle point lists.
        BattleEndData.requestBattleEndData(1, winStar, Singleton<DataManager>.Instance.getData<BattleStartData>().randomSeed, realTimeUsed, friendsBPList, enemiesBPList);
    }
    void winDataBack(params object[] arg1)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        RemoveEventHandler(BattleEvent.MainLineEnd.ToString(), winDataBack);
        RemoveEventHandler(BattleEvent.MainLineError.ToString(), resultDataError);

        battleUI.hideBattleAndPause();
        // Stars and the formation list are shown, then finalCheck runs last.
        battleUI.showWinPanel(winStar, friendIDList, Singleton<GameStateManager>.Instance.currentState);
        //最后的检测
        finalCheck();
    }
    //失败结算
    void sendLoseData()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        AddEventHandler(BattleEvent.MainLineEnd.ToString(), loseDataBack);
        AddEventHandler(BattleEvent.MainLineError.ToString(), resultDataError);

        // 0 marks a loss, with the same other fields as the win request.
        BattleEndData.requestBattleEndData(0, winStar, Singleton<DataManager>.Instance.getData<BattleStartData>().randomSeed, realTimeUsed, friendsBPList, enemiesBPList);
    }
    void loseDataBack(params object[] arg1)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        RemoveEventHandler(BattleEvent.MainLineEnd.ToString(), loseDataBack);
        RemoveEventHandler(BattleEvent.MainLineError.ToString(), resultDataError);

        battleUI.hideBattleAndPause();
        battleUI.showLosePanel();
    }
    //返回数据出错
    void resultDataError(params object[] arg1)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        // isWin decides which end handler to remove; it has to match the one added by sendWinData
        // or sendLoseData.
        if (isWin)
        {
            RemoveEventHandler(BattleEvent.MainLineEnd.ToString(), winDataBack);
        }
        else
        {
            RemoveEventHandler(BattleEvent.MainLineEnd.ToString(), loseDataBack);
        }
        RemoveEventHandler(BattleEvent.MainLineError.ToString(), resultDataError);

        // The dialog calls chooseResult with the player's choice.
        UIWindow window = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new DlgYesNoUIData(
            chooseResult,
            Localization.Get("Stage_NetError"),
            Localization.Get("Stage_ResendWin"),
            DlgYesNoType.YesNo,
            Localization.Get("Stage_Retry"),
            Localization.Get("Stage_GiveUp")));
    }
    void chooseResult(int pResult)
    {
        // 0 gives up and returns to the world; any other value resends the same result, which
        // registers the handlers again.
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
