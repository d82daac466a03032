/*
 * Runs a window of recharge activities: a left menu of icons, one detail panel per activity type,
 * and an optional 3D hero model that can be rotated. Opening the window registers the response
 * handlers and requests data behind a wait dialog. The info response builds any missing icons,
 * adds the Arthas promotion icon, and selects an activity. Selecting an activity looks up its
 * metadata: ids below 20 use RechargeActivitiesDataStore and the rest use
 * RechargeActivitiesNewDataStore. It then creates or reuses the panel for that gift type, hides
 * the other panels, and shows either the model or the background depending on heroId. The static
 * nCurrentShowActivityID carries the selection across later responses and reopenings.
 */
using System.Security;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;


public class RechargeActivitiesPanel : UIWindow
{
    public UIPanel LeftMenuPanel;
    public TabView mTableView;
    public UIGrid mToggleGrid;

    public GameObject mPanelParent;
    public GameObject BGObject;

    public UIButton ClickModelButton;
    private ActivitiesInfoData mData;
    public GameObject ViewPrefab;
    public GameObject TopLeftTran;
    public GameObject BottomRightTran;
    private GameObject mViewInstanceObj;
    [HideInInspector]
    public FirstRechargeModel mModelCtr;

    /// <summary>
    /// Icons keyed by activity id. Entries are added here but never removed, so a later response
    /// only adds icons for ids that are new.
    /// </summary>
    private Dictionary<int, ActivitiesIcon> mIconList;
    /// <summary>
    /// One panel per activity type. Activities that share a gift type reuse the same instance,
    /// which InitPanel re-initialises with the new id.
    /// </summary>
    private Dictionary<RechargeActivitiesType, UIActivitiesRefreshPanel> mActivityPanleList;
    /// <summary>
    /// Stays at -1 until OnOpen reads the window's UIPanel depth. It is then passed to every
    /// panel's InitPanel.
    /// </summary>
    private int mParentPanelDepth = -1;

    private GameObject mActivitiesIconPrefab;
    private GameObject ArthasPanelPrefab;
    private GameObject ConsumeLimitPanelPrefab;
    private GameObject DailyRechargePrefab;
    private GameObject FirstRechargePanelPrefab;
    private GameObject InviteCodePanelPrefab;
    private GameObject LevelPanelPrefab;
    private GameObject LevelUpdatePanelPrefab;
    private GameObject LimitAmountPanelPrefab;
    private GameObject LotteryPanelPrefab;
    private GameObject RechargeLimitPanelPrefab;
    private GameObject SevenDaysPanelPrefab;
    private GameObject VipBuyPanelPrefab;
    private GameObject VipRewardPanelPrefab;
    private GameObject CommonRechargePanelPrefab;
    private GameObject CommonConsumePanelPrefab;
    private GameObject CommonLoginPanelPrefab;
    private GameObject CommonDailyRechargePanelPrefab;
    private GameObject CommonFirstDailyRechargePanelPrefab;
    private GameObject CommonTotalDailyRechargePanelPrefab;


    /// <summary>
    /// Static, so the last selected activity outlives this window instance. Values of 0 or less are
    /// never restored by ActivitesResponseHander.
    /// </summary>
    public static int nCurrentShowActivityID = -1;

    /// <summary>
    /// Loads every prefab once and creates both caches that the response and selection handlers
    /// fill.
    /// </summary>
    void Awake()
    {
        mActivitiesIconPrefab = Resources.Load("UIs/RechargeActivities/ActivitiesIcon") as GameObject;
        ArthasPanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/ArthasPanel") as GameObject;
        ConsumeLimitPanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/ConsumeLimitPanel") as GameObject;
        DailyRechargePrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/DailyRecharge") as GameObject;
        FirstRechargePanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/FirstRechargePanel") as GameObject;
        InviteCodePanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/InviteCodePanel") as GameObject;
        LevelPanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/LevelPanel") as GameObject;
        LevelUpdatePanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/LevelUpdatePanel") as GameObject;
        LimitAmountPanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/LimitAmountPanel") as GameObject;
        LotteryPanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/LotteryPanel") as GameObject;
        RechargeLimitPanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/RechargeLimitPanel") as GameObject;
        SevenDaysPanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/SevenDaysPanel") as GameObject;
        VipBuyPanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/VipBuyPanel") as GameObject;
        VipRewardPanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/VipRewardPanel") as GameObject;

        CommonRechargePanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/CommonRechargePanel") as GameObject;
        CommonConsumePanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/CommonConsumePanel") as GameObject;
        CommonLoginPanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/CommonLoginPanel") as GameObject;
        CommonDailyRechargePanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/CommonDailyRechargePanel") as GameObject;
        CommonFirstDailyRechargePanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/CommonFirstDailyRechargePanel") as GameObject;
        CommonTotalDailyRechargePanelPrefab = Resources.Load("UIs/RechargeActivities/ActivityPanels/CommonTotalDailyRechargePanel") as GameObject;
        

        mIconList = new Dictionary<int, ActivitiesIcon>();
        mActivityPanleList = new Dictionary<RechargeActivitiesType, UIActivitiesRefreshPanel>();
    }

