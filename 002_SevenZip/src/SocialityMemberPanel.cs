/*
 * A member list panel shown inside another window through OpenGroup and hidden through CloseGroup.
 * OpenGroup activates it, places the scroll panel one depth above its own panel, and requests the
 * member list. RefreshPanel rebuilds the rows from SocialityMemberListData with a reusable pool
 * and asks Update to reset the scroll view. Appoint and dismiss results update the matching rows
 * in place. Every handler closes SocialityMemberTipsWnd, the popup that issues those requests.
 */
using System.Collections.Generic;
using UnityEngine;

public class SocialityMemberPanel : MonoNotifier 
{
    public GameObject mItemPhototype;
    public UIScrollView mScrollView;
    public UIGrid mTab;
    private SocialityMemberInfo mSelectedInfo;
    private int mInitRootDepth;
    private bool mbNeedAdjustScroll;
    private SocialityMemberListData mData;
    /// <summary>
    /// Row spacing: the row at index i is given local y = 80 * i, for example y = 240 for i = 3.
    /// </summary>
    private int nItemDistance = 80;
    /// <summary>
    /// Row pool, indexed in the same order as the member list; it grows but never shrinks.
    /// </summary>
    private List<SocialityMemberPhototype> mMemberList = new List<SocialityMemberPhototype>();

    void Update()
    {
        if (mbNeedAdjustScroll)
        {
            mScrollView.ResetPosition();
            mbNeedAdjustScroll = false;
        }
    }

    void OnEnable()
    {
        AddEventHandler(SocialityEvent.SocialityMemberListRequest.ToString(), RefreshPanel);
        AddEventHandler(SocialityEvent.SocialityMemberDismissRequest.ToString(), RefreshDismiss);
        AddEventHandler(SocialityEvent.SocialityMemberAppointRequest.ToString(), RefreshAppoint);
    }

    void OnDisable()
    {
        RemoveEventHandler(SocialityEvent.SocialityMemberListRequest.ToString(), RefreshPanel);
        RemoveEventHandler(SocialityEvent.SocialityMemberDismissRequest.ToString(), RefreshDismiss);
        RemoveEventHandler(SocialityEvent.SocialityMemberAppointRequest.ToString(), RefreshAppoint);
    }

    public void OpenGroup()
    {
        gameObject.SetActive(true);
        mItemPhototype.SetActive(false);
        // The scroll view's panel is kept one depth above this panel, so its rows draw over the
        // panel's own widgets.
        mScrollView.GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 1;

        RequestData();
    }

    public void CloseGroup()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the tips popup first, since a fresh list makes its target stale. Then it
    /// re-initialises pooled rows, clones new ones for any overflow and hides the rest. With 2
    /// pooled rows and 4 members, for example, rows 0 and 1 are reused and two new rows are added.
    /// </summary>
    void RefreshPanel(params object[] arg1)
    {
        UIWindowManager.Instance.CloseWindow(WindowID.SocialityMemberTipsWnd, false);
        mData = DataManager.Instance.getData<SocialityMemberListData>();
        if (mData != null)
        {
            int index = 0;
            for (int i = 0; i < mData.memberList.Count; ++i)
            {
                if (i < mMemberList.Count)
                {
                    SocialityMemberPhototype photoObj = mMemberList[i];
                    photoObj.Init(mData.memberList[i]);
                    photoObj.gameObject.SetActive(true);
                    photoObj.gameObject.transform.localPosition = new Vector3(0, nItemDistance * (index++));
                }
                else
                {
                    GameObject obj = NGUITools.AddChild(mTab.gameObject, mItemPhototype);
                    obj.SetActive(true);
                    SocialityMemberPhototype photoObj = obj.GetComponent<SocialityMemberPhototype>();
                    photoObj.Init(mData.memberList[i]);
                    photoObj.gameObject.transform.localPosition = new Vector3(0, nItemDistance * (index++));
                    mMemberList.Add(photoObj);
                }
            }
            // Runs zero times when the pool is no longer than the list.
            for (int i = mData.memberList.Count; i < mMemberList.Count; ++i)
            {
                mMemberList[i].gameObject.SetActive(false);
            }
            mTab.Reposition();
            mbNeedAdjustScroll = true;
        }
    }
    /// <summary>
    /// Finds rows by comparing GetID with the appointed memberId and applies the new job to each
    /// match. The popup is closed even when no appoint data is present.
    /// </summary>
    void RefreshAppoint(params object[] arg1)
    {
        SocialityAppointData data = DataManager.Instance.getData<SocialityAppointData>();
        if (data != null)
        {
            foreach (SocialityMemberPhototype p in mMemberList)
            {
                if(p.GetID() == data.memberId)
                {
                    p.SetJob(data.jobID);
                }
            }
        }


        UIWindowManager.Instance.CloseWindow(WindowID.SocialityMemberTipsWnd, false);
    }

    /// <summary>
    /// Hides each row whose ID matches the dismissed member; the row stays in the pool and the next
    /// RefreshPanel can reuse and show it again.
    /// </summary>
    void RefreshDismiss(params object[] arg1)
    {
        SocialityMemberDissMissData data = DataManager.Instance.getData<SocialityMemberDissMissData>();

		if (data != null)
		{
			foreach (SocialityMemberPhototype p in mMemberList)
			{
				if (p.GetID() == data.memberId)
				{
					p.gameObject.SetActive(false);
					mTab.Reposition();
					mbNeedAdjustScroll = true;
				}
			}
		}

        UIWindowManager.Instance.CloseWindow(WindowID.SocialityMemberTipsWnd, false);
    }

    void RequestData()
    {
        SocialityMemberListData.RequestMemberList();
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
    }
}
