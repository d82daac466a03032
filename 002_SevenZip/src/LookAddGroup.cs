/*
 * Manages the add-friend group: a pooled grid of recommended players plus one extra row for a name
 * search result. Notification handlers for apply and search responses are attached only while the
 * GameObject is active. Applying sends a request, and the response marks every matching visible
 * row as applied. Closing plays the scale tween in reverse, and when it finishes OnCloseEvent
 * raises ExitEvent and deactivates the group.
 */
using UnityEngine;
using System.Collections.Generic;

public class LookAddGroup : MonoNotifier
{
    public TweenScale mTweenScale;
    public UIPanel mPanel;
	public UIGrid mGrid;
	
	public UIScrollView mScrollView;
	public UIPanel mScrollPanel;

	public UIInput mInput;

	public FriendRecommendItem RecommentItem;
	
	public GameObject mFriendItemPref;
	
	public EventWithNoArgs ExitEvent;
	public EventWithOneArg<int> ViewFriendEvent;
	
	/// <summary>
	/// Row pool kept across InitGroup calls, so its rows are reused rather than destroyed.
	/// </summary>
	private List<FriendRecommendItem> mInstanceList = new List<FriendRecommendItem>();

	public void OnEnable()
	{

		AddEventHandler(FriendEvent.FriendApply.ToString(), new NotifyManager.StandardDelegate(FriendApplyHandle));
		AddEventHandler(FriendEvent.FriendSearch.ToString(), new NotifyManager.StandardDelegate(FriendSearchHandle));
	}

	public void OnDisable()
	{
		RemoveEventHandler(FriendEvent.FriendApply.ToString(), new NotifyManager.StandardDelegate(FriendApplyHandle));
		RemoveEventHandler(FriendEvent.FriendSearch.ToString(), new NotifyManager.StandardDelegate(FriendSearchHandle));
	}

    /// <summary>
    /// Reuses pooled rows and creates only the missing ones. For example, with 3 pooled rows and 5
    /// entries, rows 0–2 are reactivated and 2 new rows are added; a later call with 2 entries
    /// fills rows 0–1 and hides row 2. An empty list hides every row. The handlers are reassigned
    /// on each call.
    /// </summary>
    public void InitGroup(List<BaseFriendData> tFriendList)
	{
		for(int i=0; i<tFriendList.Count; i++)
		{
			Debug.Log(tFriendList[i].State);
			if(i < mInstanceList.Count)
			{
				mInstanceList[i].gameObject.SetActive(true);
			}
			else
			{
				GameObject pObj = NGUITools.AddChild(mGrid.gameObject, mFriendItemPref);
				pObj.gameObject.name = string.Format("friendRecomitem{0}", i);
				FriendRecommendItem pItem = pObj.GetComponent<FriendRecommendItem>();
				
				mInstanceList.Add(pItem);
			}

			mInstanceList[i].InitItem(tFriendList[i]);
			mInstanceList[i].ViewEvent = new EventWithOneArg<long>(ViewFriendHandle);
			mInstanceList[i].ApplyEvent = new EventWithOneArg<long>(ApplyEventHandle);
		}
		
		if(tFriendList.Count < mInstanceList.Count)
		{
			for(int i=tFriendList.Count; i<mInstanceList.Count; i++)
			{
				mInstanceList[i].gameObject.SetActive(false);
			}
		}

		// Clears the search box and hides the search-result row so a new list starts without a
		// stale result.
		mInput.value = string.Empty;
		RecommentItem.gameObject.SetActive (false);
		mGrid.Reposition();
	}
	
	public void ShowGroup(bool bShow)
	{
		gameObject.SetActive(bShow);
	}
	
	public void OpenGroup()
	{
        gameObject.SetActive(true);
		mGrid.Reposition();
		
		// Clearing removes any OnCloseEvent left by an earlier close; otherwise finishing the open
		// tween would close the group again.
		mTweenScale.onFinished.Clear();
		mTweenScale.PlayForward();
	}
	
	public void OnCloseButton()
	{
		// Clearing before Add keeps OnCloseEvent registered once, even after repeated clicks.
		mTweenScale.onFinished.Clear();
		mTweenScale.onFinished.Add(new EventDelegate(OnCloseEvent));
		mTweenScale.PlayReverse();
	}

	public void OnSerchButton()
	{
		FriendSearchData.RequestSearchData(mInput.value);
	}
	
	private void ApplyEventHandle(long pFriendId)
	{

		// Applying to yourself is blocked locally with a tip instead of a request.
		if(pFriendId == PlayerDetailData.getCurrent().playerID)
		{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("CanotApplySelf"));
		}
		else
		{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
			FriendApplyData.RequestReplyApplyData(pFriendId);
		}
	}
	
	private void ViewFriendHandle(long pFriendId)
	{
		Debug.Log ("SendQueryFriendData");
	}

	private void FriendApplyHandle(params object[] args)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);

		FriendApplyData pData = Singleton<DataManager>.Instance.getData<FriendApplyData>();
		foreach(FriendRecommendItem item in mInstanceList)
		{
			if(item.mDate.FriendId == pData.mTargetId)
			{
				item.SetBeApplied();
				break;
			}
		}

		// The mDate check covers a search row that has never been filled.
		if (RecommentItem.mDate != null && pData.mTargetId == RecommentItem.mDate.FriendId)
		{
			RecommentItem.SetBeApplied();
		}
	}

	private void FriendSearchHandle(params object[] args)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);

		FriendSearchData pData = Singleton<DataManager>.Instance.getData<FriendSearchData>();
		// Only the first result is shown. A grid row for the same player is hidden so that player
		// does not appear twice. With no results, the search row keeps its current state.
		if(pData.resultData.Count > 0)
		{
			RecommentItem.gameObject.SetActive(true);
			RecommentItem.InitItem(pData.resultData[0]);
			RecommentItem.ViewEvent = new EventWithOneArg<long>(ViewFriendHandle);
			RecommentItem.ApplyEvent = new EventWithOneArg<long>(ApplyEventHandle);

			foreach(FriendRecommendItem item in mInstanceList)
			{
				if(item.mDate.FriendId == pData.resultData[0].FriendId)
				{
					item.gameObject.SetActive(false);
				}
			}
		}
		
		mGrid.Reposition();
	}

    private void OnCloseEvent()
    {
		if(ExitEvent != null)
		{
			ExitEvent();
		}
		gameObject.SetActive(false);
    }
}
