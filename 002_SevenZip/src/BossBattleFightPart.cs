/*
 * Shows the boss fight screen and handles its buttons. initBossBattleFightPart takes a config,
 * spawns or reuses a boss background preview, hides the five sub-panels, and then shows the one
 * that fits the state: open, wait, battle, CD or lock. OnEnable subscribes to the clear-CD event
 * and hooks two TimerCounter components, whose ticks refresh the boss time label and the CD
 * countdown with its diamond cost. OnDisable undoes all of this, so the object must be enabled
 * before init is called. The open, fight and clearCD buttons check the config's resource flags,
 * then show a tip or a yes/no dialog. The confirm callbacks send server requests behind a wait
 * dialog.
 */
using UnityEngine;

public class BossBattleFightPart : MonoNotifier {
    /// <summary>
    /// Set by initBossBattleFightPart and read by every button handler and timer tick, so none of
    /// them may run before the first init.
    /// </summary>
    private BossBattleFightConfig      config;

    public UILabel      labelBoss;
    public UILabel      labelDescription;
    public UILabel      labelHP;
    public UIProgressBar hpBar;
    public UILabel      labelBossTime;
    public UILabel      labelOpenCost;
    public UILabel      labelOpenItemCount;
    public ItemIconNormal openItemIcon;
    public UILabel      labelFightCost;
    public UILabel      labelLockDetail;
    public UILabel      labelClearCost;
    public UILabel      labelCD;

    public GameObject   openPart;
    public GameObject   waitPart;
    public GameObject   battlePart;
    public GameObject   cdPart;
    public GameObject   lockPart;

    private GameObject bossBK;
    private BossPreview bossPreview;

    [SerializeField]
    private GameObject previewPrefab;

    //变量
    private int         currentClearDiamond;
    /// <summary>
    /// Created in OnEnable, not in init, so initBossBattleFightPart depends on the object having
    /// been enabled first.
    /// </summary>
    private TimerCounter bossTimer;
    private TimerCounter cdTimer;

    //初始
    void OnEnable() {
        AddEventHandler(BossBattleEvent.ClearCD.ToString(), clearCDBack);
        // On the first enable the field is null and a TimerCounter is attached to the label. Later
        // enables fetch that same component instead of adding another one.
        if (bossTimer == null) {
            bossTimer = labelBossTime.gameObject.AddComponent<TimerCounter>();
        } else {
            bossTimer = labelBossTime.gameObject.GetComponent<TimerCounter>();
        }
        // Added on every enable and removed in OnDisable, so the label handler stays subscribed
        // once, not once per enable.
        bossTimer.countEvent += this.setBossTime;

        if(cdTimer == null) {
            cdTimer = labelCD.gameObject.AddComponent<TimerCounter>();
        } else {
            cdTimer = labelCD.gameObject.GetComponent<TimerCounter>();
        }
        cdTimer.countEvent += this.setCDTime;
        
        //开启显示模式的BOSS背景
        if (Singleton<SceneManager>.Instance != null)
        {
            // The scene renderer state is saved here before the boss background applies its own
            // settings. recoverRendererSetting in OnDisable restores it.
            Singleton<SceneManager>.Instance.recordRendererSetting();
        }

        // bossBK stays null until the first initBossBattleFightPart, so the first enable only
        // records settings. Later enables re-show the existing background and reapply its
        // settings.
        if (bossBK != null)
        {
            bossBK.SetActive(true);
            RendererSettingParams bkRSp = bossBK.GetComponent<RendererSettingParams>();
            bkRSp.activeSettings();
        }
    }

    void OnDisable() {
        RemoveEventHandler(BossBattleEvent.ClearCD.ToString(), clearCDBack);
        // Assumes OnEnable has already created both timers. That holds because Unity calls
        // OnDisable only after OnEnable.
        bossTimer.countEvent -= this.setBossTime;
        cdTimer.countEvent -= this.setCDTime;

        if (Singleton<SceneManager>.Instance != null)
        {
            Singleton<SceneManager>.Instance.recoverRendererSetting();
        }

        if (bossBK != null)
        {
            bossBK.SetActive(false);
        }
    }

