/*
 * Runs the friend window, which coordinates six subgroups: the main friend list, applications,
 * look-and-add, friend info, chat and item asks. Init points the subgroups' callbacks at this
 * panel's handlers. OnOpen hides every group, stacks their panel depths above this window,
 * subscribes to seven friend notifications, shows the wait dialog and requests the friend and
 * apply lists. Each request goes out through a static Request method. Its response comes back as a
 * notification whose handler usually closes the wait dialog, reads the result from DataManager and
 * fills or opens a group. OnCloseButton undoes the subscriptions and the resource-bar change.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendPanel : UIWindow
{
	
	public FriendMainGroup mMainGroup;
	public FriendApplyGroup mApplyGroup;
	public LookAddGroup mLookAddGroup;
	public FriendInfoGroup mFriendInfoGroup;
	public FriendChatGroup mChatGroup;
	public FriendAskGroup mAskGroup;

	
	/// <summary>
	/// The exit handlers for look-add, friend info and chat are empty, so only leaving the apply
	/// group triggers work here.
	/// </summary>
	public override void Init ()
	{

        mMainGroup.ApplyListEvent = new EventWithNoArgs(ApplyListHandle);
        mMainGroup.LookAddEvent = new EventWithNoArgs(LookAddHandle);
        mMainGroup.ViewFriendEvent = new EventWithOneArg<long>(ViewFriendHandle);
        mMainGroup.AskItemEvent = new EventWithNoArgs(AskItemHandle);

        mApplyGroup.ExitEvent = new EventWithNoArgs(QuitApplyHandle);
        mLookAddGroup.ExitEvent = new EventWithNoArgs(QuitLookAddHandle);
        mFriendInfoGroup.ExitEvent = new EventWithNoArgs(QuitFriendInfoHandle);
        mFriendInfoGroup.ChatEvent = new EventWithOneArg<long>(FriendChatHandle);
        mChatGroup.ExitEvent = new EventWithNoArgs(QuitFriendChatHandle);
	}
	
	protected override void OnOpen(params object[] args)
	{
		// The main group stays hidden until the friend-list response reaches FriendListHandle. The
		// info group has no ShowGroup call here, so its GameObject is deactivated directly.
		mMainGroup.ShowGroup(false);
		mApplyGroup.ShowGroup(false);
		mLookAddGroup.ShowGroup(false);
		mChatGroup.ShowGroup(false);
		mAskGroup.ShowGroup(false);
		mFriendInfoGroup.gameObject.SetActive(false);

        // Depths are offsets from this window's panel, so later layers draw on top. With a window
        // depth of 10, the list groups sit at 12/13, friend info at 15, and chat at 18/19, above
        // everything else.
        mMainGroup.mScrollPanel.depth = this.myPanel.depth + 1;
        mLookAddGroup.mPanel.depth = this.myPanel.depth + 2;
        mLookAddGroup.mScrollPanel.depth = this.myPanel.depth + 3;

        mApplyGroup.mPanel.depth = this.myPanel.depth + 2;
        mApplyGroup.mScrollPanel.depth = this.myPanel.depth + 3;
        mAskGroup.mPanel.depth = this.myPanel.depth + 2;
        mAskGroup.mScrollPanel.depth = this.myPanel.depth + 3;

        mFriendInfoGroup.mPanel.depth = this.myPanel.depth + 5;
        mChatGroup.mPanel.depth = this.myPanel.depth + 8;
        mChatGroup.mScrollPanel.depth = this.myPanel.depth + 9;

		// Hides the world resource bar while the window is open. OnCloseButton restores it with
		// RecoveryResourceBar.
		Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);

		AddEventHandler(FriendEvent.FriendRecommendList.ToString(),new NotifyManager.StandardDelegate(FriendRecommendListHandle));
		AddEventHandler(FriendEvent.FriendApplyList.ToString(), new NotifyManager.StandardDelegate(FriendApplyListHandle));
		AddEventHandler(FriendEvent.FriendListInfo.ToString(), new NotifyManager.StandardDelegate(FriendListHandle));
		AddEventHandler(FriendEvent.FriendView.ToString(), new NotifyManager.StandardDelegate(FriendViewInfoHandle));
		AddEventHandler(FriendEvent.FriendDelete.ToString(), new NotifyManager.StandardDelegate(FriendDeleteHandle));
		AddEventHandler(FriendEvent.FriendViewClaim.ToString(), new NotifyManager.StandardDelegate(FriendViewClaimHandle));
		AddEventHandler(FriendEvent.FriendViewFriendClaim.ToString(), new NotifyManager.StandardDelegate(FirendViewFriendClaimHandle));

		
		// One wait dialog covers both requests below. FriendListHandle closes it, while
		// FriendApplyListHandle leaves it alone.
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);

		FriendListInfoData.RequestFriendListData ();
		FriendApplyListData.RequestFriendListData ();	
	}

	private void ApplyListHandle()
	{
		// Opened before it is filled: rows made under the inactive group would wake (and have their
		// data reset by FriendApplyItem.Awake) only once it opens.
		mApplyGroup.OpenGroup ();
		mApplyGroup.InitGroup ();
	}

	private void LookAddHandle()
	{
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		FriendRecommendListData.RequestRecommendList ();

	}

	/// <summary>
	/// Starts a two-step chain: the FriendView response triggers a FriendViewFriendClaim request,
	/// and only that second response closes the wait dialog and opens the info group.
	/// </summary>
	private void ViewFriendHandle(long pFriendId)
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		FriendViewData.RequestData (pFriendId);
	}
	
	private void FriendChatHandle(long pFriendId)
	{
		mChatGroup.ShowGroup(true);
		mChatGroup.OpenGroup ();
	}

	private void AskItemHandle()
	{
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		FriendViewClaimData.RequestData ();
	}

	/// <summary>
	/// Re-requests the friend list after leaving the apply group; the response rebuilds the main
	/// group through FriendListHandle.
	/// </summary>
	private void QuitApplyHandle()
	{
		FriendListInfoData.RequestFriendListData ();
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
	}

	private void QuitLookAddHandle()
	{
	}

	private void QuitFriendInfoHandle()
	{
	}

	private void QuitFriendChatHandle()
	{
	}

	/// <summary>
	/// Unsubscribes all seven handlers added in OnOpen.
	/// </summary>
	public void OnCloseButton()
	{
        CloseWindow();
		// Undoes the ShowSingleResource(ResourceType.None) call made in OnOpen.
		Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar ();

		RemoveEventHandler(FriendEvent.FriendRecommendList.ToString(),new NotifyManager.StandardDelegate(FriendRecommendListHandle));
		RemoveEventHandler(FriendEvent.FriendApplyList.ToString(), new NotifyManager.StandardDelegate(FriendApplyListHandle));
		RemoveEventHandler(FriendEvent.FriendListInfo.ToString(), new NotifyManager.StandardDelegate(FriendListHandle));
		RemoveEventHandler(FriendEvent.FriendView.ToString(), new NotifyManager.StandardDelegate(FriendViewInfoHandle));
		RemoveEventHandler(FriendEvent.FriendDelete.ToString(), new NotifyManager.StandardDelegate(FriendDeleteHandle));
		RemoveEventHandler(FriendEvent.FriendViewClaim.ToString(), new NotifyManager.StandardDelegate(FriendViewClaimHandle));
		RemoveEventHandler(FriendEvent.FriendViewFriendClaim.ToString(), new NotifyManager.StandardDelegate(FirendViewFriendClaimHandle));
	}

	public void FriendRecommendListHandle(params object[] args)
	{
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		FriendRecommendListData pData = Singleton<DataManager>.Instance.getData<FriendRecommendListData>();
        mLookAddGroup.InitGroup(pData.recommendList);
        mLookAddGroup.OpenGroup();
	}

	public void FriendApplyListHandle(params object[] args)
	{
	}

	private void FriendListHandle(params object[] args)
	{
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		mMainGroup.InitGroup ();
		mMainGroup.ShowGroup (true);
	}

	/// <summary>
	/// The wait dialog is deliberately left open here because the chained claim request is still
	/// pending. The player id comes from the view data just received.
	/// </summary>
	private void FriendViewInfoHandle(params object[] args)
	{
		FriendViewData pData = Singleton<DataManager>.Instance.getData<FriendViewData>();
		FriendViewFriendClaimData.RequestData(pData.FriendInfoData.PlayerId);
	}

	private void FriendDeleteHandle(params object[] args)
	{
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		FriendDeleteData pData = Singleton<DataManager>.Instance.getData<FriendDeleteData>();
		FriendListInfoData pFriendData = Singleton<DataManager>.Instance.getData<FriendListInfoData>();
		// Removes the first friend whose FriendId matches the deleted target. The break is
		// required because removing during foreach would make the next enumeration step throw. If
		// nothing matches, the list is unchanged.
		foreach (FriendData item in pFriendData.mFriendList)
		{
			if (item.BaseData.FriendId == pData.targetId)
			{
				pFriendData.mFriendList.Remove(item);
				break;
			}
		}

		// Closes the info view of the deleted friend, then rebuilds the main list from the
		// shortened data.
		mFriendInfoGroup.OnCloseButton();
		mMainGroup.InitGroup ();
	}

	private void FriendViewClaimHandle(params object[] args)
	{
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		mAskGroup.ShowGroup(true);
		mAskGroup.OpenGroup ();
	}

	private void FirendViewFriendClaimHandle(params object[] args)
	{
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		FriendViewData pData = Singleton<DataManager>.Instance.getData<FriendViewData>();
        // Uses the FriendViewData stored by the first step of the chain; the claim data itself is
        // not read here.
        mFriendInfoGroup.InitGroup(pData);
		mFriendInfoGroup.OpenGroup ();
	}
}
