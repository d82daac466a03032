/*
 * Shows a limited-quantity activity as a scrolling list of gift rows, each with the number left.
 * InitPanel creates one row per distinct gift id that has item metadata. RefreshPanel updates each
 * row's left count and button from AmountLimitRewardData, then repositions the grid.
 */
using UnityEngine;
using System.Collections.Generic;
 

public class UILimitAmountPanel : UIActivitiesRefreshPanel
{
	public UIScrollView mScrollView;
	public UIGrid mGrid;

	Dictionary<int, RechargeActivitiesItem> mItemList = new Dictionary<int, RechargeActivitiesItem>();

	public UISprite Advitise1;

	public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
	{
		base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);
		RechargeActivitiesMetadata metadata = RechargeActivitiesDataStore.getDataByID(pActivityID);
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
		Advitise1.MakePixelPerfect ();
	}

	public override void RefreshPanel()
	{
		AmountLimitRewardData pData = ActivitiesInfoData.GetActiviesData(mActivityID) as AmountLimitRewardData;
		if (pData != null)
		{
			foreach (ActivityLimitGiftData data in pData.mDataList)
			{
				if (mItemList.ContainsKey (data.nGiftId))
				{
					// Remaining is total minus taken, e.g. 10 total and 7 taken shows 3 and keeps
					// a normal button; 10 and 10 give 0 and call SetCountOver.
					mItemList [data.nGiftId].ShowLeftCount(data.nTotalNum-data.nNum);
					if (data.nTotalNum-data.nNum>0)
					{
						mItemList[data.nGiftId].SetButtonState((GiftState)data.nGiftState, false);
					}
					else
					{
						mItemList[data.nGiftId].SetCountOver();
					}
					// The row name is item_0 for Competed and item_1 otherwise, so a grid that
					// sorts by name places completed rows first on Reposition.
					mItemList[data.nGiftId].gameObject.name = data.nGiftState == (int)GiftState.Competed ? "item_0" : "item_1";
				}
			}
		}
		mGrid.Reposition();
	}
}
