/*
 * Runs the main friend list screen: it builds one FriendItem row per friend from
 * FriendListInfoData, reusing row instances between calls. It also shows the friend count against
 * the level cap, the friendship points, and the daily send and receive energy counters. Row
 * buttons call back into this class, which sends the give or get energy request or forwards a view
 * request; other buttons raise events for the owner. Server results arrive as events registered
 * only while enabled: the energy handlers update the matching rows, adjust the locally held
 * counters and redraw the labels, and apply-list changes toggle the red dot.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendMainGroup : MonoNotifier
{
    public UILabel FriendCountLabel;
    public UILabel FriendNumLabel;
    public UILabel SendEnergyLabel;
    public UILabel ReceiveEnergyLabel;

    public UIPanel mScrollPanel;
    public UIScrollView mScrollView;
    public UIGrid mGrid;
    public UILabel NoFriendLabelTips;
    public UISprite ApplyRedSprite;

    public GameObject mFriendItemPref;

    /// <summary>
    /// Row pool grown by InitGroup and never shrunk; rows beyond the current friend count are
    /// hidden, not destroyed.
    /// </summary>
    List<FriendItem> mInstanceList = new List<FriendItem>();

    public EventWithNoArgs ApplyListEvent;
    public EventWithNoArgs LookAddEvent;
    public EventWithNoArgs AskItemEvent;

    public EventWithOneArg<long> ViewFriendEvent;

    void OnEnable()
    {
        AddEventHandler(FriendEvent.FriendGiveEnergy.ToString(), GiveEnergyHandle);
        AddEventHandler(FriendEvent.FriendGetEnergy.ToString(), GetEnergyHandle);
        AddEventHandler(FriendEvent.FriendAllGiveGetEnergy.ToString(), AllGiveGetHandle);
        AddEventHandler(FriendEvent.FriendSendItem.ToString(), FriendSendItemHandle);
        AddEventHandler(FriendEvent.FriendAgree.ToString(), FriendAgreeHandle);
        AddEventHandler(FriendEvent.FriendRefuse.ToString(), FrienRefuseHandle);
    }

    void OnDisable()
    {
        RemoveEventHandler(FriendEvent.FriendGiveEnergy.ToString(), GiveEnergyHandle);
        RemoveEventHandler(FriendEvent.FriendGetEnergy.ToString(), GetEnergyHandle);
        RemoveEventHandler(FriendEvent.FriendAllGiveGetEnergy.ToString(), AllGiveGetHandle);
        RemoveEventHandler(FriendEvent.FriendSendItem.ToString(), FriendSendItemHandle);
        RemoveEventHandler(FriendEvent.FriendAgree.ToString(), FriendAgreeHandle);
        RemoveEventHandler(FriendEvent.FriendRefuse.ToString(), FrienRefuseHandle);
    }

    public void ShowGroup(bool bShow)
    {
        gameObject.SetActive(bShow);
        // The red dot is shown only when at least one application is pending.
        ApplyRedSprite.gameObject.SetActive(FriendApplyListData.GetApplyCount() > 0);
    }

    public void OnApplyListButton()
    {
        if (ApplyListEvent != null)
        {
            ApplyListEvent();
        }
    }

    public void OnLookAddButton()
    {
        if (LookAddEvent != null)
        {
            LookAddEvent();
        }
    }

    public void OnAllGiveGetButton()
    {
        string titleStr = Localization.Get("Sys_TipTitle");
        string contentStr = Localization.Get("AllSendEnergy");
        DlgYesNoUIData tDate = new DlgYesNoUIData(OnAllGiveEnergyDlg, titleStr, contentStr, DlgYesNoType.YesNo);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tDate);
    }

    /// <summary>
    /// Only a result of 1 sends the give-and-receive-all request.
    /// </summary>
    void OnAllGiveEnergyDlg(int pResult)
    {
        if(pResult == 1)
        {
            FriendAllGetGiveData.RequestData();
        }
    }

    public void OnAskButton()
    {
        if (AskItemEvent != null)
        {
            AskItemEvent();
        }
    }

    void ViewFriendHandle(long pFriendId)
    {
        if (ViewFriendEvent != null)
        {
            ViewFriendEvent(pFriendId);
        }
    }

    void GiveEnergyRequest(long pFriendId)
    {
        FriendGiveEnergyData.RequestFriendGiveData(pFriendId);
    }

    void GetEnergyRequest(long pFriendId)
    {
        FriendGetEnergyData.RequestData(pFriendId);
    }


    /// <summary>
    /// Rebuilds the list from DataManager: with 3 friends and 5 pooled rows, rows 0-2 are
    /// re-initialised and shown and rows 3-4 are hidden; with 7 friends, two new rows are created
    /// under the grid. Callbacks are reassigned on every call.
    /// </summary>
    public void InitGroup()
    {
        FriendListInfoData tListInfoData = Singleton<DataManager>.Instance.getData<FriendListInfoData>();

        for (int i = 0; i < tListInfoData.mFriendList.Count; i++)
        {
            if (i < mInstanceList.Count)
            {
                mInstanceList[i].gameObject.SetActive(true);
            }
            else
            {
                // New rows are parented to the grid so that Reposition lays them out.
                GameObject tInstance = NGUITools.AddChild(mGrid.gameObject, mFriendItemPref);
                FriendItem tItem = tInstance.GetComponent<FriendItem>();
                mInstanceList.Add(tItem);
            }
            mInstanceList[i].InitItem(tListInfoData.mFriendList[i]);
            mInstanceList[i].MoreEvent = ViewFriendHandle;
            mInstanceList[i].GiveEvent = GiveEnergyRequest;
            mInstanceList[i].GetEvent = GetEnergyRequest;
        }

        if (tListInfoData.mFriendList.Count < mInstanceList.Count)
        {
            // 隐藏多余的
            for (int i = tListInfoData.mFriendList.Count; i < mInstanceList.Count; i++)
            {
                mInstanceList[i].gameObject.SetActive(false);
            }
        }

        // Repositions after rows are shown and hidden so hidden rows leave no gaps, then resets
        // the scroll view to its start.
        mGrid.Reposition();
        mScrollView.ResetPosition();


        // Falls back to 60 when there is no experience entry for the player's level.
        int maxFriendCount = 60;
        PlayerExpMetadata tMetadata = PlayerExpDataStore.getDataByLevel(PlayerDetailData.getCurrent().level);
        if(tMetadata != null)
        {
            maxFriendCount = tMetadata.friendNumber;
        }

        FriendCountLabel.text = tListInfoData.mFriendList.Count.ToString() + "/" + maxFriendCount.ToString();
        FriendNumLabel.text = tListInfoData.FriendshipPoints.ToString();
        
        NoFriendLabelTips.gameObject.SetActive(tListInfoData.mFriendList.Count == 0);

        RefreshEnergyLimit();
    }

    /// <summary>
    /// Both counters use the VIP sendEnergyLimit and show limit minus used, green below the limit
    /// and red at or above it; for example, limit 20 with 20 received shows "0/20" in red.
    /// </summary>
    void RefreshEnergyLimit()
    {
        FriendListInfoData tListInfoData = Singleton<DataManager>.Instance.getData<FriendListInfoData>();
        int limitCount = VIPDataStore.getVIPMetadata(VIPDetail.getCurrent().vipLevel).sendEnergyLimit;
        SendEnergyLabel.text = tListInfoData.presentTiliCount < limitCount ? Tools.ChangeColor((limitCount - tListInfoData.presentTiliCount).ToString() + "/" + limitCount.ToString(), TextColor.Green)
                                                                           : Tools.ChangeColor((limitCount - tListInfoData.presentTiliCount).ToString() + "/" + limitCount.ToString(), TextColor.Red);
        ReceiveEnergyLabel.text = tListInfoData.receiveTiliCount < limitCount ? Tools.ChangeColor((limitCount - tListInfoData.receiveTiliCount).ToString() + "/" + limitCount.ToString(), TextColor.Green) 
                                                                              : Tools.ChangeColor((limitCount - tListInfoData.receiveTiliCount).ToString() + "/" + limitCount.ToString(), TextColor.Red);

        FriendNumLabel.text = tListInfoData.FriendshipPoints.ToString();
    }

    void GiveEnergyHandle(params object[] args)
    {
        // Marks every row whose FriendId matches the request's target as given and takes its name
        // for the tip; if no row matches, the name stays empty.
        long tFriendId = Singleton<DataManager>.Instance.getData<FriendGiveEnergyData>().mTargetId;
        string tFriendName = string.Empty;
        foreach(FriendItem tFriend in mInstanceList)
        {
            if(tFriend.mDate.BaseData.FriendId == tFriendId)
            {
                tFriend.SetGiveEnergyState(true);
                tFriendName = tFriend.mDate.BaseData.Name;
            }
        }

        // 更新数量统计
        FriendListInfoData tListInfoData = Singleton<DataManager>.Instance.getData<FriendListInfoData>();
        // Counters are adjusted on the client, one more send and 2 friendship points, and then the
        // labels are redrawn from these values.
        tListInfoData.presentTiliCount++;
        tListInfoData.FriendshipPoints += 2;
        RefreshEnergyLimit();

        string messageStr = string.Format(Localization.Get("SendEnergySuccee"), Tools.ChangeColor(tFriendName, TextColor.Yellow));
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, messageStr);
    }

    void GetEnergyHandle(params object[] args)
    {
        long tFriendId = Singleton<DataManager>.Instance.getData<FriendGetEnergyData>().mTargetId;

        foreach (FriendItem tFriend in mInstanceList)
        {
            if (tFriend.mDate.BaseData.FriendId == tFriendId)
            {
                // Receiving disables that friend's get button.
                tFriend.SetGetEnergyState(false);
            }
        }

        // 更新数量统计
        FriendListInfoData tListInfoData = Singleton<DataManager>.Instance.getData<FriendListInfoData>();
        tListInfoData.receiveTiliCount++;
        RefreshEnergyLimit();

        string messageStr = string.Format(Localization.Get("ReceiveEnergySuccee"));
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, messageStr);
    }

    /// <summary>
    /// Updates the rows listed in the reply's send and receive id lists, then redraws the labels
    /// from the counters already stored in FriendListInfoData.
    /// </summary>
    void AllGiveGetHandle(params object[] args)
    {
        FriendAllGetGiveData tDate = Singleton<DataManager>.Instance.getData<FriendAllGetGiveData>();
        List<long> receiveList = tDate.ReceiveIdList;
        List<long> sendList = tDate.PresendIdList;
        
        foreach (FriendItem tFriend in mInstanceList)
        {
            if (sendList.Contains(tFriend.mDate.BaseData.FriendId))
            {
                tFriend.SetGiveEnergyState(true);
            }
            if(receiveList.Contains(tFriend.mDate.BaseData.FriendId))
            {
                tFriend.SetGetEnergyState(false);
            }
        }

        RefreshEnergyLimit();

        string messageStr = string.Format(Localization.Get("AllSendGiveEnergySuccee"));
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, messageStr);
    }

    /// <summary>
    /// Sending an item adds 2 friendship points locally and updates only that label.
    /// </summary>
    void FriendSendItemHandle(params object[] args)
    {
        FriendListInfoData tListInfoData = Singleton<DataManager>.Instance.getData<FriendListInfoData>();
        tListInfoData.FriendshipPoints += 2;
        FriendNumLabel.text = tListInfoData.FriendshipPoints.ToString();
    }

    /// <summary>
    /// Agree and refuse both recompute the red dot from the current application count.
    /// </summary>
    void FriendAgreeHandle(params object[] args)
    {
        ApplyRedSprite.gameObject.SetActive(FriendApplyListData.GetApplyCount() > 0);
    }

    void FrienRefuseHandle(params object[] args)
    {
        ApplyRedSprite.gameObject.SetActive(FriendApplyListData.GetApplyCount() > 0);
    }
}
