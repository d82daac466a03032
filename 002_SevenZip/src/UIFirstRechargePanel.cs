/*
 * Shows the first-recharge activity: one gift detail whose button follows the single state in
 * FirstRechargeData. A charge button opens the VIP window while that state is 0, and a gain button
 * requests gift 1.
 */
using UnityEngine;
 

public class UIFirstRechargePanel : UIActivitiesRefreshPanel
{
	public RechargeActivitiesItem mActivitiesItem;
	public UIButton mChargeButton;
	public UISprite Advitiese1;
	public UISprite Advitiese2;
	public UISprite Advitiese3;

	public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
	{
		base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);
		// Only the first content entry of the activity is shown.
		RechargeActivitiesMetadata metadata = RechargeActivitiesDataStore.getDataByID(pActivityID);
		RechargeActivitiesItemMetadata actMetadata = RechargeActivitiesItemDataStore.getDataByID(metadata.activitiesContent[0]);
		if (actMetadata != null)
		{
			mActivitiesItem.InitItem (GetModelGiftPref(), actMetadata);
		}
		Advitiese1.MakePixelPerfect ();
		Advitiese2.MakePixelPerfect ();
		Advitiese3.MakePixelPerfect ();
		RefreshPanel ();
	}

	public override void RefreshPanel()
	{
		base.RefreshPanel ();
		FirstRechargeData pData = ActivitiesInfoData.GetActiviesData(mActivityID) as FirstRechargeData;
		if (pData!=null)
		{
			mActivitiesItem.SetButtonState ((GiftState)pData.nGiftState, true);
			mChargeButton.gameObject.SetActive(pData.nGiftState == 0);
		}
	}

	public void OnChargeButton()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, new object[1]{1});
	}

	public void OnGainButton()
	{
		FirstRechargeData pData = ActivitiesInfoData.GetActiviesData(mActivityID) as FirstRechargeData;
		// The request names gift id 1 whatever the activity metadata lists.
		ActivitiesGetGiftData.RequestGiftData(1);
	}
}