    /// <summary>
    /// Maps an activity type to its preloaded prefab. Some names differ: Weekly uses SevenDaysPanel
    /// and AmountLimit uses LimitAmountPanel. Any type not listed falls back to the first recharge
    /// panel.
    /// </summary>
    private GameObject GetPanelPrefab(RechargeActivitiesType tType)
    {
        GameObject objPrefab = null ;
        switch (tType)
        {
            case RechargeActivitiesType.Arthas:
                objPrefab = this.ArthasPanelPrefab;
                break;
            case RechargeActivitiesType.ConsumeLimit:
                objPrefab = this.ConsumeLimitPanelPrefab;
                break;
            case RechargeActivitiesType.DailyRecharge:
                objPrefab = this.DailyRechargePrefab;
                break;
            case RechargeActivitiesType.FirstRecharge:
                objPrefab = this.FirstRechargePanelPrefab;
                break;
            case RechargeActivitiesType.InviteCode:
                objPrefab = this.InviteCodePanelPrefab;
                break;
            case RechargeActivitiesType.Level:
                objPrefab = this.LevelPanelPrefab;
                break;
            case RechargeActivitiesType.LevelUpdate:
                objPrefab = this.LevelUpdatePanelPrefab;
                break;
            case RechargeActivitiesType.AmountLimit:
                objPrefab = this.LimitAmountPanelPrefab;
                break;
            case RechargeActivitiesType.Lottery:
                objPrefab = this.LotteryPanelPrefab;
                break;
            case RechargeActivitiesType.RechargeLimit:
                objPrefab = this.RechargeLimitPanelPrefab;
                break;
            case RechargeActivitiesType.Weekly:
                objPrefab = this.SevenDaysPanelPrefab;
                break;
            case RechargeActivitiesType.VipBuy:
                objPrefab = this.VipBuyPanelPrefab;
                break;
            case RechargeActivitiesType.Vip:
                objPrefab = this.VipRewardPanelPrefab;
                break;
            case RechargeActivitiesType.CommonTotalRecharge:
                objPrefab = this.CommonRechargePanelPrefab;
                break;
            case RechargeActivitiesType.CommonTotalConsume:
                objPrefab = this.CommonConsumePanelPrefab;
                break;
            case RechargeActivitiesType.CommonLogin:
                objPrefab = this.CommonLoginPanelPrefab;
                break;
            case RechargeActivitiesType.CommonDailyRecharge:
                objPrefab = this.CommonDailyRechargePanelPrefab;
                break;
            case RechargeActivitiesType.CommonFirstDailyRecharge:
                objPrefab = this.CommonFirstDailyRechargePanelPrefab;
                break;
            case RechargeActivitiesType.CommonTotalDailyRecharge:
                objPrefab = this.CommonTotalDailyRechargePanelPrefab;
                break;
            default:
                objPrefab = this.FirstRechargePanelPrefab;
                break;
        }

        return objPrefab ;
    }

    protected override void OnOpen(params object[] args)
    {
        // Both handlers are registered before RequestData sends the request, and OnClose removes
        // the same pair.
        AddEventHandler(RechargeActivitiesEvent.RechargeActivitiesInfoResponse.ToString(), ActivitesResponseHander);
        AddEventHandler(RechargeActivitiesEvent.RechargeActivitiesGiftResponse.ToString(), RefreshPanel);
        RequestData();

        // Requires a UIPanel on this GameObject. The left menu gets a depth five higher so that
        // NGUI draws it above the window's own panel.
        mParentPanelDepth = gameObject.GetComponent<UIPanel>().depth;

        LeftMenuPanel.depth = mParentPanelDepth + 5;

        // Hides the resource bar and the chat window. OnCloseButton restores both.
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);

