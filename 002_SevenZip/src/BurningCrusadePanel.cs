/*
 * Drives the expedition map window. Init spawns one enemy marker and one chest marker per row of
 * BurningCrusadeDataStore, and OnOpen wires four crusade events before drawing progress. Several
 * handlers share a request-and-wait pattern: when needed data is absent they open the wait dialog,
 * send a request and return, and the matching event calls the same handler again to finish. Check
 * data decides which markers are passed and which one is current, and the map is scrolled so the
 * current marker sits near the middle. Enemy clicks open a detail view whose fight and sweep
 * callbacks lead to a state change or a sweep request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 远征地图
/// </summary>
public class BurningCrusadePanel : UIWindow {
    public UIPanel mainPanel;
    public UIPanel mapPanel;
    public GameObject pointsContainer;
    public GameObject enemyPrefab;
    public GameObject chestPrefab;
    public GameObject enemyDetailPrefab;
    public GameObject chestDetailPrefab;

    public UILabel labelResetCount;
    public UILabel shieldCount;

    /// <summary>
    /// Rows from the data store in index order; index i of enemies and chests both belong to
    /// crusadePoints[i].
    /// </summary>
    private List<BurningCrusadeMetadata> crusadePoints;
    private List<BurningCrusadeEnemy> enemies;
    private List<BurningCrusadeChest> chests;

    private int currentEnemyIndex;
    private int currentChestIndex;

    /// <summary>
    /// Horizontal drag fraction from 0 to 1, computed by refreshCrusade and applied later by
    /// delayReset.
    /// </summary>
    private float _moveAmount;
    /// <summary>
    /// Most recently opened enemy detail, closed by sweptFinish when a sweep completes.
    /// </summary>
    private BurningCrusadeEnemyDetail currentEnemyDetail;

	protected override void OnOpen (params object[] args)
	{
		// The map panel sits one depth above the window's own panel and the main controls two
		// above, so the controls draw over the map.
		mainPanel.depth = gameObject.GetComponent<UIPanel> ().depth + 2;
		mapPanel.depth = gameObject.GetComponent<UIPanel> ().depth + 1;

        UIWindowManager.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);

        AddEventHandler(CrusadeEvent.CrusadeCheck.ToString(), refreshCrusade);
        AddEventHandler(CrusadeEvent.CrusadeEnemy.ToString(), refreshEnemyDetail);
        AddEventHandler(CrusadeEvent.CrusadeChest.ToString(), showChestReward);
        AddEventHandler(CrusadeEvent.CrusadeSwept.ToString(), sweptFinish);
        // BMark is set true here and cleared in onCloseButton.
        BurningMark.GetInstance().BMark = true;
        refreshCrusade();
	}

    protected override void OnClose()
    {
        UIWindowManager.Instance.worldUIInstance.RecoveryResourceBar();

        RemoveEventHandler(CrusadeEvent.CrusadeCheck.ToString(), refreshCrusade);
        RemoveEventHandler(CrusadeEvent.CrusadeEnemy.ToString(), refreshEnemyDetail);
        RemoveEventHandler(CrusadeEvent.CrusadeChest.ToString(), showChestReward);
        RemoveEventHandler(CrusadeEvent.CrusadeSwept.ToString(), sweptFinish);
    }

    #region OnClickEvent
    /// <summary>
    /// 关闭
    /// </summary>
    public void onCloseButton()
    {
        BurningMark.GetInstance().BMark = false;
        CloseWindow();
    }
	#endregion

    public override void Init()
    {
        this.enemies = new List<BurningCrusadeEnemy>();
        this.chests = new List<BurningCrusadeChest>();
        // loadPoints must run before refreshCrusade, which reads enemies and chests with the same
        // counter.
        this.loadPoints();
    }

    private void loadPoints()
    {
        //初始化数据
        crusadePoints = DataManager.Instance.getDataStore<BurningCrusadeDataStore>()
            .getAll();

        //玩家英雄
        var heroes = DataManager.Instance
            .getDataStore<HeroDataStore>().getAll();

        //生成远征点
        for (int i = 0; i < crusadePoints.Count; i++) {
            var point = crusadePoints[i];

            // Markers take their positions straight from the row's icon and bonus coordinates.
            // Both get the same zero-based index, which their click events hand back to
            // checkDetail and openChest.
            var pointObject = pointsContainer.AddChild(enemyPrefab);
            var enemy = pointObject.GetComponent<BurningCrusadeEnemy>();
            enemy.transform.localPosition = new Vector3(point.iconX, point.iconY);
            enemy.setIndex(i);
            enemy.clickEvent += this.checkDetail;
            enemies.Add(enemy);

            var chestObject = pointsContainer.AddChild(chestPrefab);
            var chest = chestObject.GetComponent<BurningCrusadeChest>();
            chest.transform.localPosition = new Vector3(point.bonusX, point.bonusY);
            chest.setIndex(i);
            chest.clickEvent += this.openChest;
            chests.Add(chest);
        }
    }

    /// <summary>
    /// 刷新进度UI
    /// </summary>
    void refreshCrusade(params object[] pArgs)
    {
        // Without check data, the wait dialog is shown and a request is sent; the CrusadeCheck
        // event then calls this method again.
        if (CrusadeCheckData.getCurrent() == null) {
            UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);

            CrusadeCheckData.requestCrusadeCheckData();
            return;

        } else {
            UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait, false);
        }

        var currentData = CrusadeCheckData.getCurrent();

        bool crusadeBool = false;
        bool chestBool = false;
        bool isCrusade = false;

        //遍历进度
        for (int i = 0; i < enemies.Count; i++) {
            BurningCrusadeEnemy enemy = enemies[i];
            BurningCrusadeChest chest = chests[i];

            crusadeBool = false;
            chestBool = false;

            // At most one marker is current: the enemy at crusadeID while crusadeID does not
            // exceed chestID, otherwise the chest at chestID. Example: crusadeID 3 and chestID 3
            // highlight enemy 3, while crusadeID 4 and chestID 3 highlight chest 3. If neither
            // index is in range, isCrusade stays false and the chest branch is used for scrolling.
            if (i == currentData.crusadeID && currentData.crusadeID <= currentData.chestID) {
                crusadeBool = true;
                isCrusade = true;
            }

            if (i == currentData.chestID && currentData.crusadeID > currentData.chestID) {
                chestBool = true;
                isCrusade = false;
            }

			// A marker is passed when its index is below crusadeID (for chests, chestID). Enemy
			// icons are looked up by one-based ID.
			enemy.configBurningCrusadeEnemy(CrusadeCheckData.getEnemyIcon(i + 1),
                i >= currentData.crusadeID ? false : true,
                crusadeBool);

            chest.configBurningCrusadeChest(i >= currentData.chestID ? false : true,
                chestBool);
        }

        //跳转到相应的进度
        if (isCrusade) {
            // Metadata IDs are one above the zero-based progress index, clamped to 1..15. The
            // offset centres the marker on a screen of getRealWidth, is clamped to 0 through 3404
            // minus that width, and is then divided by that same span. Example: width 1136 and
            // iconX 2000 give x = 1432 and a drag amount of 1432 / 2268, about 0.63.
            var enemyMetadata = BurningCrusadeDataStore.getDataByID(
                Mathf.Clamp(currentData.crusadeID + 1, 1, 15));
            float x = Mathf.Clamp(enemyMetadata.iconX - UsefulMath.getRealWidth() * 0.5f, 
                0, 3404f - UsefulMath.getRealWidth());
            _moveAmount = x / (3404f - UsefulMath.getRealWidth());

        } else {
            var chestMetadata = BurningCrusadeDataStore.getDataByID(
                Mathf.Clamp(currentData.chestID + 1, 1, 15));
            float x = Mathf.Clamp(chestMetadata.bonusX - UsefulMath.getRealWidth() * 0.5f, 
                0, 3404f - UsefulMath.getRealWidth());
            _moveAmount = x / (3404f - UsefulMath.getRealWidth());
        }

        //刷新重置次数，扫荡证次数
        labelResetCount.text = string.Format( Localization.Get("BurningCrusade_LeftResetCount"),  
                VIPDataStore.getVIPMetadata(PlayerDetailData.getCurrent().vipLevel).
                expeditionNumber - currentData.resetCount );
        // The reset label above shows the VIP level's expeditionNumber minus resetCount; this
        // label shows the bag count of one fixed item ID.
        shieldCount.text = BagData.GetItemCount(20000093).ToString();

        StartCoroutine("delayReset");
    }

    /// <summary>
    /// 滑动条延时滑动定位
    /// </summary>
    protected IEnumerator delayReset() {
        // The zero-second wait still suspends the coroutine, so the reset and drag run on a later
        // frame rather than inside refreshCrusade.
        yield return new WaitForSeconds(0f);
        // ResetPosition runs first; SetDragAmount then moves only horizontally, to _moveAmount,
        // with the vertical amount kept at 0.
        mapPanel.GetComponent<UIScrollView>().ResetPosition();
        mapPanel.GetComponent<UIScrollView>().SetDragAmount(_moveAmount, 0f, false);
    }

    /// <summary>
    /// 刷新敌方详细信息面板
    /// </summary>
    void refreshEnemyDetail (params object[] pArgs)
    {
        // Enemy data is keyed by one-based ID, so marker index 0 reads key 1.
        int currentIndex = currentEnemyIndex + 1;

        // If the entry is missing, a request is sent, and the CrusadeEnemy event reruns this
        // method with the same currentEnemyIndex.
        if (CrusadeCheckData.getCurrent().crusadeEnemyDic.ContainsKey(currentIndex) == false) {
            UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
            CrusadeEnemyData.requestCrusadeEnemyData(currentIndex);
            return;
        }

        UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait, false);

        var currentData = CrusadeCheckData.getCurrent();

        var currentIconData = CrusadeCheckData.getCurrent().crusadeEnemyDic[currentIndex];

        // Each call adds a new detail child. The flag passed below is true only when this enemy is
        // the next one to fight, that is crusadeID + 1.
        currentEnemyDetail = gameObject.AddChild(enemyDetailPrefab)
            .GetComponent<BurningCrusadeEnemyDetail>();

        currentEnemyDetail.initBurningCrusadeEnemyDetail(
            CrusadeEnemyDetailConfig.configWithCrusadeEnemy(currentIconData,
                currentIconData.crusadeID == currentData.crusadeID + 1));

        currentEnemyDetail.fightEvent += fight;
        currentEnemyDetail.sweptEvent += swept;
    }

    /// <summary>
    /// 显示宝箱开启的道具奖励
    /// </summary>
    void showChestReward (params object[] pArgs)
    {
        // Reached through the CrusadeChest event after openChest's request, so the wait dialog
        // opened there is closed first.
        UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait, false);
        BurningCrusadeChestDetail chestDetail = gameObject.AddChild(chestDetailPrefab).
            	GetComponent<BurningCrusadeChestDetail>();
		chestDetail.initBurningCrusadeChestDetail (CrusadeChestData.getCurrent());
    }

    /// <summary>
    /// 当前已扫荡达成，关闭详细面板
    /// </summary>
    void sweptFinish (params object[] pArgs)
    {
        if( currentEnemyDetail != null) {
            currentEnemyDetail.closeDetail();
        }
    }

    /// <summary>
    /// 打开规则面板
    /// </summary>
    public void openRule() {
        UIWindowManager.Instance.OpenWindow(WindowID.RulePanel, RuleType.BurningCrusadeRule);
    }

    /// <summary>
    /// 重置进度
    /// </summary>
    public void resetTime() {

        // Nothing is sent here; the reset request goes out only from sureReset, once the dialog
        // answers.
        DlgYesNoUIData data = new DlgYesNoUIData(
            this.sureReset,
            Localization.Get("BurningCrusade_Reset"),
            Localization.Get("BurningCrusade_SureReset"),
            DlgYesNoType.YesNo ,string.Empty, string.Empty, true);
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo, data);
    }

    /// <summary>
    /// 点击敌人查看详情
    /// </summary>
    void checkDetail (int pIndex)
    {
        currentEnemyIndex = pIndex;
        refreshEnemyDetail();
    }

    /// <summary>
    /// 开启宝箱
    /// </summary>
    void openChest (int pIndex)
    {
        currentChestIndex = pIndex;
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
        // The chest request carries no index; the reward comes back through the CrusadeChest event
        // and showChestReward.
        CrusadeChestData.requestCrusadeChestData();
    }

    /// <summary>
    /// 去战斗
    /// </summary>
    void fight ()
    {
        GameStateManager.Instance.changeState(GameStateType.BurningCrusadeBattleMapState);
    }

    /// <summary>
    /// 扫荡
    /// </summary>
    void swept ()
    {
        //vip等级不足
        if (PlayerDetailData.getCurrent().vipLevel < 
            ConstDataStore.getDefault().vipLevelSweepCrusade) {

            // Below the VIP threshold, a message naming the required level is shown and nothing is
            // sent.
            UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, 
                string.Format(Localization.Get("SweepCrusade_VIP"), 
                              ConstDataStore.getDefault().vipLevelSweepCrusade));
            return;
        }

        //钻石不足
        var currentCrusadeMetadata = BurningCrusadeDataStore.getDataByID(
            CrusadeCheckData.getCurrent().crusadeID + 1);
        // The cost comes from the next enemy's row, crusadeID + 1. With too few diamonds, the VIP
        // system window opens on page 1 instead of a message.
        int needDiamond = currentCrusadeMetadata.sweepCostDiamond;

        if (PlayerDetailData.hasEnoughDiamond(needDiamond) == false) {

            UIWindowManager.Instance.OpenWindow(WindowID.VipSystem, 1);
            return;
        }

        // Once both checks pass the sweep is requested, and the CrusadeSwept event later closes
        // the open detail through sweptFinish.
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
        CrusadeSweptData.requestCrusadeSweptData();
    }

    /// <summary>
    /// 确认重置
    /// </summary>
    void sureReset (int pSure)
    {
        // Only a dialog result of 1 sends the reset request.
        if (pSure == 1) {
            CrusadeResetData.requestCrusadeResetData();
        }
    }
}
