/*
 * Shows incoming friend requests in a pooled grid and sends agree or refuse requests for them.
 * InitGroup gives each applicant one item, reusing existing items and creating new ones only when
 * the pool is short, then hides any items left over. It also wires each item's buttons to the
 * handlers here. Agree and refuse open a wait dialog and send a request. The matching FriendAgree
 * or FriendRefuse notification then closes the dialog, hides the matching item and repositions the
 * grid; these notifications are only listened for while the group is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class FriendApplyGroup : MonoNotifier
{
    public UIPanel mPanel;
    public UIGrid mGrid;
    public UIScrollView mScrollView;
    public UIPanel mScrollPanel;

    public TweenScale mTweenScale;
    public GameObject mFriendItemPref;
    public UILabel NoItemLabel;

    public EventWithNoArgs ExitEvent;

    /// <summary>
    /// Pool of created items. It only grows; items past the current list length are hidden, not
    /// destroyed.
    /// </summary>
    List<FriendApplyItem> mInstanceList = new List<FriendApplyItem>();

    public void InitGroup()
    {
        FriendApplyListData tData = Singleton<DataManager>.Instance.getData<FriendApplyListData>();

        // With no data, the items keep whatever they showed before.
        if(tData == null)
        {
            return;
        }
        //小于实例化个数 不重新生成对象
        for(int i = 0; i < tData.mFriendList.Count; ++i)
        {
            if(i < mInstanceList.Count)
            {
                mInstanceList[i].gameObject.SetActive(true);
            }
            else
            {
                GameObject tObj = NGUITools.AddChild(mGrid.gameObject, mFriendItemPref);
                FriendApplyItem tItem = tObj.GetComponent<FriendApplyItem>();
                mInstanceList.Add(tItem);
            }

            mInstanceList[i].InitItem(tData.mFriendList[i]);
            // Plain assignment, so running InitGroup again replaces the callbacks instead of
            // stacking them.
            mInstanceList[i].ViewEvent = ViewFriendHandle;
            mInstanceList[i].AgreeEvent = AgreeEventHandle;
            mInstanceList[i].RefuseEvent = RefuseEventHandle;
        }

        if(tData.mFriendList.Count < mInstanceList.Count)
        {
            for (int i = tData.mFriendList.Count; i < mInstanceList.Count; ++i )
            {
                mInstanceList[i].gameObject.SetActive(false);
            }
        }
        NoItemLabel.gameObject.SetActive((tData.mFriendList.Count == 0));//是否添加好友
    }

    public void OpenGroup()
    {
        gameObject.SetActive(true);
        // Drops a close callback left from an earlier close, so opening does not deactivate the
        // group.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    public void OnCloseButton()
    {
        mTweenScale.onFinished.Clear();
        // ExitEvent fires and the group deactivates only after the reverse scale tween ends.
        mTweenScale.onFinished.Add(new EventDelegate(OnCloseEvent));
        mTweenScale.PlayReverse();
    }

    public void OnCloseEvent()
    {
        if(ExitEvent != null)
        {
            ExitEvent();
        }
        gameObject.SetActive(false);
    }

    public void ShowGroup(bool bShow)
    {
        gameObject.SetActive(bShow);
    }


    //返回上一界面
    public void OnBackButton()
    {
        // Unlike OnCloseButton, this fires ExitEvent at once, without a tween, and leaves the
        // group active.
        if(ExitEvent != null)
        {
            ExitEvent();
        }
    }


    private void ViewFriendHandle(long pFriendId)
    {
        Debug.Log("SendQueryPlayerInfoData!");
    }

    //同意好友
    private void AgreeEventHandle(long pFriendId)
    {
        //开始转
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        FriendAgreeData.RequestData(pFriendId);
    }

    //拒绝好友
    private void RefuseEventHandle(long pFriendId)
    {
        //开始转
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        FriendRefuseData.RequestData(pFriendId);
    }
    
    void FriendAgreeHandle(params object[] args)
    {

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
        long mID = Singleton<DataManager>.Instance.getData<FriendAgreeData>().TargetID;
        foreach (FriendApplyItem pItem in mInstanceList)
        {
            // Every pooled item holding that friend id is hidden, whether it was shown or not.
            if(pItem.mDate.FriendId == mID)
            {
                pItem.gameObject.SetActive(false);
            }
        }
        mGrid.Reposition();
    }

    void FrienRefuseHandle(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
        long mID = Singleton<DataManager>.Instance.getData<FriendRefuseData>().TargetID;
        foreach (FriendApplyItem pItem in mInstanceList)
        {
            if(pItem.mDate.FriendId == mID)
            {
                pItem.gameObject.SetActive(false);
            }
        }
        mGrid.Reposition();
    }
    
    void OnEnable()
    {
        AddEventHandler(FriendEvent.FriendAgree.ToString(), FriendAgreeHandle);
        AddEventHandler(FriendEvent.FriendRefuse.ToString(), FrienRefuseHandle);
    }

    void OnDisable()
    {
        RemoveEventHandler(FriendEvent.FriendAgree.ToString(), FriendAgreeHandle);
        RemoveEventHandler(FriendEvent.FriendRefuse.ToString(), FrienRefuseHandle);
    }
}
