/*
 * Runs the monthly sign-in dialog. Init loads the item template and subscribes to the open, sign
 * and retroactive responses, and OnOpen either requests open data or refreshes from cached data.
 * RefreshPanel builds one SignItem per reward in the month's metadata and marks the signed,
 * signable and retroactive days. The sign and retroactive replies refresh the panel before showing
 * their rewards. Clicking the next day either signs, or goes through the VIP, diamond and
 * retroactive checks before asking to confirm a retroactive request.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignPanel : UIDialog
{
	public TweenScale mTweenScale;
	public UIGrid mGrid;
	public UILabel SignNums; 
	public UILabel LeftRetroactiveNum;
	public UIButton SignButton;
	public UISprite SignButtonMask;
	public UIButton RetroactiveButton;
	public UISprite RetroactiveButtonMask;
	public UIPanel mScrollPane;
	
	private GameObject mSingItem = null;
	private List<SignItem> mInstanceList = null;
	private OpenSignData mOpenSignData = null;
	private SignMetadata signMetadata = null;
	
	public override void Init ()
	{
		mSingItem = Resources.Load ("UIs/Sign/SignItem") as GameObject;
		mInstanceList = new List<SignItem> ();
		AddEventHandler (SignEvent.OpenSignDataResponse.ToString (), RefreshPanel);
		AddEventHandler (SignEvent.SignDataResponse.ToString (), SignSuccessHandle);
		AddEventHandler (SignEvent.RetroactiveDataResponse.ToString (), RetroactiveSuccessHandle);
	}

	private void SignSuccessHandle(params object[] args)
	{
		RefreshPanel();
		SignData signData = Singleton< DataManager>.Instance.getData<SignData>();
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, RewardDataType.ResourceData, signData.GetResourceList);
	}
	
	private void RetroactiveSuccessHandle(params object[] args)
	{
		RefreshPanel();
		RetroactiveData retroactiveData = Singleton< DataManager>.Instance.getData<RetroactiveData>();
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, RewardDataType.ResourceData, retroactiveData.GetResourceList);
	}
	
	public void OnNotEnoughDiamondDlg(int result)
	{
		if (result == (int)DlgButtonType.Yes)
		{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, (int)eVipEnumType.RechargeVip);
		}
	}
	
	protected override void  OnOpen (params object[] args)
	{
		// Cleared so that a CloseWindow left by OnCloseButton doesn't fire when the opening tween
		// finishes.
		mTweenScale.onFinished.Clear ();
		mTweenScale.PlayForward ();
		// One above the dialog's own panel, so the scroll content is drawn on top.
		mScrollPane.depth = myPanel.depth + 1;
		mOpenSignData = Singleton< DataManager>.Instance.getData<OpenSignData>();
		if (null == mOpenSignData)
		{	
			OpenSignData.RequestOpenSignData ();
		}
		else
		{
			RefreshPanel ();
		}
	}
	
	private void RefreshPanel (params object[] args)
	{
		mOpenSignData = Singleton< DataManager>.Instance.getData<OpenSignData>();
		signMetadata = SignDataStore.getSignMetaData (mOpenSignData.Month);
		List<TaskReward> taskRewards = SignDataStore.getRewardList (signMetadata);
		// Existing items are reused and only missing ones are created, so refreshes don't
		// duplicate children; items beyond the reward count are left as they are.
		for (int i = 0; i < taskRewards.Count; i++)
		{
			if (i < mInstanceList.Count)
			{
				SignItem item = mInstanceList[i];
				// The suffix starts at 100, so names keep the same width and their string order
				// matches index order for up to 900 items.
				item.name = string.Format ("SignItem{0}", 100 + i);
				// Items are numbered from 1, and OnClickItemHandle compares that number against
				// SignedDays + 1.
				item.Init(i + 1, taskRewards [i]);
				item.ClickEvent = OnClickItemHandle;
			}
			else
			{
				GameObject go = NGUITools.AddChild (mGrid.gameObject, mSingItem);
				go.name = string.Format ("SignItem{0}", 100 + i);
				SignItem item = go.GetComponent<SignItem> ();
				item.Init (i + 1, taskRewards [i]);
				item.ClickEvent = OnClickItemHandle;
				mInstanceList.Add (item);
			}
		}
		mGrid.repositionNow = true;

		mOpenSignData = Singleton< DataManager>.Instance.getData<OpenSignData>();
		SignNums.text = mOpenSignData.SignedDays.ToString ();
		LeftRetroactiveNum.text = mOpenSignData.RetroactiveDays.ToString ();
		// Days are signed in order, so the first SignedDays items are done and the item at index
		// SignedDays is the next day. Example: SignedDays 3 marks items 0 to 2, and item 3 can be
		// marked signable or retroactive.
		for (int i = 0; i < mOpenSignData.SignedDays; i++)
		{
			mInstanceList[i].SetBeenSigned ();
		}
		if (1 == mOpenSignData.CanSign)
		{
			mInstanceList[mOpenSignData.SignedDays].SetNowSign();
		}
		if (mOpenSignData.RetroactiveDays > 0)
		{
			mInstanceList [mOpenSignData.SignedDays].SetNowRetroactive ();
		}
	}

	private void OnClickItemHandle(int index)
	{
		// Only the next unsigned day reacts; a CanSign of 1 signs directly, and otherwise the
		// click is a retroactive attempt.
		if (index == mOpenSignData.SignedDays + 1)
		{
			if (1 == mOpenSignData.CanSign)
			{
				SignData.RequestSignData();
			}
			else
			{
				PlayerDetailData playerDetailData = PlayerDetailData.getCurrent();
				// The checks run in order: VIP level below 2, then diamonds below 50, then
				// remaining retroactive days; only passing all three opens the confirmation.
				if (playerDetailData.vipLevel < 2)
				{
					DlgYesNoUIData uiData = 
						new DlgYesNoUIData (this.OnVipNotEnoughDlg, Localization.Get("VIP_NotEnough"), Localization.Get("VIP_CanRetroactive"), DlgYesNoType.YesNo, string.Empty, string.Empty);
					Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, uiData);
				}
				else
				{
					PlayerDetailData detailData = Singleton< DataManager>.Instance.getData<PlayerDetailData>();
					if (detailData.diamond < 50)
					{
						//钻石不足
						DlgYesNoUIData uiData = new DlgYesNoUIData (OnNotEnoughDiamondDlg,  
						                                            Localization.Get ("NotEnoughDiamond"), Localization.Get ("NotEnoughDiamondTips"), DlgYesNoType.YesNo, string.Empty, string.Empty);
						Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, uiData);
					}
					else
					{
						if (mOpenSignData.RetroactiveDays > 0)
						{
							// The cost shown is the same 50 that the diamond check above uses.
							DlgYesNoUIData uiData = new DlgYesNoUIData (OnReadyRetroactiveDlg,
							                                            null, string.Format (Localization.Get ("RetroactiveTake"), 50), DlgYesNoType.YesNo, string.Empty, string.Empty);
							Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, uiData);
						}
					}
				}
			}
		}
	}
	
	private void OnVipNotEnoughDlg (int result)
	{
		if (result == (int)DlgButtonType.Yes)
		{
			Singleton<UIWindowManager>.Instance.OpenWindow (WindowID.VipSystem, (int)eVipEnumType.RechargeVip);
		}
	}	
	
	private void OnReadyRetroactiveDlg(int result)
	{
		if (result == (int)DlgButtonType.Yes)
		{
			RetroactiveData.RequestRetroactiveData();
		}
	}
	
	public void OnCloseButton()
	{
		// CloseWindow runs after the reverse tween ends, so the dialog shrinks first.
		mTweenScale.onFinished.Add (new EventDelegate(this.CloseWindow));
		mTweenScale.PlayReverse ();
	}
}
