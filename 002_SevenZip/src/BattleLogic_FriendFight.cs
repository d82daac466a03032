/*
 * Runs a friend-fight battle against the hero list of the target in
 * GameCore.singleTon().FriendTargetId. startLogic stores the player's formation and requests the
 * opponent's data. The FriendFightStart event then builds the enemy list, preloads skills and
 * calls initBattle. On win or loss, battle points and a star count are captured and sent to the
 * server. The success handler and the error handler are registered only while a result request is
 * pending, and the error path offers a retry or a return to the world.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleLogic_FriendFight : BattleLogic
{
    List<int> friendIDList;
    List<int> enemyIDList;
    /// <summary>
    /// Star count sent with the result and shown on the win panel: countWinStar() on a win, 0 on a
    /// loss.
    /// </summary>
    int winStar;

    /// <summary>
    /// Set by the first FriendFightStart callback so that a repeated event cannot set up and start
    /// the battle a second time.
    /// </summary>
    private bool isReady;

    /// <summary>
    /// The start handler stays registered for the whole life of the component and is removed in
    /// OnDestroy, so a late event can still reach it before the component is destroyed.
    /// </summary>
    void Start()
    {
        AddEventHandler(BattleEvent.FriendFightStart.ToString(), startDataBack);
    }

    void OnDestroy()
    {
        RemoveEventHandler(BattleEvent.FriendFightStart.ToString(), startDataBack);
    }

    /// <summary>
    /// The formation list is kept by reference, not copied, and the enemy side is still unknown
    /// here; setup waits for the server callback.
    /// </summary>
    public override void startLogic(List<int> pFormationIDs)
    {
        friendIDList = pFormationIDs;

        sendStartData();
    }

    private void getReady()
    {
        battleUI.getUIReady(friendIDList);

        battleMap.cameraCtrl.transform.position = battleMap.friendsParent.position;

        // Fixed 180-second limit for this mode.
        battleMap.battleTotalSeconds = 180;

        foreach (int heroId in friendIDList)
        {
            HeroCardUnitData cardData = HeroCardData.getHeroCardUnitData(heroId);

            preloadSkillOfHero(cardData);
        }

        battleRoundCount = 1;

        isAuto = true;

        battleUI.setAutoSign(true, true);

        normalMusic = BackgroundMusicType.BattleArena;
    }

    protected override void initFriends()
    {
        // Slots are indexed with i % 5 below, so a sixth hero (i = 5) would share slot 0 with the
        // first.
        friendsPos = chooseForHero(friendIDList, true);

        for (int i = 0; i < friendIDList.Count; i++)
        {
            HeroCardUnitData cardData = HeroCardData.getHeroCardUnitData(friendIDList[i]);
            HeroMetadata heroData = HeroDataStore.getDataByHeroID(friendIDList[i]);

            Hero newHero = HeroManager.Instance.createHero(HeroGroup.Friend, HeroDataStore.getModelIdOfAvatarIndex(heroData, cardData.heroBaseData.avatarIndex));

            newHero.transform.rotation = HeroManager.Instance.getHeroRotationOfGroup(newHero.myGroup);
            newHero.transform.position = friendsPos[i % 5];
            newHero.configHero(HeroPropertyConfig.configFromHeroCard(cardData), false);

            newHero.judgeLine = GameStateManager.Instance.getJudgeLineOnWorld(friendsPos[i % 5]);
            newHero.isAuto = true;
            newHero.isFocusable = false;

            // Friends are bound to battleUI events, then slot i is refreshed at once so the icons,
            // bars and signs match the new hero before any event fires.
            newHero.getEffectEvent += checkStates;

            newHero.hpChangeEvent += battleUI.heroHpChanged;
            newHero.mpChangeEvent += battleUI.heroMpChanged;
            newHero.dieEvent += battleUI.heroDeadSign;
            newHero.vigorousEvent += battleUI.heroVigorousSign;

            battleUI.setHeroIcon(i, HeroDataStore.getIconOfAvatarIndex(heroData, cardData.heroBaseData.avatarIndex), newHero.property.heroStar, newHero.property.heroQuality, newHero.property.heroLevel);
            battleUI.setHeroNull(i, false);
            battleUI.heroHpChanged(i);
            battleUI.heroMpChanged(i);
            battleUI.heroDeadSign(i);
            battleUI.heroVigorousSign(i);
        }
    }

    protected override void initEnemies()
    {
        enemiesPos = chooseForHero(enemyIDList, false);

        for (int i = 0; i < enemyIDList.Count; i++)
        {
            // Enemy cards come from the downloaded friend-fight data rather than from the player's
            // own HeroCardData. Enemies get no UI bindings and no judge line.
            HeroCardUnitData cardData = FriendFightData.getCardByID(enemyIDList[i]);
            HeroMetadata heroData = HeroDataStore.getDataByHeroID(enemyIDList[i]);

            Hero newHero = HeroManager.Instance.createHero(HeroGroup.Enemy, HeroDataStore.getModelIdOfAvatarIndex(heroData, cardData.heroBaseData.avatarIndex));

            newHero.transform.rotation = HeroManager.Instance.getHeroRotationOfGroup(newHero.myGroup);
            newHero.transform.position = enemiesPos[i % 5];
            newHero.configHero(HeroPropertyConfig.configFromHeroCard(cardData), false);

            newHero.isAuto = true;
            newHero.isFocusable = false;

            newHero.getEffectEvent += checkStates;
        }
    }

    protected override void battleWin()
    {
        // Battle points for both sides are captured before the result request, which is
        // asynchronous.
        friendsBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Friend, false);
        enemiesBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Enemy, false);

        winStar = countWinStar();

        // A win is reported with flag 1 and the computed stars. battleLose sends flag 0 and 0
        // stars.
        sendWinData();
    }

    protected override void battleLose()
    {
        friendsBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Friend, false);
        enemiesBPList = HeroManager.Instance.getHeroBattlePoints(HeroGroup.Enemy, false);

        winStar = 0;

        sendLoseData();
    }


    //员工战开始存档
    private void sendStartData()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);

        FriendFightData.RequestData((int)GameCore.singleTon().FriendTargetId);
    }

    /// <summary>
    /// The wait dialog closes before the isReady check, so a duplicate event still clears it.
    /// </summary>
    private void startDataBack(params object[] arg1)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);

        if (isReady == true)
            return;

        isReady = true;

        getReady();

        battleUI.closeFormation();

        enemyIDList = new List<int>();

        foreach (HeroCardUnitData cardData in FriendFightData.getTargetHeroList())
        {
            enemyIDList.Add(cardData.heroBaseData.heroId);

            preloadSkillOfHero(cardData);
        }

        // Enemies are ordered by HeroDataStore.compareHero, not by the server's order, before
        // initBattle runs.
        enemyIDList.Sort(HeroDataStore.compareHero);

        initBattle();
    }

    //员工战胜利存档
    private void sendWinData()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        // Handlers are added on each send and removed in the matching callback, so a retry through
        // chooseResult re-registers them without leaving duplicates behind.
        AddEventHandler(BattleEvent.FriendFightEnd.ToString(), winDataBack);
        AddEventHandler(BattleEvent.FriendFighError.ToString(), resultDataError);

        FriendFightResultData.RequestData((int)GameCore.singleTon().FriendTargetId, 1, winStar);
    }

    private void winDataBack(params object[] arg1)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
        RemoveEventHandler(BattleEvent.FriendFightEnd.ToString(), winDataBack);
        RemoveEventHandler(BattleEvent.FriendFighError.ToString(), resultDataError);

        battleUI.hideBattleAndPause();
        battleUI.showWinPanel(winStar, friendIDList, GameStateManager.Instance.currentState);

        finalCheck();
    }

    //员工战失败存档
    private void sendLoseData()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        AddEventHandler(BattleEvent.FriendFightEnd.ToString(), loseDataBack);
        AddEventHandler(BattleEvent.FriendFighError.ToString(), resultDataError);

        FriendFightResultData.RequestData((int)GameCore.singleTon().FriendTargetId, 0, winStar);
    }

    private void loseDataBack(params object[] arg1)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
        RemoveEventHandler(BattleEvent.FriendFightEnd.ToString(), loseDataBack);
        RemoveEventHandler(BattleEvent.FriendFighError.ToString(), resultDataError);

        battleUI.hideBattleAndPause();
        battleUI.showLosePanel();
    }

    //过关错误
    private void resultDataError(params object[] arg1)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
        if(isWin)
        {
            RemoveEventHandler(BattleEvent.FriendFightEnd.ToString(), winDataBack);
        }
        else
        {
            RemoveEventHandler(BattleEvent.FriendFightEnd.ToString(), loseDataBack);
        }
        RemoveEventHandler(BattleEvent.FriendFighError.ToString(), resultDataError);

        battleUI.hideBattleAndPause();

        UIWindow window = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new DlgYesNoUIData(chooseResult, Localization.Get("Stage_NetError"), Localization.Get("Stage_ResendWin")
                                                                                    , DlgYesNoType.YesNo, Localization.Get("Stage_Retry"), Localization.Get("Stage_GiveUp")));
    }

    /// <summary>
    /// 0 gives up and calls returnToWorld. Any other value resends the same result based on isWin,
    /// reusing the stored winStar.
    /// </summary>
    private void chooseResult(int pResult)
    {
        if (pResult == 0)
        {
            returnToWorld();
        }
        else
        {
            if(isWin)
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
