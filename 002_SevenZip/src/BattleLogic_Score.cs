/*
 * Runs a ladder battle whose start and outcome both come from the server. startLogic only stores
 * the formation and requests a start. The ScoreStart event, handled by startDataBack, then builds
 * the UI, fills the enemy list from ScoreBattleGarrisonData and calls initBattle. Whether the
 * fight ends locally as a win or a loss, only battle points are posted, and the star count in the
 * end response picks the win or lose panel. A failed end request removes both handlers and offers
 * a retry or a return to the world.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗逻辑(天梯)
/// </summary>
public class BattleLogic_Score : BattleLogic
{
    //进入战斗前的参数
    private List<int> friendIDList;
    /// <summary>
    /// Filled in startDataBack from the garrison's enemy cards, so it exists only after the start
    /// response.
    /// </summary>
    private List<int> enemyIDList;

    /// <summary>
    /// Star count from the end response; any value above 0 counts as a win.
    /// </summary>
    private int winStar;

    /// <summary>
    /// Set by the first ScoreStart response so that later ones do not build the battle a second
    /// time.
    /// </summary>
    private bool isReady = false;

    void Start()
    {
        // The start response handler stays registered for the component's lifetime; end and error
        // handlers are added per request.
        AddEventHandler(BattleEvent.ScoreStart.ToString(), startDataBack);
    }

    protected void OnDestroy()
    {
        RemoveEventHandler(BattleEvent.ScoreStart.ToString(), startDataBack);
    }

    /// <summary>
    /// Nothing is built here; the battle waits for the server's start response, which arrives in
    /// startDataBack.
    /// </summary>
    public override void startLogic(List<int> pFormationIDs)
    {
        friendIDList = pFormationIDs;

        sendStartData();
    }

    /// <summary>
    /// Prepares UI, camera, the 180-second limit, skill preloads and round state; startDataBack
    /// calls it before filling the enemy list and calling initBattle.
    /// </summary>
    private void getReady()
    {
        battleUI.getUIReady(friendIDList);
        battleMap.cameraCtrl.transform.position = battleMap.friendsParent.position;
        battleMap.battleTotalSeconds = 180;

        foreach (int formationID in friendIDList)
        {
            HeroCardUnitData data = HeroCardData.getHeroCardUnitData(formationID);
            preloadSkillOfHero(data);
        }

        battleRoundCount = 1;
        isAuto = false;
        normalMusic = BackgroundMusicType.BattleArena;
    }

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


    /// <summary>
    /// Friends keep the HP and MP configHero gives them, with no saved ratios, and each gets the
    /// technology buffs listed under the GuildAttack battle type.
    /// </summary>
    protected override void initFriends()
    {
        friendsPos = chooseForHero(friendIDList, true, false, Vector3.zero, Vector3.zero);
        for (int i = 0; i < friendIDList.Count; i++)
        {
            HeroCardUnitData data = HeroCardData.getHeroCardUnitData(friendIDList[i]);
            HeroMetadata heroData = HeroDataStore.getDataByHeroID(friendIDList[i]);

            Hero friend = HeroManager.Instance.createHero(HeroGroup.Friend, HeroDataStore.getModelIdOfAvatarIndex(heroData, data.heroBaseData.avatarIndex));
            friend.transform.rotation = HeroManager.Instance.getHeroRotationOfGroup(friend.myGroup);
            friend.transform.position = friendsPos[i % 5];
            friend.configHero(HeroPropertyConfig.configFromHeroCard(data), false);
            friend.judgeLine = GameStateManager.Instance.getJudgeLineOnWorld(friendsPos[i % 5]);
            friend.isAuto = false;
            friend.isFocusable = true;
            friend.getEffectEvent += new EventWithNoArgs(checkStates);
            friend.hpChangeEvent += new EventWithOneArg<int>(battleUI.heroHpChanged);
            friend.mpChangeEvent += new EventWithOneArg<int>(battleUI.heroMpChanged);
            friend.dieEvent += new EventWithOneArg<int>(battleUI.heroDeadSign);
            friend.vigorousEvent += new EventWithOneArg<int>(battleUI.heroVigorousSign);

            battleUI.setHeroIcon(i, HeroDataStore.getIconOfAvatarIndex(heroData, data.heroBaseData.avatarIndex), friend.property.heroStar, friend.property.heroQuality, friend.property.heroLevel);
            battleUI.setHeroNull(i, false);
            battleUI.heroHpChanged(i);
            battleUI.heroMpChanged(i);
            battleUI.heroDeadSign(i);
            battleUI.heroVigorousSign(i);

            List<int> buffList = SocialityTechnologyData.GetBuffList(TechnologyBuffBattleType.GuildAttack);
            foreach (int buffID in buffList)
            {
                friend.buffManager.addABuff(buffID);
            }
        }
    }

    /// <summary>
    /// Enemy cards are looked up in ScoreBattleGarrisonData by hero ID. Each enemy gets the defence
    /// buffs derived from the opposing camp's technology list in the current ScoreBattleCheckData,
    /// and that list is read again for every enemy.
    /// </summary>
    protected override void initEnemies()
    {
        enemiesPos = chooseForHero(enemyIDList, false, false, Vector3.zero, Vector3.zero);
        for (int i = 0; i < enemyIDList.Count; i++)
        {
            HeroCardUnitData data = ScoreBattleGarrisonData.getCardByID(enemyIDList[i]);
            HeroMetadata heroData = HeroDataStore.getDataByHeroID(enemyIDList[i]);

            Hero enemy = HeroManager.Instance.createHero(HeroGroup.Enemy, HeroDataStore.getModelIdOfAvatarIndex(heroData, data.heroBaseData.avatarIndex));
            enemy.transform.rotation = HeroManager.Instance.getHeroRotationOfGroup(enemy.myGroup);
            enemy.transform.position = enemiesPos[i % 5];
            enemy.configHero(HeroPropertyConfig.configFromHeroCard(data), false);
            enemy.isAuto = true;
            enemy.isFocusable = false;
            enemy.getEffectEvent += new EventWithNoArgs(checkStates);

            List<int> buffList = ScoreBattleCheckData.getCurrent().battleDetail.enemyCamp.technologyList;
            List<int> emeryBuffList = SocialityTechnologyData.GetEmeryScoreDefendBuffListByTechList(buffList);
            foreach (int buffID in emeryBuffList)
            {
                enemy.buffManager.addABuff(buffID);
            }
        }
    }

    protected override void battleWin()
    {
        // Win and loss take the same steps: the local outcome is never sent, and endDataBack sets
        // the result from the server's star count.
        friendsBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Friend, false, false);
        enemiesBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);

        sendEndData();
    }

    protected override void battleLose()
    {
        friendsBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Friend, false, false);
        enemiesBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Enemy, false, false);

        sendEndData();
    }

    private void sendStartData()
    {
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);

        // The request names the garrison's targetID and the unsorted formation stored by
        // startLogic.
        ScoreBattleStartData.requestScoreBattleStartData(Singleton<DataManager>.Instance.getData<ScoreBattleGarrisonData>().targetID, friendIDList);
    }

    private void startDataBack(params object[] arg1)
    {
        UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);

        // The wait dialog is closed even for a repeated response; isReady then stops the setup
        // from running again.
        if (isReady)
            return;
        isReady = true;
        getReady();

        battleUI.closeFormation();

        // Enemy IDs are collected and their skills preloaded before initBattle, since initEnemies
        // reads enemyIDList.
        enemyIDList = new List<int>();
        foreach (HeroCardUnitData data in Singleton<DataManager>.Instance.getData<ScoreBattleGarrisonData>().enemyCardList)
        {
            enemyIDList.Add(data.heroBaseData.heroId);
            preloadSkillOfHero(data);
        }
        enemyIDList.Sort(HeroDataStore.compareHero);

        initBattle();
    }

    private void sendEndData()
    {
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);

        // Both handlers are added on each send and removed by whichever answers, so a retry does
        // not stack them.
        AddEventHandler(BattleEvent.ScoreEnd.ToString(), endDataBack);
        AddEventHandler(BattleEvent.ScoreError.ToString(), resultDataError);

        ScoreBattleEndData.requestScoreBattleEndData(friendsBPList, enemiesBPList);
    }
    
    private void endDataBack(params object[] arg1)
    {
        UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);

        RemoveEventHandler(BattleEvent.ScoreEnd.ToString(), endDataBack);
        RemoveEventHandler(BattleEvent.ScoreError.ToString(), resultDataError);

        // isWin is overwritten from the server's star count. Star 0 shows the lose panel even
        // after a local win, and any star above 0 shows the win panel with that count.
        winStar = Singleton<DataManager>.Instance.getData<ScoreBattleEndData>().star;
        isWin = (winStar > 0);

        battleUI.hideBattleAndPause();

        if (isWin)
        {
            battleUI.showWinPanel(winStar, friendIDList, GameStateManager.Instance.currentState);
            // finalCheck runs only for wins.
            finalCheck();
        }
        else
        {
            battleUI.showLosePanel();
        }
    }

    private void resultDataError(params object[] arg1)
    {
        UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);
        
        // Both handlers are removed before the retry dialog, so sendEndData can add them again
        // once.
        RemoveEventHandler(BattleEvent.ScoreEnd.ToString(), endDataBack);
        RemoveEventHandler(BattleEvent.ScoreError.ToString(), resultDataError);

        battleUI.hideBattleAndPause();

        DlgYesNoUIData dialogData = new DlgYesNoUIData(chooseResult, Localization.Get("Stage_NetError"), Localization.Get("Stage_ResendWin"), DlgYesNoType.YesNo, Localization.Get("Stage_Retry"), Localization.Get("Stage_GiveUp"), false);

        UIWindow window = UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo, dialogData);
    }

    private void chooseResult(int pResult)
    {
        // A result of 0 returns to the world; any other value resends the stored battle points
        // through sendEndData.
        if (pResult == 0)
        {
            returnToWorld();
        }
        else
        {
            sendEndData();
        }
    }
    
}