        Singleton<UIWindowManager>.Instance.showWindow(WindowID.DlgChatPanel, false);
        Debugger.print("nCurrentShowActivityID:" + nCurrentShowActivityID);
    }

    protected override void OnClose()
    {
        base.OnClose();

        // Only the OnOpen handlers are removed here. The player-detail handler is tied to OnEnable
        // and OnDisable instead.
        RemoveEventHandler(RechargeActivitiesEvent.RechargeActivitiesInfoResponse.ToString(), ActivitesResponseHander);
        RemoveEventHandler(RechargeActivitiesEvent.RechargeActivitiesGiftResponse.ToString(), RefreshPanel);
    }

    /// <summary>
    /// A change to player details re-runs RequestData, so the icons and the panel rebuild from
    /// fresh data.
    /// </summary>
    void OnEnable()
    {
        AddEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), PlayDetailDataChangeHandle);

        //init 3D model
        if (mViewInstanceObj == null)
        {
            mViewInstanceObj = (GameObject)Instantiate(ViewPrefab, ConstNum.ACTIVITIES_MODEL_POS, Quaternion.identity);
            mModelCtr = mViewInstanceObj.GetComponent<FirstRechargeModel>();
            mModelCtr.Init(TopLeftTran.transform, BottomRightTran.transform);
        }

        // A drag anywhere rotates the model. This static event is unsubscribed in OnDisable so
        // that a disabled panel stops receiving drags.
        FingerGestures.OnDragMove += HandleOnDragMove;
    }

    void OnDisable()
    {
        RemoveEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), PlayDetailDataChangeHandle);
        Destroy(mViewInstanceObj);

        FingerGestures.OnDragMove -= HandleOnDragMove;
    }

    void HandleOnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        // mModelCtr is only assigned once OnEnable has built the model.
        if (mModelCtr != null)
        {
            mModelCtr.RotateModel(delta);

        }
    }

    void PlayDetailDataChangeHandle(params object[] args)
    {
        RequestData();
    }

    /// <summary>
    /// The wait dialog opened here is closed by ActivitesResponseHander or by RefreshPanel,
    /// whichever response arrives.
    /// </summary>
    void RequestData()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        ActivitiesInfoData.RequestActivitiesData();
    }

    void ActivitesResponseHander(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);

        // Later calls to RefreshPanel read mData, so they depend on this handler having run first.
        mData = Singleton<DataManager>.Instance.getData<ActivitiesInfoData>();


        foreach (int pId in mData.mActivityDataList.Keys)
        {
            // The ContainsKey check stops a repeated response from creating duplicate icons.
            if (!mIconList.ContainsKey(pId))
            {
                GameObject instanceGo = NGUITools.AddChild(mTableView.gameObject, mActivitiesIconPrefab);
                ActivitiesIcon Ap = instanceGo.GetComponent<ActivitiesIcon>();

                Ap.InitActivityIcon(pId);
                Ap.chooseEvent += OnSelectOtherActivity;

                mIconList.Add(pId, Ap);
            }
        }

        //加入阿尔萨斯的活动推广
        int nControlID = RechargeActivitiesDataStore.getActivityID(RechargeActivitiesType.Arthas);
        // The Arthas id comes from local data, not from the server list, so its icon appears even
        // when the response leaves it out.
        if (!mIconList.ContainsKey(nControlID))
        {
            GameObject instanceGo = NGUITools.AddChild(mTableView.gameObject, mActivitiesIconPrefab);
            ActivitiesIcon Ap = instanceGo.GetComponent<ActivitiesIcon>();

            Ap.InitActivityIcon(nControlID);
            Ap.chooseEvent += OnSelectOtherActivity;

            mIconList.Add(nControlID, Ap);
        }

        // The grid is repositioned after children are added so that the new icons are laid out.
        mToggleGrid.Reposition();


        // A stored id is restored only if it is positive and either still present in the response
        // or equal to the Arthas id. For example, a stored id of 12 that has dropped out of the
        // list falls through to the loop below.
        if (nCurrentShowActivityID > 0)
        {
            if (mData.mActivityDataList.ContainsKey(nCurrentShowActivityID) || (nCurrentShowActivityID == nControlID))
            {
                OnSelectOtherActivity(nCurrentShowActivityID);
                return;
            }
        }
        // Selects whichever key the dictionary enumerates first, then stops. If the list is empty,
        // nothing is selected.
        foreach (int i in mData.mActivityDataList.Keys)
        {
            OnSelectOtherActivity(i);
            break;
        }
    }

    /// <summary>
    /// Drives each selection. It is called from icon clicks, from the info response and from gift
    /// responses.
    /// </summary>
    private void OnSelectOtherActivity(int pActivityID)
    {
        // The id is stored before validation, so it stays as the current id even when a metadata
        // lookup below fails and returns early.
        nCurrentShowActivityID = pActivityID;

        RechargeActivitiesType pType = RechargeActivitiesType.FirstRecharge;
        // The id range picks the store. For example, id 5 reads RechargeActivitiesDataStore and id
        // 25 reads RechargeActivitiesNewDataStore. Either way, giftType is cast to choose the
        // panel type.
        if (pActivityID < 20)
        {
            if (RechargeActivitiesDataStore.getDataByID(pActivityID) != null)
            {
                pType = (RechargeActivitiesType)RechargeActivitiesDataStore.getDataByID(pActivityID).giftType;
            }
            else
            {
                Debugger.print("RechargeActivities Data Error!");
                return;
            }
        }
        else
        {
            if (RechargeActivitiesNewDataStore.getDataByID(pActivityID) != null)
            {
                pType = (RechargeActivitiesType)RechargeActivitiesNewDataStore.getDataByID(pActivityID).giftType;
            }
            else
            {
                Debugger.print("RechargeActivitiesNewMetadata Data Error!");
                return;
            }
        }

        // The first time a type is selected, its prefab is instantiated under mPanelParent. The
        // prefab must carry a UIActivitiesRefreshPanel component.
        if (!mActivityPanleList.ContainsKey(pType))
        {
            GameObject instanceGo = NGUITools.AddChild(mPanelParent, GetPanelPrefab(pType));
            UIActivitiesRefreshPanel panel = instanceGo.GetComponent<UIActivitiesRefreshPanel>();
            mActivityPanleList.Add(pType, panel);
        }

        // Runs on every selection, including reused panels, so the panel shows the new activity
        // id.
        mActivityPanleList[pType].InitPanel(pActivityID, mParentPanelDepth, this);
        // Leaves only the selected type's panel active.
        foreach (RechargeActivitiesType type in mActivityPanleList.Keys)
        {
            mActivityPanleList[type].gameObject.SetActive(type == pType);
        }

        // A negative heroId means no hero. For example, heroId -1 shows BGObject and hides both
        // the model and its click button. A heroId of 0 or more shows that hero with its avatar
        // index.
        if (pActivityID < 20)
        {

            RechargeActivitiesMetadata metadata3 = RechargeActivitiesDataStore.getDataByID(pActivityID);

            if (metadata3 != null)
            {
                BGObject.SetActive(metadata3.heroId < 0);
                mViewInstanceObj.gameObject.SetActive(metadata3.heroId >= 0);
                if (metadata3.heroId >= 0)
                {
                    mModelCtr.ShowModel(metadata3.heroId, metadata3.avatarIndex);
                }
                ClickModelButton.gameObject.SetActive(metadata3.heroId >= 0);
            }
        }
        else
        {
            RechargeActivitiesNewMetadata metadata2 = RechargeActivitiesNewDataStore.getDataByID(pActivityID);
            if (metadata2 != null)
            {
                BGObject.SetActive(metadata2.heroId < 0);
                mViewInstanceObj.gameObject.SetActive(metadata2.heroId >= 0);
                if (metadata2.heroId >= 0)
                {
                    mModelCtr.ShowModel(metadata2.heroId, metadata2.avatarIndex);
                }
                ClickModelButton.gameObject.SetActive(metadata2.heroId >= 0);
            }
        }

        // Red points are refreshed for every icon, not just the selected one.
        RefreshRedPoint();
    }

    void RefreshPanel(params object[] arg1)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait); //it was opened in RechargeActivitiesPanel.cs --> OnOpen()

        // Re-selects only ids that are in the server list. The Arthas id is therefore refreshed
        // only if the server also sends it.
        if (mData.mActivityDataList.ContainsKey(nCurrentShowActivityID))
        {
            OnSelectOtherActivity(nCurrentShowActivityID);
        }
        

    }

    public void RefreshRedPoint()
    {
        // Each icon's red point comes from ActivitiesInfoData.bShowRedPoint for its own id.
        foreach (int key in mIconList.Keys)
        {
            mIconList[key].ShowRedPoint(ActivitiesInfoData.bShowRedPoint(key));
        }
    }



    public void OnCloseButton()
    {
        // Undoes the resource-bar and chat changes made in OnOpen before closing.
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
        Singleton<UIWindowManager>.Instance.showWindow(WindowID.DlgChatPanel, true);
        CloseWindow();
    }

    /// <summary>
    /// Replays the model's animation using the same below-20 split as OnSelectOtherActivity. The
    /// button is shown only when the current activity has a heroId of 0 or more.
    /// </summary>
    public void OnClickModel()
    {
        if (nCurrentShowActivityID < 20)
        {
            RechargeActivitiesMetadata metadata2 = RechargeActivitiesDataStore.getDataByID(RechargeActivitiesPanel.nCurrentShowActivityID);
            mModelCtr.PlayAnimation(metadata2.heroId, metadata2.avatarIndex);
        }
        else
        {
            RechargeActivitiesNewMetadata metadata2 = RechargeActivitiesNewDataStore.getDataByID(RechargeActivitiesPanel.nCurrentShowActivityID);
            mModelCtr.PlayAnimation(metadata2.heroId, metadata2.avatarIndex);
        }
    }
}