    /// <summary>
    /// Must be called while the object is active, because it uses the timers created in OnEnable.
    /// It can be called repeatedly: the background is instantiated once and reused, and all
    /// sub-panels are reset each time.
    /// </summary>
    public void initBossBattleFightPart(BossBattleFightConfig pConfig) {
        config = pConfig;

        //boss背景
        if (bossBK != null)
        {
            bossBK.SetActive(true);
        }
        else
        {
            bossBK = (GameObject)Instantiate(previewPrefab);
        }
        // Renderer settings are applied on every init, including the first one, where OnEnable ran
        // before the background existed.
        RendererSettingParams bkRSp = bossBK.GetComponent<RendererSettingParams>();
        bkRSp.activeSettings();

        if(bossPreview == null)
        {
            bossPreview = bossBK.GetComponent<BossPreview>();
        }
        // The model is switched on every call, so one preview instance can show whichever boss the
        // config names.
        bossPreview.setModel(config.bossID);

        //信息
        labelBoss.text = config.bossName;
        labelDescription.text = config.bossDescription;

        //隐藏全部
        openPart.SetActive(false);
        waitPart.SetActive(false);
        battlePart.SetActive(false);
        cdPart.SetActive(false);
        lockPart.SetActive(false);

        // Not fighting: a master (isMaster) sees the open panel, anyone else sees the wait panel.
        // HP is hidden and the boss timer is stopped because no fight is running.
        if (config.isFighting == false) {
            //未开启BOSS战 是否族长 开启或等待
            if (config.isMaster) {
                openPart.SetActive(true);
            }
            else {
                waitPart.SetActive(true);
            }
            labelHP.text = string.Empty;
            hpBar.gameObject.SetActive(false);
            //秒表
            bossTimer.stopCounting();

            labelOpenCost.text = Tools.ChangeColor(config.openCost.ToString(), 
                                                   config.isGoldEnough ? TextColor.Yellow : TextColor.Red);
            labelOpenItemCount.text = Tools.ChangeColor(config.openItemCount.ToString(), 
                                                        config.isItemEnough ? TextColor.Yellow : TextColor.Red);
            openItemIcon.InitItemIcon(config.openItemID, true);
        }
        else {
            // Resets GameCore's hasCheckedBossResult flag whenever an active fight is displayed.
            GameCore.singleTon().hasCheckedBossResult = false;

            //已开启BOSS战 是否有CD
            if (config.isLocked == false) {
                if (config.isInCD == false) {
                    //攻打BOSS 隐藏秒表
                    battlePart.SetActive(true);
                    cdTimer.stopCounting();
                } else {
                    //挑战CD
                    cdPart.SetActive(true);
                    // Uses the same cost formula as setCDTime, so the label is correct before the
                    // first tick arrives.
                    currentClearDiamond = Mathf.CeilToInt(config.fightCD / 30000f) * config.cdConst;
                    labelClearCost.text = Tools.ChangeColor(currentClearDiamond.ToString(), 
                                                            config.isDiamondEnough ? TextColor.Yellow : TextColor.Red);
                    labelCD.text = string.Format(Localization.Get("BossBattle_CD"), UsefulMath.getMinuteTime(config.fightCD));

                    // Ticks every 1000 ms. Each tick calls setCDTime through the handler added in
                    // OnEnable, which refreshes both the countdown and the clear cost.
                    cdTimer.startCountSeconds(config.fightCD * 1000, 1000L, true);
                }
            } else {
                //挑战被限制
                lockPart.SetActive(true);
                labelLockDetail.text = config.lockDetail;
            }
            // HP, the bar and the boss timer are shown in every fighting branch: battle, CD and
            // lock.
            labelHP.text = config.bossHp.ToString() + "/" + config.bossMaxHp; ;
            hpBar.gameObject.SetActive(true);
            // The cast to float avoids integer division, which would give 0 for any HP below max.
            // For example, 300 / 1000 gives 0.3.
            hpBar.value = (float)config.bossHp / config.bossMaxHp;
            labelBossTime.text = Tools.AddTimeZone(string.Format(Localization.Get("BossBattle_TimeLeft"), UsefulMath.getTime(config.bossTimeLeft)));
            bossTimer.startCountSeconds(config.bossTimeLeft, 1000L, true);

            labelFightCost.text = Tools.ChangeColor(config.fightCost.ToString(), config.isEnergyEnough ? TextColor.Yellow : TextColor.Red);
        }
    }

