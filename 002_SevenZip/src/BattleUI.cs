/*
 * Connects the battle screen's widgets to a battle controller: public methods like setRound,
 * setHeroIcon or addGold update the widgets, and button handlers raise events, doing nothing when
 * no one is subscribed. The usual order is initUI, then openNormalFormation, which opens the
 * formation window a frame later. That window's confirm reaches startGame and startEvent, and
 * getUIReady then builds up to five hero cells and hides the loading screen. Hero slots are
 * addressed by position index 0–4, and the same index is passed back out in tapHeroEvent. Win and
 * lose panels are created at the end and send their buttons back through returnEvent,
 * nextBattleEvent and againEvent. HeroBackUpCell, also here, is a list row that reports its own
 * index when chosen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BattleUI : MonoBehaviour
{
    /// <summary>
    /// Result panel prefabs, created as children of this object by showWinPanel and showLosePanel.
    /// </summary>
    [SerializeField] private GameObject winPanelPrefab;
    [SerializeField] private GameObject losePanelPrefab;

    /// <summary>
    /// Shown until getUIReady or exitGame hides it.
    /// </summary>
    [SerializeField] private GameObject loadingPart;
    /// <summary>
    /// battlePart and pausePart are switched in opposite directions by showPausePart, and both are
    /// hidden by hideBattleAndPause.
    /// </summary>
    [SerializeField] private GameObject battlePart;
    [SerializeField] private GameObject pausePart;
    [SerializeField] private GameObject bossPart;

    [SerializeField] private UILabel labelTime;
    [SerializeField] private UILabel labelSpeed;
    [SerializeField] private UILabel labelRound;
    /// <summary>
    /// Rolling counters. initUI sets their starting value from goldCount and treasureCount, and
    /// addGold and addTreasure animate them to the new totals.
    /// </summary>
    [SerializeField] private NumberRoller labelGold;
    [SerializeField] private NumberRoller labelTreasure;
    /// <summary>
    /// showAuto toggles this sign's parent object, so it hides or shows the whole auto control.
    /// </summary>
    [SerializeField] private GameObject autoSign;
    [SerializeField] private GameObject autoLockSign;

    [SerializeField] private UILabel labelSound;
    [SerializeField] private UILabel labelBattleInfo;

    [SerializeField] private UIButton nextButton;
    [SerializeField] private UIButton pauseButton;
    [SerializeField] private UIButton skipButton;
    [SerializeField] private GameObject skillTipContainer;
    /// <summary>
    /// showSkillTip keeps at most one of these active, the one whose array index matches.
    /// </summary>
    [SerializeField] private GameObject[] skillTips;
    [SerializeField] private GameObject getOnTip;

    [SerializeField] private GameObject heroContainer;
    [SerializeField] private GameObject heroCellPrefab;
    [SerializeField] private HeroBackUpList backUpList;
    [SerializeField] private GameObject runeBox;
    /// <summary>
    /// Each icon's parent object is the visible rune slot that setRuneIcon turns on and off.
    /// </summary>
    [SerializeField] private RuneItem[] runeIcons;

    [SerializeField] private KillTipGrid friendKillTips;
    [SerializeField] private KillTipGrid enemyKillTips;

    /// <summary>
    /// Every event is raised only after a null check, so a tap with no subscriber is silently
    /// ignored.
    /// </summary>
    public event EventWithOneArg<List<int>> startEvent;
    public event EventWithNoArgs conversationEndEvent;
    public event EventWithOneArg<int> tapHeroEvent;
    public event EventWithOneArg<int> tapBackUpHeroEvent;
    public event EventWithOneArg<int> tapRuneEvent;
    public event EventWithNoArgs pauseEvent;
    public event EventWithNoArgs nextRoundEvent;
    public event EventWithNoArgs switchAutoEvent;
    public event EventWithNoArgs returnEvent;
    public event EventWithNoArgs nextBattleEvent;
    public event EventWithNoArgs againEvent;
    public event EventWithNoArgs changeSpeedEvent;
    public event EventWithNoArgs oneClickEvent;
    public event EventWithNoArgs skipEvent;

    /// <summary>
    /// Null until getUIReady runs. Entry i is the cell for hero position i, and it holds at most
    /// five entries.
    /// </summary>
    private List<HeroCell> heroCells;

    /// <summary>
    /// Running totals that start at 0. Only addGold and addTreasure change them.
    /// </summary>
    private int goldCount;

    private int treasureCount;

    /// <summary>
    /// Seeds the counters, registers this instance with the window manager and sets the sound and
    /// battle-info labels from current state. It also subscribes to the backup list, and each call
    /// adds another subscription.
    /// </summary>
    public void initUI()
    {
        labelGold.CurrentNumber = goldCount;
        labelTreasure.CurrentNumber = treasureCount;

        UIWindowManager.Instance.battleUIInstance = this;

        UIWindowManager.Instance.showBattleInfo(UIWindowManager.Instance.isBattleInfoShowed());

        labelSound.text = Singleton<SoundManager>.Instance.isMusicOn() ? Localization.Get("Sound_On") : Localization.Get("Sound_Off");
        labelBattleInfo.text = UIWindowManager.Instance.isBattleInfoShowed() ? Localization.Get("BattleInfo_On") : Localization.Get("BattleInfo_Off");

        backUpList.chooseEvent += tapBackUpHero;
    }

    public void openNormalFormation()
    {
        // Starts the coroutine by name, so the string must match the method name
        // delayOpenFormation exactly.
        StartCoroutine("delayOpenFormation");
    }

    private FormationPanelRoot formationView;

    protected IEnumerator delayOpenFormation()
    {
        // A zero-second wait still yields, so the formation window opens on a later frame rather
        // than during this call.
        yield return new WaitForSeconds(0.0f);
        
        formationView = UIWindowManager.Instance.OpenWindow(WindowID.FormationPanel) as FormationPanelRoot;
        
        // Picks the formation type from the current game state. If the state is not one of those
        // listed, initFormationPanel is skipped, but the events below are still subscribed.
        if (GameStateManager.Instance.currentState == GameStateType.MainLineBattleMapState)
        {
            formationView.initFormationPanel(BattleFormationType.MainLine);
        }
        
        else if (GameStateManager.Instance.currentState == GameStateType.InfiniteRoadBattleMapState)
        {
            formationView.initFormationPanel(BattleFormationType.InfiniteRoad);
        }
        
        else if (GameStateManager.Instance.currentState == GameStateType.BossBattleMapState)
        {
            formationView.initFormationPanel(BattleFormationType.Boss);
        }

        else if (GameStateManager.Instance.currentState == GameStateType.BurningCrusadeBattleMapState)
        {
            formationView.initFormationPanel(BattleFormationType.BurningCrusade);
        }

        else if (GameStateManager.Instance.currentState == GameStateType.ArenaBattleMapState)
        {
            formationView.initFormationPanel(BattleFormationType.ArenaAttack);
        }

        else if (GameStateManager.Instance.currentState == GameStateType.FriendFightBattleMapState)
        {
            formationView.initFormationPanel(BattleFormationType.FriendFight);
        }

        else if (GameStateManager.Instance.currentState == GameStateType.ScoreBattleMapState)
        {
            formationView.initFormationPanel(BattleFormationType.Score);
        } 
        else if (GameStateManager.Instance.currentState == GameStateType.TestBattleMapState)
        {
            formationView.initFormationPanel(BattleFormationType.AllHeroes);
        }

        // Confirming the formation passes the chosen list to startGame, which forwards it through
        // startEvent. Exiting goes to exitGame.
        formationView.sureEvent += startGame;
        formationView.exitEvent += exitGame;
    }

    public void closeFormation()
    {
        UIWindowManager.Instance.CloseWindow(WindowID.FormationPanel);
    }

    public void showConversation(int[] pConversations)
    {
        // The id array is wrapped as the single element of the window's argument array.
        ConversationRoot tConversationRoot = UIWindowManager.Instance.OpenWindow(WindowID.Conversation, new object[] { pConversations }) as ConversationRoot;

        tConversationRoot.closeEvent += conversationEnd;
    }

    /// <summary>
    /// The closing window passed in is not used; only the end of the conversation is signalled.
    /// </summary>
    private void conversationEnd(UIWindow window)
    {
        if (conversationEndEvent != null)
        {
            conversationEndEvent();
        }
    }

    /// <summary>
    /// Guards getUIReady so the hero cells are built only once, even if it is called again.
    /// </summary>
    private bool isUIReady = false;
    public void startGame(List<int> pList)
    {
        if (startEvent != null)
        {
            startEvent(pList);
        }
    }

    /// <summary>
    /// Builds one cell per entry in pList, capped at five. For example, seven entries give 5 cells
    /// and three give 3. Later calls return at once.
    /// </summary>
    public void getUIReady(List<int> pList)
    {
        if (isUIReady)
            return;

        isUIReady = true;

        heroCells = new List<HeroCell>();

        // creat heroCell with max 5 heroes.
        for (int i = 0; i < Mathf.Clamp(pList.Count, 0, 5); i++)
        {
            HeroCell tHeroCell = NGUITools.AddChild(heroContainer.gameObject, heroCellPrefab).GetComponent<HeroCell>();
            // The cell's index is what tapHero receives, and it must equal the slot position used
            // by the setHero methods.
            tHeroCell.index = i;
            tHeroCell.tapEvent += tapHero;
            // Cells run leftward in 100-unit steps: slot 0 is at x=0 and slot 4 at x=-400.
            tHeroCell.transform.localPosition = new Vector3(-100 * i, 0, 0);
            heroCells.Add(tHeroCell);
        }

        loadingPart.SetActive(false);
    }

    /// <summary>
    /// Raised when the formation window exits. It uses the same returnEvent as returnToWorld, after
    /// hiding the loading screen.
    /// </summary>
    private void exitGame()
    {
        loadingPart.SetActive(false);

        if (returnEvent != null)
        {
            returnEvent();
        }
    }

    public void setTime(string pTimeStr)
    {
        labelTime.text = pTimeStr;
    }

    public void setRound(int pCurrentRound, int pMaxRound)
    {
        // Formats as current/max, for example round 2 of 5 shows "2/5".
        labelRound.text = pCurrentRound + "/" + pMaxRound;
    }

    public void showNext(bool pShow)
    {
        nextButton.gameObject.SetActive(pShow);
    }

    public void nextRound()
    {
        if (nextRoundEvent != null)
            nextRoundEvent();
    }

    public void showPause(bool pShow)
    {
        pauseButton.gameObject.SetActive(pShow);
    }

    public void showPausePart(bool pShow)
    {
        battlePart.SetActive(!pShow);
        pausePart.SetActive(pShow);
    }

    public void pause()
    {
        if (pauseEvent != null)
            pauseEvent();
    }

    public void showSpeed(bool pShow)
    {
        // Hides the label's parent, so the whole speed control disappears, not just its text.
        labelSpeed.transform.parent.gameObject.SetActive(pShow);
    }

    public void changeSpeed()
    {
        if (changeSpeedEvent != null)
            changeSpeedEvent();
    }

    public void setSpeedSign(string pText)
    {
        labelSpeed.text = pText;
    }

    /// <summary>
    /// Raises the same pauseEvent as pause, so both the pause and resume buttons reach a single
    /// handler.
    /// </summary>
    public void keepOn()
    {
        if (pauseEvent != null)
            pauseEvent();
    }

    public void switchSound()
    {
        // Flips the music setting, then reads it back to choose the label text.
        Singleton<SoundManager>.Instance.setMusicOn(!Singleton<SoundManager>.Instance.isMusicOn(), false);
        labelSound.text = Singleton<SoundManager>.Instance.isMusicOn() ? Localization.Get("Sound_On") : Localization.Get("Sound_Off");
    }

    public void switchInfo()
    {
        // Toggles the battle-info setting and refreshes the label from the value read back
        // afterwards.
        UIWindowManager.Instance.showBattleInfo(!UIWindowManager.Instance.isBattleInfoShowed());
        labelBattleInfo.text = UIWindowManager.Instance.isBattleInfoShowed() ? Localization.Get("BattleInfo_On") : Localization.Get("BattleInfo_Off");
    }

    public void returnToWorld()
    {
        if (returnEvent != null)
            returnEvent();
    }

    public void nextBattle()
    {
        if (nextBattleEvent != null)
            nextBattleEvent();
    }

    public void again()
    {
        if (againEvent != null)
            againEvent();
    }

    public void showBoss()
    {
        bossPart.SetActive(true);
    }

    public void showSkip(bool pShow)
    {
        skipButton.gameObject.SetActive(pShow);
    }

    public void skip()
    {
        if (skipEvent != null)
            skipEvent();
    }

    public void showAuto(bool pShowed)
    {
        autoSign.transform.parent.gameObject.SetActive(pShowed);
    }

    /// <summary>
    /// The lock sign is updated only when auto is on. Turning auto off leaves autoLockSign in its
    /// previous state.
    /// </summary>
    public void setAutoSign(bool pIsAuto, bool pLocked = false)
    {
        autoSign.SetActive(pIsAuto);
        if (pIsAuto)
            autoLockSign.SetActive(pLocked);
    }

    public void switchAuto()
    {
        if (switchAutoEvent != null)
            switchAutoEvent();
    }

    /// <summary>
    /// Indexes outside 0–4 are ignored. A null slot hides the cell's icon and bars and also
    /// deactivates the cell itself.
    /// </summary>
    public void setHeroNull(int pIndex, bool pNull)
    {
        if (pIndex < 0 || pIndex > 4)
            return;

        heroCells[pIndex].setNull(pNull);
        heroCells[pIndex].gameObject.SetActive(!pNull);
    }

    public void setHeroIcon(int pIndex, string pIconName, int pStarCount, int pQuality, int pLevel)
    {
        if (pIndex < 0 || pIndex > 4)
            return;

        heroCells[pIndex].setIcon(pIconName, pStarCount, pQuality, pLevel);
    }

    public void heroHpChanged(int pIndex)
    {
        if (pIndex < 0 || pIndex > 4)
            return;

        // The hero is looked up by the same position index. An empty position leaves the cell
        // unchanged.
        Hero tHero = HeroManager.Instance.getHeroByPositionID(pIndex);

        if (tHero == null)
            return;

        heroCells[pIndex].setHP(tHero.property.hp, tHero.property.maxHp);
    }

    public void heroMpChanged(int pIndex)
    {
        if (pIndex < 0 || pIndex > 4)
            return;

        Hero tHero = HeroManager.Instance.getHeroByPositionID(pIndex);

        if (tHero == null)
            return;

        heroCells[pIndex].setMP(tHero.property.mp, tHero.property.maxMp);
    }

    public void heroDeadSign(int pIndex)
    {
        if (pIndex < 0 || pIndex > 4)
            return;

        Hero tHero = HeroManager.Instance.getHeroByPositionID(pIndex);

        if (tHero == null)
            return;

        // The dead sign follows the hero's current state, so the same call can also clear it.
        heroCells[pIndex].setDeadSign(tHero.stateManager.curStateType == HeroStateType.Dead);
    }

    public void heroVigorousSign(int pIndex)
    {
        if (pIndex < 0 || pIndex > 4)
            return;

        Hero tHero = HeroManager.Instance.getHeroByPositionID(pIndex);

        if (tHero == null)
            return;

        heroCells[pIndex].setVigorousSign(tHero.Vigorous);
    }

    private void tapHero(int pIndex)
    {
        // Taps from indexes outside 0–4 are dropped before the event is raised.
        if (pIndex < 0 || pIndex > 4)
            return;

        if (tapHeroEvent != null)
            tapHeroEvent(pIndex);
    }

    public void showBackUpList(bool pShow)
    {
        backUpList.gameObject.SetActive(pShow);
    }

    public void refreshBackUpList(List<int> pHeroIDs)
    {
        backUpList.initHeroBackUpList(pHeroIDs);
    }

    public void openBackUpList()
    {
        backUpList.openList();
    }

    public void closeBackUpList()
    {
        backUpList.closeList();
    }

    /// <summary>
    /// Receives the list row index from HeroBackUpList.chooseEvent and forwards it unchanged.
    /// </summary>
    private void tapBackUpHero(int pIndex)
    {
        if (tapBackUpHeroEvent != null)
        {
            tapBackUpHeroEvent(pIndex);
        }
    }

    public void showRuneBox(bool pShow)
    {
        runeBox.SetActive(pShow);
    }

    /// <summary>
    /// The rune index arrives as text from the UI and is parsed with int.Parse, which throws if the
    /// text is not a number.
    /// </summary>
    public void tapRune(string pIndexStr)
    {
        int index = int.Parse(pIndexStr);

        if (tapRuneEvent != null)
        {
            tapRuneEvent(index);
        }
    }

    public void setRuneIcon(int pIndex, int pRuneId)
    {
        if (pIndex < 0 || pIndex >= runeIcons.Length)
            return;

        // A rune id of 0 or below empties the slot. Any positive id shows the slot and loads that
        // rune with -1 as InitItem's first argument.
        if (pRuneId <= 0)
        {
            runeIcons[pIndex].transform.parent.gameObject.SetActive(false);
        }
        else
        {
            runeIcons[pIndex].transform.parent.gameObject.SetActive(true);
            runeIcons[pIndex].InitItem(-1, pRuneId);
        }
    }

    public void addGold(int pCount)
    {
        // Totals accumulate across calls. For example, 100 gold plus addGold(50) rolls the label
        // to 150.
        goldCount += pCount;
        labelGold.rollNumber(goldCount, 1.0f, 100);
    }

    public void addTreasure(int pCount)
    {
        treasureCount += pCount;
        labelTreasure.rollNumber(treasureCount, 0.1f, 1);
    }

    /// <summary>
    /// Hiding leaves the individual tips untouched. When showing, a pIndex outside the array leaves
    /// every tip inactive inside a visible container.
    /// </summary>
    public void showSkillTip(bool pShow, int pIndex = 0)
    {
        skillTipContainer.SetActive(pShow);

        if (pShow)
        {
            for (int i = 0; i < skillTips.Length; i++)
            {
                skillTips[i].SetActive(i == pIndex);
            }
        }
    }

    public void showGetOnTip(bool pShow)
    {
        getOnTip.SetActive(pShow);
    }

    public void addKillTip(bool pIsFriend, KillTipConfig pConfig)
    {
        if (pIsFriend)
        {
            friendKillTips.addTip(pConfig);
        }
        else
        {
            enemyKillTips.addTip(pConfig);
        }
    }

    public void showBattleUI(bool pShow)
    {
        battlePart.SetActive(pShow);
    }

    public void hideBattleAndPause()
    {
        battlePart.SetActive(false);
        pausePart.SetActive(false);
    }

    /// <summary>
    /// Hides battle and pause, creates a win panel and fills it with the config built for this
    /// battle type. Types not listed, such as InfiniteRoad or Test, get no initWinPanel call.
    /// </summary>
    public void showWinPanel(int pWinStar, List<int> pHeroIDs, GameStateType pType)
    {
        hideBattleAndPause();

        WinPanel winPanel = NGUITools.AddChild(this.gameObject, winPanelPrefab).GetComponent<WinPanel>();

        if (pType == GameStateType.MainLineBattleMapState)
        {
            winPanel.initWinPanel(BattleWinConfig.configForMainLineBattle(pWinStar, pHeroIDs), pType);
        }
        else if (pType == GameStateType.ArenaBattleMapState ||
                 pType == GameStateType.FriendFightBattleMapState ||
                 pType == GameStateType.ScoreBattleMapState ||
                 pType == GameStateType.BossBattleMapState)
        {
            winPanel.initWinPanel(BattleWinConfig.configForArenaBattle(pWinStar, pHeroIDs), pType);
        }
        else if (pType == GameStateType.BurningCrusadeBattleMapState)
        {
			winPanel.initWinPanel(BattleWinConfig.configForCrusadeBattle(pWinStar, pHeroIDs), pType);
        }

        // The panel is set inactive right after creation, and StarShow is called while it is
        // inactive.
        winPanel.gameObject.SetActive(false);
        winPanel.StarShow();

        // The panel's exit button leads to returnEvent, and its next button leads to
        // nextBattleEvent.
        winPanel.exitEvent += returnToWorld;
        winPanel.nextEvent += nextBattle;
    }

    public void showLosePanel()
    {
        hideBattleAndPause();
        LosePanel losePanel = NGUITools.AddChild(this.gameObject, losePanelPrefab).GetComponent<LosePanel>();

        losePanel.initLosePanel();

        losePanel.exitEvent += returnToWorld;
        // The retry button leads to againEvent, and exit leads to returnEvent, the same as on the
        // win panel.
        losePanel.againEvent += again;
    }

    public void oneClickWin()
    {
        if (oneClickEvent != null)
            oneClickEvent();
    }
}

/// <summary>
/// A backup-hero row. choose reports mIndex, which comes from ListCell, and HeroBackUpList listens
/// for it.
/// </summary>
public class HeroBackUpCell : ListCell
{
    public EventWithOneArg<int> chooseEvent;
    
    public HeroIconItem heroIcon;

    public void configHeroBackUpCell(string pIconName, int pStarCount, int pQuality, int pLevel)
    {
        heroIcon.configHeroIconItem(pIconName, pStarCount, pQuality, pLevel);
    }

    public void choose()
    {
        if (chooseEvent != null)
        {
            chooseEvent(mIndex);
        }
    }
}
