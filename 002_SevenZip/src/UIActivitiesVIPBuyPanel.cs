/*
 * Activity panel that lists VIP-purchasable gifts and shows the player's VIP level and progress.
 * InitPanel creates one RechargeActivitiesItem per gift in the activity's content, keyed by gift
 * id, and shows each item's price, then calls RefreshPanel. RefreshPanel redraws the VIP level,
 * progress bar and tip from VIPData, then sets each listed gift's button state from the activity's
 * server data. OnChargeButton opens the VIP system window.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIActivitiesVIPBuyPanel : UIActivitiesRefreshPanel
{
	public UIScrollView mView;
	public UIGrid mGrid;
    public UILabel currentVIPLevelLable;
    public UILabel upgradeLabel;
    public UIProgressBar upgradeProgressBar;
    public UILabel noteLabel;

	/// <summary>
	/// Maps gift id to its row. It is used to skip duplicate gift ids and to find rows when states
	/// arrive.
	/// </summary>
	Dictionary<int,RechargeActivitiesItem> mItemList = new Dictionary<int, RechargeActivitiesItem>();

	public override void InitPanel (int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
	{
		base.InitPanel (pActivityID, pParentPanelDepth, pParentWnd);

        RechargeActivitiesMetadata data = RechargeActivitiesDataStore.getDataByID(pActivityID);
		if(data != null)
		{
			GameObject tItemPrefab = GetListPrefabObj();
			foreach(int tGiftId in data.activitiesContent)
			{
				RechargeActivitiesItemMetadata tItem = RechargeActivitiesItemDataStore.getDataByID(tGiftId);
				// Gifts with no metadata, or whose id is already listed, are skipped, so each gift
				// gets exactly one row.
				if(tItem != null && !this.mItemList.ContainsKey(tItem.giftId))
				{
					GameObject tListItem = NGUITools.AddChild(mGrid.gameObject , tItemPrefab);
                    RechargeActivitiesItem tItemShow = tListItem.GetComponent<RechargeActivitiesItem>();
                    tItemShow.InitItem(GetModelGiftPref(), tItem);
					this.mItemList.Add(tItem.giftId,tItemShow);

					// The displayed price is Value1 of the resource parsed from purchaseCost.
					tItemShow.ShowBuyPrice(ResourceData.FromString(tItem.purchaseCost).Value1);
				}
			}

			RefreshPanel();
		}
	}

    public override void RefreshPanel()
    {
        VIPData tVIPData = Singleton<DataManager>.Instance.getData<VIPData>() as VIPData;
        VIPMetadata tCurrentData = VIPDataStore.getVIPMetadata(tVIPData.vipInfo.vipLevel);
        VIPMetadata tNextData = VIPDataStore.getVIPMetadata((tVIPData.vipInfo.vipLevel+1));

        this.currentVIPLevelLable.text = string.Format("VIP{0}",tVIPData.vipInfo.vipLevel);
        // A missing record for the next level means the player is at the top level. The bar is
        // then full and a max-level note is shown.
        if (tNextData != null)
        {           
            // Progress is measured against the current level's vipEXP. With vipExp 300 and vipEXP
            // 500, the label reads "300/500", the bar reads 0.6, and the note gets 200 and the
            // next level.
            this.upgradeLabel.text = string.Format("{0}/{1}", tVIPData.vipInfo.vipExp, tCurrentData.vipEXP);
            this.upgradeProgressBar.value = (float)tVIPData.vipInfo.vipExp / (float)tCurrentData.vipEXP;
            this.noteLabel.text = string.Format(Localization.Get("ChargeFormatVIPTips"), tCurrentData.vipEXP - tVIPData.vipInfo.vipExp, tVIPData.vipInfo.vipLevel + 1);
        }
        else 
        {
            this.upgradeLabel.text = string.Format(Localization.Get("VIP_HasCharged"), tVIPData.vipInfo.vipExp);
            this.upgradeProgressBar.value = 1.0f;
            this.noteLabel.text = Tools.ChangeColor(string.Format(Localization.Get("VIP_MAXLEVEL"), tVIPData.vipInfo.vipLevel), TextColor.Green);
        }

        VIPBuyData tData = ActivitiesInfoData.GetActiviesData(this.mActivityID) as VIPBuyData;
        if (tData != null)
        {
            foreach (ActivityGiftData tGift in tData.mGiftList)
            {
                // States for gifts that have no row here are ignored.
                if (this.mItemList.ContainsKey(tGift.nGiftId))
                {
                    // Server state 1 is shown as VIP (the VIP level button); every other value is
                    // cast straight to GiftState.
                    GiftState tState = tGift.nGiftState == 1 ? GiftState.VIP : (GiftState)tGift.nGiftState;
                    this.mItemList[tGift.nGiftId].SetButtonState(tState, false);
                }
            }
        }
    }

	#region 事件处理
    public void OnChargeButton()
    {
        // Opens the VIP system window with argument 1.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 1);
    }
	#endregion
}
