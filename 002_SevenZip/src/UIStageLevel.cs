/*
 * Fills a stage-level detail dialog from a BattleLevelMetadata and handles its fight, reset and
 * sweep buttons. SetLevelData picks the fight for this level, stores it with the player's
 * StageLevelData, and rebuilds labels, rating marks, monster icons and drop icons. OnOpen calls it
 * with args[0] and registers OnDataUpdata so a chapter-update event redraws the dialog for the
 * same level. Button handlers check function unlocks, energy, remaining attempts, VIP limits and
 * diamonds in turn, then send a request, change game state or open a yes/no dialog whose callback
 * acts only when it receives 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIStageLevel : UIDialog {
    public UILabel title;
    public UILabel description;
    public UILabel expendPower;
    public UILabel fightCount;
    public UIButton FightButton;
    public UILabel LeftResetTime;
    public UIButton ResetButton;
    public UILabel ResetTakeDiamond;
    public UITable heros;
    public UITable drops;
    public UILabel SweptLabel;
    public GameObject SweptObject;
    public UILabel FreeSweptLabel;
    public GameObject CardObject;
    
    /// <summary>
    /// Raised from OnFightButtonClick just before the battle state is entered, and only after the
    /// energy and attempt checks pass.
    /// </summary>
    public event EventWithNoArgs fightEvent;

    public GameObject LeftFightTime;
	public GameObject RatedParent;
	public GameObject UnRatedParent;

    public List<UISprite> PrograssTip;
    public List<UISprite> PrograssNum;
    public GameObject[] rating;

    /// <summary>
    /// Set by SetLevelData and read by every button handler, so SetLevelData must run before any of
    /// them.
    /// </summary>
    private BattleFightMetadata fightMetadata;
    private StageLevelData stageLevelData;
    private BattleLevelMetadata battleLevelMetadata;

    /// <summary>
    /// Rebuilds the whole dialog, so calling it again, as OnDataUpdata does, refreshes every part.
    /// </summary>
    public void SetLevelData(BattleLevelMetadata levelData) {
        battleLevelMetadata = levelData;
        BattleFightDataStore fdataStore = Singleton<DataManager>.Instance.getDataStore<BattleFightDataStore>();
        StageData sData = Singleton<DataManager>.Instance.getData<StageData>();
        
        // Picks the first chapterID matching the current elite or normal fight, else the last one;
        // chapterIndex is 1-based. E.g. chapterID {101, 102, 103} with current normal fight 102
        // gives fightId 102 and chapterIndex 2. With an empty array fightId stays -1 and is looked
        // up as "-1".
        int fightId = -1;
        int chapterIndex = 0;
        for (int i = 0; i < levelData.chapterID.Length; i++) {
            if (levelData.chapterID[i] == sData.currentEliteFightId
                || levelData.chapterID[i] == sData.currentNormalFightId
                || i == levelData.chapterID.Length - 1) {
                chapterIndex = i + 1;
                fightId = levelData.chapterID[i];
                break;
            }
        }
        fightMetadata = fdataStore.getMetadataWithKey(fightId.ToString());
        stageLevelData = sData.getLevelDataWithSplit(levelData.levelID);
        title.text = levelData.levelName + "  " + Localization.Get(fightMetadata.chapterNameID.ToString());
        description.text = Localization.Get(fightMetadata.describeID.ToString());
        // The energy cost is green when the player's current energy covers it and red otherwise.
        expendPower.text = PlayerDetailData.getCurrent().energy >= fightMetadata.passEnergyCost ? (Tools.ChangeColor( string.Format("{0}",fightMetadata.passEnergyCost),TextColor.Green)) : (Tools.ChangeColor(string.Format("{0}",fightMetadata.passEnergyCost),TextColor.Red));
        int SweptCount = BagData.GetItemCount(20000276);
        // The count of item 20000276 is shown green when positive and red at zero; the sweep
        // section is visible only for a rating of 3.
        SweptLabel.text = SweptCount > 0 ? Tools.ChangeColor("x" + SweptCount.ToString(), TextColor.Green) : Tools.ChangeColor("x" + SweptCount.ToString(), TextColor.Red);
        SweptObject.gameObject.SetActive(stageLevelData.rating == 3);

        VIPMetadata vip = VIPDataStore.getVIPMetadata(PlayerDetailData.getCurrent().vipLevel);
        // Free sweeps left are the VIP allowance minus those already used; when none remain the
        // card object is shown in place of the free-sweep label.
        int FreeSweptCount = vip.freeSweepCount - VIPDetail.getCurrent().freeSweptCount;
		if (FreeSweptCount > 0) {
			FreeSweptLabel.text = Tools.ChangeColor (Localization.Get ("Swept_Free"), TextColor.Yellow) + " " + Tools.ChangeColor (FreeSweptCount.ToString () + "/" + vip.freeSweepCount.ToString (), TextColor.Green);
			FreeSweptLabel.gameObject.SetActive (true);
			CardObject.gameObject.SetActive (false);
		} else {
			CardObject.gameObject.SetActive (true);
			FreeSweptLabel.gameObject.SetActive (false);
		}
		// Rating 0 shows only the progress tip and number for this chapterIndex, e.g. chapterIndex
		// 2 activates element 1 of each list; the attempt group and unrated group appear only for
		// an odd setMap.
		if (stageLevelData.rating == 0) {
            fightCount.gameObject.SetActive(false);
			for (int i = 0; i < PrograssTip.Count; i++) {
                PrograssTip[i].gameObject.SetActive (i == chapterIndex-1);
			}
			for (int i = 0; i < PrograssNum.Count; i++) {
                PrograssNum[i].gameObject.SetActive (i == chapterIndex-1);
			}
			RatedParent.gameObject.SetActive(false);
			LeftFightTime.SetActive(battleLevelMetadata.setMap % 2 == 1);
			UnRatedParent.gameObject.SetActive (battleLevelMetadata.setMap % 2 == 1);
		} else {
			RatedParent.gameObject.SetActive(true);
			UnRatedParent.gameObject.SetActive(false);
			fightCount.gameObject.SetActive(true);
			// Remaining attempts are challengeNumber minus fightCount, e.g. 3 - 1 = 2 shown in
			// green; zero or less is shown in red.
			int leftCount = fightMetadata.challengeNumber - stageLevelData.fightCount;
			fightCount.text = leftCount > 0 ? Tools.ChangeColor(string.Format(Localization.Get("DayLeftCountFormat"), leftCount, fightMetadata.challengeNumber), TextColor.Green) : Tools.ChangeColor(string.Format(Localization.Get("DayLeftCountFormat"), leftCount, fightMetadata.challengeNumber), TextColor.Red);
			// Activates only the mark whose position matches the rating 1 to 3, so rating needs at
			// least three entries.
			for (int i=0;i<3;i++) {
				rating[i].SetActive(i+1==stageLevelData.rating);
			}
			LeftFightTime.SetActive(true);
		}

        // Once all attempts are used, the reset button replaces the fight button.
        if (stageLevelData.fightCount >= fightMetadata.challengeNumber) {
            FightButton.gameObject.SetActive(false);
            ResetButton.gameObject.SetActive(true);
            LevelType type = BattleLevelDataStore.getLevelTypeWithId(stageLevelData.levelId);
            int maxCount = VIPDataStore.getResetCountOfLevel(vip, type);
            int usedCount = stageLevelData.resetCount;
            // Shows resets left over the VIP maximum for this level type, e.g. a maximum of 2 with
            // 1 used gives "1/2" in green.
            string format = (maxCount - usedCount) > 0 ? Tools.ChangeColor(string.Format("{0}/{1}",maxCount-usedCount,maxCount),TextColor.Green) : Tools.ChangeColor(string.Format("{0}/{1}", maxCount - usedCount, maxCount), TextColor.Red);
            LeftResetTime.text = string.Format(Localization.Get("FreeResetCount"), format);
            // The price is for the next reset, resetCount + 1; with no entry for that number the
            // diamond label keeps its earlier text.
            ResetLevelMetadata reset = ResetLevelDataStore.getResetLevelMetadata(stageLevelData.resetCount + 1);
            if (reset != null) {
                ResetTakeDiamond.text = reset.costDiamond <= PlayerDetailData.getCurrent().diamond ? Tools.ChangeColor(reset.costDiamond.ToString(),TextColor.Green) : Tools.ChangeColor(reset.costDiamond.ToString(),TextColor.Red);
            }
        } else {
            FightButton.gameObject.SetActive(true);
            ResetButton.gameObject.SetActive(false);
        }

        // Old icons are destroyed before new ones are added so a redraw does not stack them.
        foreach (Transform child in heros.transform) {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < fightMetadata.monsterInfo.Length; i++) {
            MonsterHero monster = null;
            // Every monster except the last uses the normal prefab; the last entry is shown with
            // the boss prefab.
            if (i < fightMetadata.monsterInfo.Length - 1) {
                monster = ((GameObject)GameObject.Instantiate(Resources.Load("UIs/Stage/NormalMonster"))).GetComponent<MonsterHero>();
                monster.name = string.Format("Monster_{0}", i);
            } else {
                monster = ((GameObject)GameObject.Instantiate(Resources.Load("UIs/Stage/BossMonster"))).GetComponent<MonsterHero>();
                monster.name = "Z_Boss";
            }
            monster.transform.parent = heros.transform;
            monster.transform.localScale = Vector3.one;
            MonsterMetadata mData = MonsterDataStore.getDataByID(fightMetadata.monsterInfo[i]);
            // The icon is configured only when both the monster and its hero metadata are found;
            // otherwise the prefab is added unconfigured.
            if (mData != null) {
                HeroMetadata data = HeroDataStore.getDataByHeroID(mData.heroID);
                if (data != null) {
                    monster.configHeroIconItem(data.heroID, HeroDataStore.getIconOfAvatarIndex(data, 0), mData.quality, mData.heroStar, mData.heroLevel);
                }
            }
        }
        heros.repositionNow = true;


        foreach (Transform child in drops.transform) {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < fightMetadata.rewardItem.Length; i++) {
            // One drop icon is created at 0.8 scale for each rewardItem id.
            ItemIconNormal item = ResourceLoader.AddNormalItem(drops.transform, 0.8f);
            item.gameObject.name = string.Format("DropItem_{0}", i);
            ItemMetadata idata = ItemDataStore.getItemData(fightMetadata.rewardItem[i]);
            item.InitItemIcon(fightMetadata.rewardItem[i],true);
        }
        drops.repositionNow = true;
    }

    protected override void OnClose() {
        RemoveEventHandler(StageDataEvent.StageDataEventUpdateAllChapter.ToString(), OnDataUpdata);
    }

    protected override void OnOpen(params object[] args) {
        AddEventHandler(StageDataEvent.StageDataEventUpdateAllChapter.ToString(), OnDataUpdata);
        // Without an argument the dialog is not filled and battleLevelMetadata keeps whatever
        // value it already had.
        if (args.Length > 0) {
            this.SetLevelData((BattleLevelMetadata)args[0]);
        }
    }

    /// <summary>
    /// Redraws with the level passed to the last SetLevelData call.
    /// </summary>
    public void OnDataUpdata(params object[] objs) {
        this.SetLevelData(this.battleLevelMetadata);
    }

    public void OnCloseButton() {
        this.CloseWindow();
    }

    public void OnFightButtonClick() {
        // Energy is checked before attempts, so a player short of both sees the energy purchase
        // panel.
        if (!PlayerDetailData.hasEnoughEnergy(fightMetadata.passEnergyCost)) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyEnergyPanel);
            return;
        }

        if (stageLevelData.fightCount >= fightMetadata.challengeNumber) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("MAXFIGHT"));
            return;
        }
        if (fightEvent != null)
        fightEvent();
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.Fight);
        // GameCore receives the chosen fight and the guide check result before the state switches
        // to the main-line battle map.
        GameCore.singleTon().fightMetadata = fightMetadata;
        GameCore.singleTon().isGuideOn = Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.FightScreen,false,GuideTirggerType.None);
        Singleton<GameStateManager>.Instance.changeState(GameStateType.MainLineBattleMapState);
    }

    public void OnResetButtonClick() {
        VIPMetadata vData = VIPDataStore.getVIPMetadata(PlayerDetailData.getCurrent().vipLevel);
        LevelType type = BattleLevelDataStore.getLevelTypeWithId(stageLevelData.levelId);
        // No resets left for this VIP level offers a dialog leading to the VIP system; otherwise
        // the next reset's price is compared with the player's diamonds, giving either a
        // not-enough-diamond dialog or a confirmation whose callback sends the reset request. With
        // no price entry nothing happens.
        if (VIPDataStore.getResetCountOfLevel(vData, type) <= stageLevelData.resetCount) {
            DlgYesNoUIData tUIData = new DlgYesNoUIData(OnNotEnoughTimeDlg, Localization.Get("ResetLevelTitle"), Localization.Get("ResetLevelTips"), DlgYesNoType.YesNo, Localization.Get("LookVIP"), string.Empty, true);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tUIData);
        } else {
            ResetLevelMetadata reset = ResetLevelDataStore.getResetLevelMetadata(stageLevelData.resetCount + 1);
            if (reset == null) return;
            if (reset.costDiamond > PlayerDetailData.getCurrent().diamond) {
                DlgYesNoUIData tUIData = new DlgYesNoUIData(OnNotEnoughDiamondDlg, Localization.Get("NotEnoughDiamond"), Localization.Get("NotEnoughDiamondTips"));
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tUIData);
            } else {
                DlgYesNoUIData tUIData = new DlgYesNoUIData(OnResetDlg, Localization.Get("Sys_TipTitle"), string.Format(Localization.Get("ResetStrongHoldTips"), reset.costDiamond));
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tUIData);
            }
        }
    }


    public void swept() {
        string message = string.Empty;
        // Both sweep entry points first check that function 38 is open at the player's level and
        // show its message if not.
        bool functionIsOpen = FunctionDataStore.isFunctionOpen(38, PlayerDetailData.getCurrent().level, out message);
        if (!functionIsOpen) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, message);
            return;
        }
        sweptWithCount(1);
    }

    public void sweptAll() {
        string message = string.Empty;
        bool functionIsOpen = FunctionDataStore.isFunctionOpen(38, PlayerDetailData.getCurrent().level, out message);
        if (!functionIsOpen) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, message);
            return;
        }
        // Sweeping all also needs the VIP level set in the constant data, and it asks for every
        // remaining attempt, e.g. 5 - 2 = 3 sweeps.
        if (PlayerDetailData.getCurrent().vipLevel < ConstDataStore.getDefault().vipLevelSweepAll) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, string.Format(Localization.Get("SweepALL_VIP"), ConstDataStore.getDefault().vipLevelSweepAll));
            return;
        }
        sweptWithCount(fightMetadata.challengeNumber - stageLevelData.fightCount);
    }

    /// <summary>
    /// pCount 1 uses the single sweep request, and any other value uses the sweep-all request.
    /// </summary>
    private void sweptWithCount(int pCount) {
        int leftCount = fightMetadata.challengeNumber - stageLevelData.fightCount;
        // Checked before any cost, so an exhausted level shows the maximum message even when
        // energy is short.
        if (leftCount <= 0) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("MAXFIGHT"));
            return;
        }

        // Costs scale with pCount, e.g. an energy cost of 6 and pCount 3 need 18 energy and 15
        // diamonds.
        int costPower = fightMetadata.passEnergyCost * pCount;
        int costDiamond = 5 * pCount;
        int FreeSweptCount = VIPDetail.getVIPFreeSweptCount();
        int SweptCount = BagData.GetItemCount(20000276);
        if (!PlayerDetailData.hasEnoughEnergy(costPower)) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyEnergyPanel);
            return;
        }

        // Any free sweep or any item 20000276 sends the request at once, whatever pCount is; only
        // when both are zero is the diamond route offered.
        if (FreeSweptCount > 0 || SweptCount > 0) {
            if (pCount == 1) {
                SweptStageData.RequestSweptLevel(fightMetadata.chapterID);
            } else {
                SweptStageData.RequestSweptLevelAll(fightMetadata.chapterID);
            }
        } else {
            // With enough diamonds the confirmation's callback matches pCount; without them the
            // dialog leads to the VIP system page instead.
            if (PlayerDetailData.hasEnoughDiamond(costDiamond)) {
                EventWithOneArg<int> callback = null;
                if (pCount == 1) {
                    callback = OnDiamondSweptOnce;
                } else {
                    callback = OnDiamondSweptAll;
                }
                DlgYesNoUIData tUIData = new DlgYesNoUIData(callback, Localization.Get("Swept_NoEnoughTickets"), string.Format(Localization.Get("SaodangNotHaveTips"), costDiamond));
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tUIData);
            } else {
                DlgYesNoUIData tUIData = new DlgYesNoUIData(OnRechager, Localization.Get("Swept_Sure"), Localization.Get("NotEnoughDiamondTips"));
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tUIData);
            }
        }
    }

    /// <summary>
    /// Every dialog callback below acts only when result is 1; any other value leaves things
    /// unchanged.
    /// </summary>
    void OnResetDlg(int result) {
        if (result == 1) {
            StageData.RequestRestLevel(fightMetadata.chapterID);
        }
    }

    void OnNotEnoughDiamondDlg(int result) {
        if (result == 1) {
            // Opens the VIP system with argument 1, as OnRechager does; OnNotEnoughTimeDlg passes
            // 0.
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 1);
        }
    }

    void OnNotEnoughTimeDlg(int result) {
        if (result == 1) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 0);
        }
    }

    void OnRechager(int result){
        if (result == 1) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 1);
        }
    }

    void OnDiamondSweptOnce(int result) {
        if (result == 1) {
            // The wait dialog opens before the sweep request is sent.
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
            SweptStageData.RequestSweptLevel(fightMetadata.chapterID);
        }
    }

    void OnDiamondSweptAll(int result) {
        if (result == 1) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
            SweptStageData.RequestSweptLevelAll(fightMetadata.chapterID);
        }
    }
}
