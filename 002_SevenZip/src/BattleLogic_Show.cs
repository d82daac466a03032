/*
 * Runs a scripted showcase battle whose line-ups, buffs, starting energy, dialogue and timing all
 * come from BattleShowDataStore.getDefault(). startLogic may play an opening story first, and then
 * showStart builds both monster lists, preloads assets and calls initBattle. Two seconds after
 * startBattle, the opening conversation plays. When a hero turns vigorous, its one-off line pauses
 * the battle; a friend then waits for a tap, while an enemy acts at once. A round win, battle win
 * or loss triggers the closing conversation, after which delayOver shakes the camera, clears the
 * field and leads to showEnd, which restores the player's real card data and leaves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleLogic_Show : BattleLogic
{
    /// <summary>
    /// Built by initMonsters in showStart and sorted by MonsterDataStore.compareMonster.
    /// initFriends places heroes in this sorted order, and vigorousConversation looks up a
    /// speaker's conversation ID here by hero ID.
    /// </summary>
    private List<BattleMonster> friendIDList;
    private List<BattleMonster> enemyIDList;

    /// <summary>
    /// Hero whose vigorous conversation is on screen. conversationEnd reads it to choose between
    /// the skill tip and showTime, then clears it.
    /// </summary>
    private Hero currentSpeaker;
    /// <summary>
    /// Set by the first closing call to checkConversation, so the finish conversation plays at most
    /// once and later calls return false.
    /// </summary>
    private bool conversationOver;
    /// <summary>
    /// Guards delayOver so the ending sequence runs once, even though roundWin, battleWin,
    /// battleLose and conversationEnd can all start it.
    /// </summary>
    private bool hasOver;
    /// <summary>
    /// Guards showEnd, which the battle skip button, the story end event and the story skip event
    /// can each call.
    /// </summary>
    private bool hasEnded;

    /// <summary>
    /// Position IDs that already had their vigorous conversation, so each position speaks only once
    /// per battle.
    /// </summary>
    private List<int> talkedPosition = new List<int>();

    /// <summary>
    /// With playStory set, the opening story (index 0) runs first. Finishing it starts the battle
    /// through showStart, while skipping it goes straight to showEnd without any battle.
    /// </summary>
    public override void startLogic(List<int> pFormationIDs)
    {
        Singleton<SoundManager>.Instance.stopBackgroundMusic();

        if (GameCore.singleTon().playStory)
        {
            WorldStory Story = ((GameObject)UnityEngine.Object.Instantiate(ResourceLoader.loadStoryBoard())).GetComponent<WorldStory>();
            Story.playStory(0);
            Story.endEvent += showStart;
            Story.skipEvent += showEnd;
        }
        else
        {
            showStart();
        }
    }

    protected override void startBattle()
    {
        base.startBattle();
        // Waits two seconds after the base start before the opening conversation is shown.
        TimedDelayCall.startCalling(base.gameObject, 2f, startConversation);
    }

    private void startConversation()
    {
        checkConversation(true);
    }

    /// <summary>
    /// 检查是否结束还是开始
    /// </summary>
    /// <param name="pIsStart"></param>
    /// <returns>是否还有下一阶段</returns>
    private bool checkConversation(bool pIsStart)
    {
        // The opening call (pIsStart true) never sets conversationOver, so it cannot block the
        // closing call; only the closing call locks further conversations.
        if (conversationOver == true)
        {
            return false;
        }

        if (!pIsStart)
        {
            conversationOver = true;
        }

        // Picks the opening or closing dialogue IDs. A null or empty array shows nothing and
        // returns false, so the caller ends the battle directly.
        int[] Conversations = pIsStart ? BattleShowDataStore.getDefault().startConversationList : BattleShowDataStore.getDefault().finishConversationList;
        bool retHasMore = Conversations != null && Conversations.Length > 0;

        if (retHasMore)
        {
            battleUI.showConversation(Conversations);
            // conversationStart subscribes conversationEnd and pauses; the battle resumes only
            // when the UI raises conversationEndEvent.
            conversationStart();
        }

        return retHasMore;
    }

    /// <summary>
    /// Subscribed to each hero's vigorousEvent outside normal test mode. It marks the hero vigorous
    /// and plays that monster's configured line; when the conversationID is -1 it calls
    /// conversationEnd directly, so the friend or enemy follow-up still happens.
    /// </summary>
    private void vigorousConversation(int pPositionID)
    {
        if (talkedPosition.Contains(pPositionID))
        {
            return;
        }

        talkedPosition.Add(pPositionID);

        currentSpeaker = Singleton<HeroManager>.Instance.getHeroByPositionID(pPositionID);
        currentSpeaker.Vigorous = true;
        List<BattleMonster> tIDList = (currentSpeaker.myGroup == HeroGroup.Friend ? friendIDList : enemyIDList);
        // Matches by hero ID in the speaker's own side list. The ID came from pConversationList at
        // the monster's input index and stays with its BattleMonster after sorting.
        int tConversationID = tIDList.Find((BattleMonster obj) => { return obj.heroID == currentSpeaker.property.heroID; }).conversationID;

        if (tConversationID != -1)
        {
            battleUI.showConversation(new int[] { tConversationID });
            conversationStart();
        }
        else
        {
            conversationEnd();
        }
    }

    /// <summary>
    /// The subscription and the pause are paired here, and conversationEnd undoes both together.
    /// </summary>
    private void conversationStart()
    {
        battleUI.conversationEndEvent += conversationEnd;
        pauseAll();
    }

    private void conversationEnd()
    {
        // Unsubscribing first keeps at most one subscription per conversation, so a later
        // conversationEndEvent calls this method once.
        battleUI.conversationEndEvent -= conversationEnd;
        resumeAll();

        if (currentSpeaker != null)
        {
            if (currentSpeaker.myGroup == HeroGroup.Friend)
            {
                // A friendly speaker leaves the battle paused again with the skill tip shown;
                // tapHero later resumes it and triggers showTime. An enemy speaker uses its skill
                // immediately.
                battleUI.showSkillTip(true, currentSpeaker.property.heroPositionID);
                pauseAll();
            }
            else
            {
                currentSpeaker.showTime();
            }

        }
        currentSpeaker = null;

        // When the round or battle has already finished, this was the closing conversation, so the
        // ending sequence starts here instead of in roundWin, battleWin or battleLose.
        if (status == BattleLogicState.RoundFinish)
        {
            StartCoroutine("delayOver");
        }
        else if (status == BattleLogicState.BattleFinish)
        {
            StartCoroutine("delayOver");
        }
    }

    #region initHero

    /// <summary>
    /// 设置角色的初始位置，朝向和相关事件
    /// </summary>
    protected override void initFriends()
    {
        // Positions are reused modulo five: a sixth friend (i = 5) stands on friendsPos[0].
        friendsPos = chooseForMonster(friendIDList, true);

        for (int i = 0; i < friendIDList.Count; i++)
        {
            BattleMonster tBattleMonster = friendIDList[i];
            MonsterMetadata tMonsterData = MonsterDataStore.getDataByID(tBattleMonster.monsterID);
            Hero tHero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Friend, HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(tMonsterData.heroID), 0));
            tHero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(tHero.myGroup);
            tHero.transform.position = friendsPos[i % 5];

            tHero.configHero(HeroPropertyConfig.configFromMonster(tMonsterData), false);
            tHero.judgeLine = Singleton<GameStateManager>.Instance.getJudgeLineOnWorld(friendsPos[i % 5]);
            // Heroes act on their own only in normal test mode, which also skips the vigorous
            // conversations below.
            tHero.isAuto = GameCore.singleTon().isNormalTest;
            tHero.isFocusable = true;
            // initialMpRatio is a fraction set by initMonsters: a configured 40 becomes 0.4, so a
            // hero with maxMp 200 starts with 80 mp.
            tHero.property.mp = tBattleMonster.initialMpRatio * tHero.property.maxMp;

            tHero.getEffectEvent += checkStates;
            tHero.hpChangeEvent += battleUI.heroHpChanged;
            tHero.mpChangeEvent += battleUI.heroMpChanged;
            tHero.dieEvent += battleUI.heroDeadSign;
            tHero.vigorousEvent += battleUI.heroVigorousSign;
            if (!GameCore.singleTon().isNormalTest)
            {
                tHero.vigorousEvent += vigorousConversation;
            }

            // UI slot i follows the sorted friend list. The four update calls below draw the
            // slot's starting bars and signs after the events are hooked up.
            battleUI.setHeroIcon(i, HeroDataStore.getIconOfAvatarIndex(HeroDataStore.getDataByHeroID(tMonsterData.heroID), 0), tHero.property.heroStar, tHero.property.heroQuality, tHero.property.heroLevel);
            battleUI.setHeroNull(i, false);
            battleUI.heroHpChanged(i);
            battleUI.heroMpChanged(i);
            battleUI.heroDeadSign(i);
            battleUI.heroVigorousSign(i);

            foreach (int pBuff in tBattleMonster.buffList)
            {
                tHero.buffManager.addABuff(pBuff, null, null);
            }
        }
    }

    /// <summary>
    /// 设置角色的初始位置，朝向和相关事件
    /// </summary>
    protected override void initEnemies()
    {
        // Unlike friends, enemies get no judge line and no UI hooks; only checkStates and the
        // vigorous conversation are attached.
        enemiesPos = chooseForMonster(enemyIDList, false);

        for (int i = 0; i < enemyIDList.Count; i++)
        {
            BattleMonster tBattleMonster = enemyIDList[i];
            MonsterMetadata tMonsterData = MonsterDataStore.getDataByID(tBattleMonster.monsterID);
            Hero tHero = Singleton<HeroManager>.Instance.createHero(HeroGroup.Enemy, HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(tMonsterData.heroID), 0));
            tHero.transform.rotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(tHero.myGroup);
            tHero.transform.position = enemiesPos[i % 5];

            tHero.configHero(HeroPropertyConfig.configFromMonster(tMonsterData), false);
            tHero.isAuto = GameCore.singleTon().isNormalTest;
            tHero.isFocusable = true;
            tHero.property.mp = tBattleMonster.initialMpRatio * tHero.property.maxMp;

            tHero.getEffectEvent += checkStates;
            if (!GameCore.singleTon().isNormalTest)
            {
                tHero.vigorousEvent += vigorousConversation;
            }

            foreach (int pBuff in tBattleMonster.buffList)
            {
                tHero.buffManager.addABuff(pBuff, null, null);
            }
        }
    }

    //初始化怪物相关的信息
    void initMonsters(ref List<BattleMonster> pMonsterList, int[] pMonsterIDs, int[] pBuffs, int[] pInitialMpRatios, int[] pConversationList)
    {
        // Replaces the list passed by ref. pBuffs is one array shared by every monster, while
        // pConversationList and pInitialMpRatios are read at the same index as pMonsterIDs and
        // must be at least as long.
        int[] Monsters = pMonsterIDs;
        int[] Buffs = pBuffs;
        pMonsterList = new List<BattleMonster>();

        for (int i = 0; i < Monsters.Length; i++)
        {
            MonsterMetadata MonsterMetadata = MonsterDataStore.getDataByID(Monsters[i]);
            BattleMonster BM = new BattleMonster();
            BM.monsterID = MonsterMetadata.monsterID;
            BM.heroID = MonsterMetadata.heroID;
            BM.buffList = Buffs;
            BM.conversationID = pConversationList[i];
            BM.initialMpRatio = pInitialMpRatios[i] * 0.01f;
            pMonsterList.Add(BM);
        }

        // Sorting happens after each entry is complete, so the per-monster data stays attached
        // even though the list order no longer matches the input order.
        pMonsterList.Sort(MonsterDataStore.compareMonster);
    }
    #endregion

    protected override void tapHero(int pNumber)
    {
        // Taps on heroes that are not vigorous are ignored. For a vigorous hero, this undoes the
        // pause left by conversationEnd and fires its skill.
        Hero tHero = Singleton<HeroManager>.Instance.getHeroByPositionID(pNumber);

        if (tHero.Vigorous == false)
        {
            return;
        }

        battleUI.showSkillTip(false, 0);
        resumeAll();
        tHero.showTime();
    }

    protected override void setTime(long pMS)
    {
        //更新战场上的时间
        battleUI.setTime(UsefulMath.getMinuteTime(pMS));

        //更新总时长
        int tSecondCount = UsefulMath.getSecondCount(pMS);

        // With battleTotalSeconds 90 and finishTime 30, isTimeUp is set once the second count is
        // 60 or below.
        if (tSecondCount <= (battleMap.battleTotalSeconds - BattleShowDataStore.getDefault().finishTime))
        {
            isTimeUp = true;
        }
    }

    protected override void roundWin()
    {
        // A closing conversation defers delayOver to conversationEnd. With none configured, or
        // once it has already been used, the ending starts right away.
        bool tHasMore = checkConversation(false);

        if (!tHasMore)
        {
            StartCoroutine("delayOver");
        }
    }

    protected override void battleWin()
    {
        // Same flow as roundWin.
        bool tHasMore = checkConversation(false);

        if (!tHasMore)
        {
            StartCoroutine("delayOver");
        }
    }

    protected override void battleLose()
    {
        // Same flow as roundWin.
        bool tHasMore = checkConversation(false);

        if (!tHasMore)
        {
            StartCoroutine("delayOver");
        }
    }

    /// <summary>
    /// Started by name through StartCoroutine("delayOver"), so renaming this method breaks every
    /// caller in this class.
    /// </summary>
    protected IEnumerator delayOver()
    {
        if (hasOver == false)
        {
            hasOver = true;
            // Normal test mode only opens the statistics panel and never reaches showEnd.
            if (GameCore.singleTon().isNormalTest)
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.StatisticsPanel);
            }
            else
            {
                battleMap.cameraCtrl.shake();

                GameObject tEff = (GameObject)GameObject.Instantiate(Resources.Load("ScenePrefabs/Earthquake"));
                // The earthquake effect is placed on the ground plane (y = 0) under the camera.
                tEff.transform.position = new Vector3(battleMap.cameraCtrl.transform.position.x, 0, battleMap.cameraCtrl.transform.position.z);

                // The two-second wait lets the shake and the effect play before heroes, scene and
                // UI are removed.
                yield return new WaitForSeconds(2.0f);

                Singleton<HeroManager>.Instance.clearAllHeroes();
                battleMap.sceneTrans.gameObject.SetActive(false);
                battleUI.gameObject.SetActive(false);
                // Story index 1 is the closing story, and both its end and its skip lead to
                // showEnd.
                if (GameCore.singleTon().playStory)
                {
                    WorldStory Story = ((GameObject)UnityEngine.Object.Instantiate(ResourceLoader.loadStoryBoard())).GetComponent<WorldStory>();
                    Story.playStory(1);
                    Story.endEvent += showEnd;
                    Story.skipEvent += showEnd;
                }
                else
                {
                    showEnd();
                }
            }
        }

        yield return null;
    }

    void showStart()
    {
        battleMap.cameraCtrl.transform.position = battleMap.friendsParent.position;
        battleRoundCount = 1;
        isAuto = false;
        battleUI.showPause(false);
        battleUI.showAuto(false);
        battleUI.showSpeed(false);
        battleUI.showSkip(true);

        // Skipping from the battle UI jumps straight to showEnd, which still restores the card
        // data and leaves.
        battleUI.skipEvent += showEnd;
        normalMusic = BackgroundMusicType.BattleElite;
        bossMusic = BackgroundMusicType.BattleElite;

        BattleShowMetadata tBattleData = BattleShowDataStore.getDefault();
        // Both lists are filled before initBattle, because initFriends, initEnemies and
        // vigorousConversation read them.
        initMonsters(ref friendIDList, tBattleData.selfHeros, tBattleData.selfBuffList, tBattleData.selfInitialEnergyList, tBattleData.selfConversationList);
        initMonsters(ref enemyIDList, tBattleData.oppositeHeros, tBattleData.opppsiteBuffList, tBattleData.oppositeInitialEnergyList, tBattleData.oppositeConversationList);

        List<int> tHeroIDList = new List<int>();
        foreach (BattleMonster tMonster in friendIDList)
        {
            tHeroIDList.Add(tMonster.heroID);
        }
        // The UI receives friend hero IDs in sorted order, matching the slot indexes that
        // initFriends uses.
        battleUI.getUIReady(tHeroIDList);

        foreach (BattleMonster tMonster in friendIDList)
        {
            MonsterMetadata tMonsterMetadata = MonsterDataStore.getDataByID(tMonster.monsterID);
            HeroMetadata tHeroMetadata = HeroDataStore.getDataByHeroID(tMonsterMetadata.heroID);
            // Models and skills of every combatant are loaded before initBattle runs.
            ResourceLoader.loadHeroModelForBattle(HeroDataStore.getModelIdOfAvatarIndex(tHeroMetadata, 0), true);
            preloadSkillOfMonster(tMonsterMetadata);
        }
        foreach (BattleMonster tMonster in enemyIDList)
        {
            MonsterMetadata tMonsterMetadata = MonsterDataStore.getDataByID(tMonster.monsterID);
            HeroMetadata tHeroMetadata = HeroDataStore.getDataByHeroID(tMonsterMetadata.heroID);
            ResourceLoader.loadHeroModelForBattle(HeroDataStore.getModelIdOfAvatarIndex(tHeroMetadata, 0), true);
            preloadSkillOfMonster(tMonsterMetadata);
        }

        initBattle();
    }

    private void showEnd()
    {
        if (hasEnded)
        {
            return;
        }
        hasEnded = true;

        //播放完剧情自动关闭播放
        GameCore.singleTon().playStory = false;

        // Puts back the card data that BattleMap.Start backed up before it swapped in the showcase
        // team.
        Singleton<DataManager>.Instance.setData<HeroCardData>(Singleton<DataManager>.Instance.backUpHeroCardData);

        // In normal play this show is the new player's intro (LoadNetData starts it for guide 999):
        // it finishes that guide step and returns to the world; the login test mode logs out.
        if (GameCore.singleTon().gameMode == GameMode.Normal)
        {
            Singleton<GuideManager>.Instance.FinishGuideSimple(999);
            returnToWorld();
        }
        else
        {
            removeEvents();
            Singleton<GameStateManager>.Instance.logOut();
        }
    }
}
