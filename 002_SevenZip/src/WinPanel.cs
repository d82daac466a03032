/*
 * Builds the data for a battle victory screen and plays it. The BattleWinConfig factories take the
 * player's level and experience before the reward and work out the level after it. They write the
 * new values back through PlayerDetailData and gather hero results, skill unlocks and dropped
 * items. initWinPanel fills the static labels from that config. StarShow then starts a chained
 * sequence: the experience bar, a level-up dialog when needed, the hero cells, each skill-unlock
 * dialog in turn, and up to six item cells. The share button appears when ButtonTween finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Result snapshot for one victory. WinPanel divides leftExp and leftExpAfterAdd by totalExp to
/// place the experience bar before and after the reward.
/// </summary>
public class BattleWinConfig
{
    public int winStarCount;
    public int playerLevel;
    public long playerCurrentExp;
    public long winGold;

    public long playerAddExp;
    public int extraGold;

    public int newPlayerLevel;
    public long leftExp;
    public long leftExpAfterAdd;
    public long totalExp;
    public bool isLevelUp;

    public List<AccountHeroExp> currentHeroExps;
    public List<HeroResultConfig> heroConfigs;
    public List<SkillOpenUIData> skillUnlocks;
    public Dictionary<int, int> winItems;

    /// <summary>
    /// Main-line victory: gold, extra gold, player experience, hero experience and drops all come
    /// from the BattleEndData held by DataManager. The player record is overwritten with the new
    /// level and experience, so this config is the only place the earlier values remain.
    /// </summary>
    public static BattleWinConfig configForMainLineBattle(int pStarCount, List<int> pHeroIDs)
    {
        BattleWinConfig tConfig = new BattleWinConfig();

        PlayerDetailData tPlayerDetail = PlayerDetailData.getCurrent();
        BattleEndData mBattleEndData = Singleton<DataManager>.Instance.getData<BattleEndData>();

        tConfig.winStarCount = pStarCount;

        tConfig.playerLevel = tPlayerDetail.level;
        tConfig.playerCurrentExp = tPlayerDetail.exp;
        tConfig.winGold = mBattleEndData.gold;

        tConfig.playerAddExp = mBattleEndData.playerAddExp;
        tConfig.extraGold = mBattleEndData.extraGold;

        // Only the out value is used here; the level returned for the old experience is discarded.
        PlayerExpDataStore.getLevelAndLeftExpByExp(tConfig.playerCurrentExp, out tConfig.leftExp);
        tConfig.newPlayerLevel = PlayerExpDataStore.getLevelAndLeftExpByExp(tConfig.playerCurrentExp + tConfig.playerAddExp, out tConfig.leftExpAfterAdd);
        // totalExp belongs to the new level, so after a level-up both bar fractions are measured
        // against the new level's requirement.
        tConfig.totalExp = PlayerExpDataStore.getRequiredExpOfLevel(tConfig.newPlayerLevel);
        tConfig.isLevelUp = tConfig.playerLevel < tConfig.newPlayerLevel;

        tPlayerDetail.level = tConfig.newPlayerLevel;
        tPlayerDetail.exp = tConfig.playerCurrentExp + tConfig.playerAddExp;
        PlayerDetailData.updatePlayerDetailData(tPlayerDetail);

        tConfig.heroConfigs = new List<HeroResultConfig>();
        tConfig.skillUnlocks = new List<SkillOpenUIData>();
        tConfig.currentHeroExps = new List<AccountHeroExp>();

        foreach (int tHeroID in pHeroIDs)
        {
            // Hero experience here comes from BattleEndData for each hero. The arena and crusade
            // factories pass the hero card's stored experience instead.
            HeroResultConfig tSingleHeroConfig = HeroResultConfig.configWithHeroID(tHeroID, BattleEndData.getExpOfHeroID(tHeroID));
            tConfig.heroConfigs.Add(tSingleHeroConfig);
            tConfig.skillUnlocks.Add(tSingleHeroConfig.skillUnlockData);
        }

        tConfig.winItems = new Dictionary<int, int>();

        // Only Item-type drops are kept. Value1 is used as the key and Value2 is added to it, so
        // repeated ids are summed. Example: drops (7, 2) and (7, 3) give winItems[7] = 5.
        foreach (ResourceData tResData in mBattleEndData.dropItems)
        {
            if (tResData.Type == ResourceType.Item)
            {
                if (tConfig.winItems.ContainsKey(tResData.Value1))
                {
                    tConfig.winItems[tResData.Value1] += tResData.Value2;
                }
                else
                {
                    tConfig.winItems.Add(tResData.Value1, tResData.Value2);
                }
            }
        }

        return tConfig;
    }
    /// <summary>
    /// Arena victory grants no gold or player experience, so newPlayerLevel equals playerLevel and
    /// isLevelUp is false, yet the player record is still written back. extraGold stays 0, and
    /// currentHeroExps is left unset.
    /// </summary>
    public static BattleWinConfig configForArenaBattle(int pStarCount, List<int> pHeroIDs)
    {
        BattleWinConfig tConfig = new BattleWinConfig();

        PlayerDetailData tPlayerDetail = PlayerDetailData.getCurrent();

        tConfig.winStarCount = pStarCount;

        tConfig.playerLevel = tPlayerDetail.level;
        tConfig.playerCurrentExp = tPlayerDetail.exp;
        tConfig.winGold = 0;

        tConfig.playerAddExp = 0;

        PlayerExpDataStore.getLevelAndLeftExpByExp(tConfig.playerCurrentExp, out tConfig.leftExp);
        tConfig.newPlayerLevel = PlayerExpDataStore.getLevelAndLeftExpByExp(tConfig.playerCurrentExp + tConfig.playerAddExp, out tConfig.leftExpAfterAdd);
        tConfig.totalExp = PlayerExpDataStore.getRequiredExpOfLevel(tConfig.newPlayerLevel);
        tConfig.isLevelUp = tConfig.playerLevel < tConfig.newPlayerLevel;

        tPlayerDetail.level = tConfig.newPlayerLevel;
        tPlayerDetail.exp = tConfig.playerCurrentExp + tConfig.playerAddExp;
        PlayerDetailData.updatePlayerDetailData(tPlayerDetail);

        tConfig.heroConfigs = new List<HeroResultConfig>();
        tConfig.skillUnlocks = new List<SkillOpenUIData>();

        foreach (int tHeroID in pHeroIDs)
        {
            HeroResultConfig tSingleHeroConfig = HeroResultConfig.configWithHeroID(tHeroID, HeroCardData.getHeroCardUnitData(tHeroID).heroBaseData.heroExp);
            tConfig.heroConfigs.Add(tSingleHeroConfig);
            tConfig.skillUnlocks.Add(tSingleHeroConfig.skillUnlockData);
        }

        // An empty item map keeps the button delay at 1.5 seconds and adds no item cells.
        tConfig.winItems = new Dictionary<int, int>();

        return tConfig;
    }

    /// <summary>
    /// Crusade victory takes gold, extra gold and player experience from CrusadeEndData, and hero
    /// experience from the hero cards. No items are reported.
    /// </summary>
    public static BattleWinConfig configForCrusadeBattle(int pStarCount, List<int> pHeroIDs)
    {
        BattleWinConfig tConfig = new BattleWinConfig();

        PlayerDetailData tPlayerDetail = PlayerDetailData.getCurrent();
        CrusadeEndData mCrusadeEndData = Singleton<DataManager>.Instance.getData<CrusadeEndData>();

        tConfig.winStarCount = pStarCount;

        tConfig.playerLevel = tPlayerDetail.level;
        tConfig.playerCurrentExp = tPlayerDetail.exp;
        tConfig.winGold = mCrusadeEndData.gold;

        tConfig.playerAddExp = mCrusadeEndData.playerAddExp;
        tConfig.extraGold = mCrusadeEndData.extraGold;

        PlayerExpDataStore.getLevelAndLeftExpByExp(tConfig.playerCurrentExp, out tConfig.leftExp);
        tConfig.newPlayerLevel = PlayerExpDataStore.getLevelAndLeftExpByExp(tConfig.playerCurrentExp + tConfig.playerAddExp, out tConfig.leftExpAfterAdd);
        tConfig.totalExp = PlayerExpDataStore.getRequiredExpOfLevel(tConfig.newPlayerLevel);
        tConfig.isLevelUp = tConfig.playerLevel < tConfig.newPlayerLevel;

        tPlayerDetail.level = tConfig.newPlayerLevel;
        tPlayerDetail.exp = tConfig.playerCurrentExp + tConfig.playerAddExp;
        PlayerDetailData.updatePlayerDetailData(tPlayerDetail);

        tConfig.heroConfigs = new List<HeroResultConfig>();
        tConfig.skillUnlocks = new List<SkillOpenUIData>();

        foreach (int tHeroID in pHeroIDs)
        {
            HeroCardUnitData mCardObj = HeroCardData.getHeroCardUnitData(tHeroID);
            HeroResultConfig tSingleHeroConfig = HeroResultConfig.configWithHeroID(tHeroID, HeroCardData.getHeroCardUnitData(tHeroID).heroBaseData.heroExp);
            tConfig.heroConfigs.Add(tSingleHeroConfig);
            tConfig.skillUnlocks.Add(tSingleHeroConfig.skillUnlockData);
        }

        tConfig.winItems = new Dictionary<int, int>();

        return tConfig;

    }

}

/// <summary>
/// initWinPanel must be called before StarShow, because ShowUIPanel and every coroutine read
/// config.
/// </summary>
public class WinPanel : MonoNotifier
{
    [SerializeField]
    private List<UISprite> finalStars;
    [SerializeField]
    private UILabel labelLevel;
    [SerializeField]
    private NumberRoller labelExpAdd;

    [SerializeField]
    private ProgressBarController playerExpBar;

    [SerializeField]
    private UILabel ExtraGoldLabel;

    [SerializeField]
    private NumberRoller labelGold;

    [SerializeField]
    private UILabel labelNext;

    [SerializeField]
    private UIGrid mHeroGrid;

    [SerializeField]
    private UIGrid mItemGrid;

    /// <summary>
    /// Index 0 is shown for main-line battles, index 1 for every other state.
    /// </summary>
    [SerializeField]
    private GameObject[] battleButtons;

    private BattleWinConfig config;

    [SerializeField]
    private GameObject heroPref;
    [SerializeField]
    private GameObject itemPref;

    [SerializeField]
    private GameObject winEffPrefab;

    public TweenAlpha HeroTween;
    public TweenAlpha ItemTween;
    public TweenScale StarTween;
    public TweenPosition TeamTween;
    public TweenAlpha ButtonTween;

    [SerializeField]
    private UISprite titleSprite;

    public event EventWithNoArgs exitEvent;

    public event EventWithNoArgs nextEvent;

    #region MainTree and HeroInfoGain Mark

    [SerializeField]
    private UISprite MainTreePoint;

    [SerializeField]
    private UISprite HeroListPoint;

    #endregion

    #region Share button

    [SerializeField]
    private GameObject shareButton;

    [SerializeField]
    private GameObject shareButtonEff;

    #endregion

    public void StarShow()
    {
        Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Win);

        GameObject tWinEffObj = GameObject.Instantiate(winEffPrefab, Vector3.zero, Quaternion.identity) as GameObject;

        // ShowUIPanel is invoked by name one second after the win sound and effect start.
        Invoke("ShowUIPanel", 1.0f);
    }

    private void OnEnable()
    {
        // Each PlayerDetail notification refreshes the share effect, so the effect hides once
        // hasShared becomes true. OnDisable removes the same handler.
        AddEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), new NotifyManager.StandardDelegate(ShareFinishHandler));
    }

    private void OnDisable()
    {
        RemoveEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), new NotifyManager.StandardDelegate(ShareFinishHandler));
    }


    private void ShowUIPanel()
    {
        // Tweens are reset before the panel is activated, so each showing plays from the start.
        StarTween.ResetToBeginning();
        TeamTween.ResetToBeginning();
        ItemTween.ResetToBeginning();
        HeroTween.ResetToBeginning();
        ButtonTween.ResetToBeginning();

        gameObject.SetActive(true);

        // Both branches end in showHero, which continues the chain to hero cells, skill unlocks
        // and items.
        if (config.isLevelUp)
            StartCoroutine("playWithLevelUp");
        else
            StartCoroutine("playWithoutLevelUp");


    }

    public void initWinPanel(BattleWinConfig pConfig, GameStateType pGameStateType)
    {
        config = pConfig;

        if (pGameStateType == GameStateType.MainLineBattleMapState)
        {
            battleButtons[0].SetActive(true);
            battleButtons[1].SetActive(false);
        }
        else
        {
            battleButtons[0].SetActive(false);
            battleButtons[1].SetActive(true);
        }

        for (int i = 0; i < finalStars.Count; i++)
        {
            finalStars[i].gameObject.SetActive(i < config.winStarCount);
        }

        labelLevel.text = "LV." + config.playerLevel;
        labelExpAdd.prefix = "+";
        labelGold.prefix = "+";

        // This visibility is set again by the extraGold branch below, which overrides what is
        // decided here.
        if (config.playerAddExp > 0)
        {
            labelExpAdd.rollNumber((int)config.playerAddExp, 1.0f, 1);
        }
        else
        {
            labelExpAdd.gameObject.SetActive(false);
        }

        labelGold.rollNumber((int)config.winGold, 1.0f, 1);

        // Boss fights label the next button with the "again" text; other fights use "continue".
        if (GameCore.singleTon().fightMetadata.ifBoss == 1)
        {
            labelNext.text = Localization.Get("InGame_Again");
        }
        else
        {
            labelNext.text = Localization.Get("InGame_Continue");
        }

        // The starting fill is experience within the old level divided by the new level's
        // requirement.
        playerExpBar.GetComponent<UIProgressBar>().value = (float)config.leftExp / (float)config.totalExp;

        // Hides the whole gold row, the label's parent, when no gold was won.
        if (config.winGold <= 0)
        {
            labelGold.transform.parent.gameObject.SetActive(false);
        }

        bool bShowMainTreePoint = MainTaskData.mShowPoint || DailyTaskData.mShowPoint || ActivitiesInfoData.bAllShowRedPoint();
        MainTreePoint.gameObject.SetActive(bShowMainTreePoint);

        bool bShowHeroListPoint = HeroCardData.ShowAdvanceTips();
        HeroListPoint.gameObject.SetActive(bShowHeroListPoint);


        // Extra gold and the experience roller share one spot. A positive extraGold shows only the
        // extra gold; otherwise only the roller is shown.
        if (pConfig.extraGold > 0)
        {
            ExtraGoldLabel.text = pConfig.extraGold.ToString();
            ExtraGoldLabel.gameObject.SetActive(true);

            labelExpAdd.gameObject.SetActive(false);
        }
        else
        {
            ExtraGoldLabel.gameObject.SetActive(false);
            labelExpAdd.gameObject.SetActive(true);
        }

        // The buttons fade in after the item cells. Example: 3 items give 1.5 + 0.6 = 2.1 seconds,
        // matching the 0.2 second step between cells in playItemListAnim.
        ButtonTween.delay = 1.5f + 0.2f * config.winItems.Count;

        shareButton.SetActive(false);
        titleSprite.MakePixelPerfect();

        // Clearing first keeps callbacks from an earlier init from piling up.
        ButtonTween.onFinished.Clear();
        ButtonTween.onFinished.Add(new EventDelegate(showShareButton));
    }

    private void ShareFinishHandler(params object[] args)
    {
        shareButtonEff.SetActive(!PlayerDetailData.getCurrent().hasShared);
    }

    private void showShareButton()
    {
        // The button depends on function 57 being open in FunctionDataStore. Its effect stays on
        // until the player has shared.
        shareButton.SetActive(FunctionDataStore.isFunctionOpen(57));
        shareButtonEff.SetActive(!PlayerDetailData.getCurrent().hasShared);
    }

    public void exit()
    {
        if (exitEvent != null)
        {
            exitEvent();
        }
    }

    public void next()
    {
        if (nextEvent != null)
        {
            nextEvent();
        }
    }

    public void viewHero()
    {
        HeroMainPanelMark.GetInstance().BMark = true;
        HeroInfoGainMark.GetInstance().BMark = false;
        InstanceMapMark.GetInstance().BMark = false;

        if (exitEvent != null)
        {
            exitEvent();
        }
    }

    public void OnShareButton()
    {
        // Main-line battles pick a card by the level's map id: 33 to 35 gives 4, 36 to 37 gives 3,
        // anything else gives 1. Arena uses 2, crusade uses 5, and any other state keeps 1.
        int cardId = 1;

        if (Singleton<GameStateManager>.Instance.currentState == GameStateType.MainLineBattleMapState)
        {
            BattleLevelMetadata mLevelMetadata = BattleLevelDataStore.getLevelMetadataWithId(GameCore.singleTon().fightMetadata.belongLevel);
            int levelMapId = mLevelMetadata.setMap;
            if (levelMapId >= 33 && levelMapId <= 35)
            {
                cardId = 4;
            }
            else if (levelMapId >= 36 && levelMapId <= 37)
            {
                cardId = 3;
            }
            else
            {
                cardId = 1;
            }

        }
        else if (Singleton<GameStateManager>.Instance.currentState == GameStateType.ArenaBattleMapState)
        {
            cardId = 2;
        }
        else if (Singleton<GameStateManager>.Instance.currentState == GameStateType.BurningCrusadeBattleMapState)
        {
            cardId = 5;
        }

        // The card's shareTextID is used as a localization key for the dialog text.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipShare, Localization.Get(ShareContentDataStore.getDataByShareContentID(cardId).shareTextID.ToString()));
    }

    public void viewMainTree()
    {
        MainTreeMark.GetInstance().BMark = true;
        HeroInfoGainMark.GetInstance().BMark = false;
        InstanceMapMark.GetInstance().BMark = false;
        if (exitEvent != null)
        {
            exitEvent();
        }
    }

    public void showDamage()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.StatisticsPanel);
    }

    #region logic

    #region level up

    /// <summary>
    /// Level-up path: the bar fills from the old fraction to full and the level label switches. The
    /// bar then slides from empty to the new fraction. The 0.51 second wait outlasts the 0.5 second
    /// slide, so the label changes after the bar is full.
    /// </summary>
    protected IEnumerator playWithLevelUp()
    {
        yield return new WaitForSeconds(0.8f);

        playerExpBar.slideTo(1.0f, 0.5f, (float)config.leftExp / (float)config.totalExp);

        yield return new WaitForSeconds(0.51f);

        labelLevel.text = "LV." + config.newPlayerLevel;
        playerExpBar.slideTo((float)config.leftExpAfterAdd / (float)config.totalExp, 0.5f, 0f);

        yield return new WaitForSeconds(0.3f);

        // The hero list waits until the upgrade dialog closes, through its closeEvent.
        UIWindow tWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipTeamUpgrade, config.playerLevel, config.newPlayerLevel);
        tWindow.closeEvent += showHero;

        // After the level change, requests current energy, max energy and experience, and reports
        // the new role level to the SDK.
        System.Collections.Generic.List<int> AttNames = new System.Collections.Generic.List<int>();
        AttNames.Add((int)PlayerAttributeType.CurrentEnergy);
        AttNames.Add((int)PlayerAttributeType.MaxEnergy);
        AttNames.Add((int)PlayerAttributeType.Experience);
        PlayerAttributeData.RequestPlayerAttributeData(AttNames);

        SDKInterface.Instance.upgradeRole(RoleDetailData.getByPlayer(config.newPlayerLevel));
    }

    #endregion


    #region no level up

    /// <summary>
    /// Same-level path. Example: leftExp 200, leftExpAfterAdd 350 and totalExp 1000 slide the bar
    /// from 0.2 to 0.35.
    /// </summary>
    protected IEnumerator playWithoutLevelUp()
    {
        yield return new WaitForSeconds(0.8f);

        playerExpBar.slideTo((float)config.leftExpAfterAdd / (float)config.totalExp, 0.5f, (float)config.leftExp / (float)config.totalExp);

        yield return new WaitForSeconds(0.3f);

        showHero(null);
    }
    #endregion

    #region show hero

    /// <summary>
    /// The signature matches a window's closeEvent, so this can follow the upgrade dialog; the path
    /// without a level-up passes null.
    /// </summary>
    private void showHero(UIWindow window)
    {
        StartCoroutine("playHeroListAnim");
    }

    protected IEnumerator playHeroListAnim()
    {
        // Every hero cell is added at once, with no wait between them; only the skill step is
        // delayed.
        for (int i = 0; i < config.heroConfigs.Count; i++)
        {
            GameObject heroObj = NGUITools.AddChild(mHeroGrid.gameObject, heroPref);
            heroObj.name = (100 + i).ToString();

            heroObj.GetComponent<HeroResultCell>().configHeroResultCell(config.heroConfigs[i]);

            // Repositioning after each add lays out the newly added child.
            mHeroGrid.Reposition();
        }

        yield return new WaitForSeconds(0.5f);

        showSkillUnLock(null);
    }

    #endregion

    #region show skill unlock

    /// <summary>
    /// Takes skillUnlocks from the front, one per call, and so empties the list. An entry with
    /// bSkillOpen opens a dialog, and the chain resumes after that dialog closes, through
    /// delayShow. Other entries are skipped at once. When the list is empty, the items are shown.
    /// </summary>
    private void showSkillUnLock(UIWindow window)
    {
        if (config.skillUnlocks.Count > 0)
        {
            SkillOpenUIData tSkillUnlockData = config.skillUnlocks[0];
            config.skillUnlocks.RemoveAt(0);

            if (tSkillUnlockData.bSkillOpen)
            {
                UIWindow tWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgSkillOpen, tSkillUnlockData);
                tWindow.closeEvent += delayShow;
            }
            else
            {
                showSkillUnLock(null);
            }
        }
        else
        {
            showItem();
        }
    }

    private void delayShow(UIWindow pWindow)
    {
        StartCoroutine("delayShowOne");
    }

    /// <summary>
    /// Short pause after a dialog closes, before the next unlock or the items.
    /// </summary>
    protected IEnumerator delayShowOne()
    {
        yield return new WaitForSeconds(0.1f);
        showSkillUnLock(null);
    }

    #endregion

    #region item show

    private void showItem()
    {
        StartCoroutine("playItemListAnim");
    }

    /// <summary>
    /// Keys are copied into a list so items can be taken by index. At most six cells are created,
    /// 0.2 seconds apart.
    /// </summary>
    protected IEnumerator playItemListAnim()
    {
        List<int> tItemIDs = new List<int>();

        foreach (int tItemID in config.winItems.Keys)
        {
            tItemIDs.Add(tItemID);
        }


        for (int i = 0; i < 6; i++)
        {
            if (i < tItemIDs.Count)
            {
                GameObject heroObj = NGUITools.AddChild(mItemGrid.gameObject, itemPref);
                heroObj.name = (100 + i).ToString();

                heroObj.GetComponent<RewardCell>().configRewardCell(tItemIDs[i], config.winItems[tItemIDs[i]]);

                mItemGrid.Reposition();

                yield return new WaitForSeconds(0.2f);
            }
        }
    }


    #endregion
    #endregion
}