    /// <summary>
    /// Gold is checked before the item, and each shortage shows its own tip and stops there. The
    /// confirmation dialog appears only when both are enough, and its Yes leads to sendOpen through
    /// sureOpen.
    /// </summary>
    public void open() {
        if (config.isGoldEnough == false) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("BossBattle_NotEnoughGold"));
            return;
        }
        if(config.isItemEnough == false) {
            string itemName =
                Localization.Get(ItemDataStore.getItemData(config.openItemID).itemNameID.ToString());
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, string.Format(Localization.Get("BossBattle_NotEnoughItem"), itemName));
            return;
        }

        // The 'true' argument and the two empty strings are passed unchanged to DlgYesNoUIData.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, 
            new DlgYesNoUIData(sureOpen, 
                               Localization.Get("BossBattle_OpenBossTitle"), 
                               Localization.Get("BossBattle_OpenBossContent"), 
                               DlgYesNoType.YesNo,
                               string.Empty,
                               string.Empty,
                               true));
    }
    /// <summary>
    /// Any button other than Yes, including No, just leaves the dialog closed without sending a
    /// request.
    /// </summary>
    private void sureOpen(int pChoose) {
        if (pChoose == (int)DlgButtonType.Yes) {
            sendOpen();
        }
    }

    /// <summary>
    /// Without enough energy, opens the energy purchase window instead of fighting. Otherwise it
    /// sets the background mask types before switching game state.
    /// SocialityBossBattlePanel.closeBossBattle resets those mask types to null.
    /// </summary>
    public void fight() {
        if (config.isEnergyEnough == false) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyEnergyPanel);
            return;
        }

        GameCore.singleTon().maskBGTypes = config.bossBGTypes;
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.Fight);
        Singleton<GameStateManager>.Instance.changeState(GameStateType.BossBattleMapState);
    }

    /// <summary>
    /// Without enough diamonds, opens the VIP recharge window. Otherwise it asks for confirmation
    /// and quotes currentClearDiamond as last set by init or a CD tick.
    /// </summary>
    public void clearCD() {
        if (config.isDiamondEnough == false) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, (int)eVipEnumType.RechargeVip);
            return;
        }

        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, 
            new DlgYesNoUIData(sureClear, 
                               Localization.Get("BossBattle_ClearCDTitle"), 
                               string.Format(Localization.Get("BossBattle_ClearCDContent"), currentClearDiamond), 
                               DlgYesNoType.YesNo,
                               string.Empty,
                               string.Empty,
                               true)); 
    }
    private void sureClear(int pChoose) {
        if (pChoose == (int)DlgButtonType.Yes) {
            sendClearCD();
        }
    }

    /// <summary>
    /// Boss timer tick handler. pMS is the remaining time, formatted through UsefulMath.getTime and
    /// localized the same way as in init.
    /// </summary>
    private void setBossTime(long pMS) {
        labelBossTime.text = Tools.AddTimeZone(
            string.Format(Localization.Get("BossBattle_TimeLeft"), 
                          UsefulMath.getTime(pMS)));
    }

    /// <summary>
    /// CD tick handler. Each started 30,000 ms block costs cdConst diamonds: 45000 gives
    /// CeilToInt(1.5) = 2, so 2 × cdConst, and 30000 gives 1 × cdConst. The colour still uses the
    /// isDiamondEnough flag from the config.
    /// </summary>
    private void setCDTime(long pMS) {
        currentClearDiamond = Mathf.CeilToInt(pMS / 30000f) * config.cdConst;
        labelClearCost.text = Tools.ChangeColor(currentClearDiamond.ToString(), 
                                                config.isDiamondEnough ? TextColor.Yellow : TextColor.Red);
        labelCD.text = string.Format(Localization.Get("BossBattle_CD"), 
                               UsefulMath.getMinuteTime(pMS));
    }

    /// <summary>
    /// Builds the rank list from the current BossBattleCheckData, not from this panel's config.
    /// </summary>
    public void openHarmRank() {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityBossHarmRank, 
                                                       SocialityBossHarmRankConfig.configSocialityBossHarmRank(BossBattleCheckData.getCurrent()));
    }

    //服务器相关
    private void sendOpen() {
        // The wait dialog stays up until a handler closes it, such as clearCDBack or
        // SocialityBossBattlePanel.updateBossBattle.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        BossBattleOpenData.requestBossBattleOpenData(config.bossID);
    }

    private void sendClearCD() {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        BossBattleClearCDData.requestBossBattleClearCDData();
    }

    /// <summary>
    /// Reply to the clear-CD request. It closes the wait dialog and asks for fresh check data so
    /// the panel can redraw with the new CD state.
    /// </summary>
    private void clearCDBack(params object[] pArgs) {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        BossBattleCheckData.requestBossBattleCheckData();
    }
}
