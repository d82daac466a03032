/*
 * Shows the invite-code activity as a scrolling list of reward rows, together with the player's
 * code, the invited-friend count and invite and share buttons. InitPanel creates one row per
 * distinct gift id that has item metadata. RefreshPanel applies each listed gift's state to its
 * row and fills the labels from InviteCodeData.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIInviteCodePanel : UIActivitiesRefreshPanel
{
	public UIScrollView mScrollView;
    public UIGrid mGrid;
	public UILabel InviteFriendsLabel;
	public UILabel InviteCodeLabel;
	public UIButton InviteButton;
	public UIButton ShareButton;

	Dictionary<int, RechargeActivitiesItem> mItemList = new Dictionary<int, RechargeActivitiesItem>();

	public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
	{
		base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);
		RechargeActivitiesMetadata metadata = RechargeActivitiesDataStore.getDataByID(pActivityID);
		// With no metadata, no rows are built and RefreshPanel is not called here.
		if (metadata!=null)
		{
			GameObject pGiftPrefab = GetModelGiftPref();
			GameObject pListPrefabObj = GetListPrefabObj();
			int i = 0;
			foreach (int k in metadata.activitiesContent)
			{
				RechargeActivitiesItemMetadata actMetadata = RechargeActivitiesItemDataStore.getDataByID((k));
				if (actMetadata!=null&&!mItemList.ContainsKey((int)actMetadata.giftId))
				{
					GameObject pItem = NGUITools.AddChild(mGrid.gameObject, pListPrefabObj);
					RechargeActivitiesItem pGiftObj= pItem.GetComponent<RechargeActivitiesItem>();
					pGiftObj.InitItem(pGiftPrefab, actMetadata);
					mItemList.Add((int)actMetadata.giftId, pGiftObj);
				}
			}
			RefreshPanel ();
		}
    }

	public override void RefreshPanel()
	{
		InviteCodeData pData = ActivitiesInfoData.GetActiviesData(mActivityID) as InviteCodeData;
		if (pData != null)
		{
			foreach (ActivityGiftData data in pData.mGiftList)
			{
				// Gifts in the data that have no row are ignored.
				if (mItemList.ContainsKey (data.nGiftId))
				{
					GiftState state = (GiftState)data.nGiftState;
					mItemList [data.nGiftId].SetButtonState(state, false);
				}
			}
		}
		// The grid is repositioned even without data, so the rows built in InitPanel are still
		// laid out.
		mGrid.Reposition();
		if (pData != null)
		{
			InviteFriendsLabel.text = pData.mInvitedFriends.ToString();
			InviteCodeLabel.text = pData.mCodeStr.ToString();
			// Once the code has been sent, the invite button stays disabled.
			InviteButton.isEnabled = !pData.bSendCode;
		}
		// The share button shows only while function 57 is open, checked on each refresh.
		ShareButton.gameObject.SetActive (FunctionDataStore.isFunctionOpen(57));
	}

	public void OnShareButton()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipShare, new object[]{Localization.Get(ShareContentDataStore.getDataByShareContentID(8).shareTextID.ToString())});
	}

	public void OnInviteButton()
	{
		InviteCodeData pData = ActivitiesInfoData.GetActiviesData(mActivityID) as InviteCodeData;
		// Reads the data again so the dialog gets the current code string.
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgInviteRewardPanel, new object[]{pData.mCodeStr});
	}
}
