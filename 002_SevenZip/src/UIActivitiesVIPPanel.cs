/*
 * Builds one reward item per gift listed in the activity's metadata, then fills their button
 * states from the server-side VIP reward data and shows the player's VIP level and progress toward
 * the next level. InitPanel creates the items once, keyed by gift id in mItemList. RefreshPanel
 * can then run again to update states and labels without rebuilding the items.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIActivitiesVIPPanel : UIActivitiesRefreshPanel
{
    public UIScrollView mView;
    public UIGrid mGrid;
    public UILabel currentVIPLevelLable;
    public UILabel upgradeLabel;
    public UIProgressBar upgradeProgressBar;
    public UILabel noteLabel;

    /// <summary>
    /// Keyed by gift id, so a gift id that appears twice in the activity content gets only one
    /// item. RefreshPanel skips server gifts that have no entry here.
    /// </summary>
    Dictionary<int, RechargeActivitiesItem> mItemList = new Dictionary<int, RechargeActivitiesItem>();

    public UIActivitiesVIPPanel() : base()
    {
    }

    public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
    {
        base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);

        RechargeActivitiesMetadata curData = RechargeActivitiesDataStore.getDataByID(pActivityID);
        if (curData != null)
        {
            GameObject pPrefab = GetListPrefabObj();
            foreach (int i in curData.activitiesContent)
            {
                RechargeActivitiesItemMetadata data = RechargeActivitiesItemDataStore.getDataByID(i);
                if (data != null && !mItemList.ContainsKey(data.giftId))
                {
                    GameObject pItemObj = NGUITools.AddChild(mGrid.gameObject, pPrefab);
                    RechargeActivitiesItem item = pItemObj.GetComponent<RechargeActivitiesItem>();
                    item.InitItem(GetModelGiftPref() , data);

                    mItemList.Add(data.giftId, item);
                }
            }
            RefreshPanel();
        }
    }

    public override void RefreshPanel()
    {
        VipRewardData curData = ActivitiesInfoData.GetActiviesData(mActivityID) as VipRewardData;
        if (curData != null)
        {
            foreach (ActivityGiftData data in curData.mGiftList)
            {

                if (mItemList.ContainsKey(data.nGiftId))
                {
                    // A server state of 0 is shown as GiftState value 4; every other value is cast
                    // unchanged.
                    GiftState state = (GiftState)((data.nGiftState == 0) ? 4 : data.nGiftState);
                    mItemList[data.nGiftId].SetButtonState(state, false);
                }
            }
        }

        //specital handle
        VIPData vipInfodata = DataManager.Instance.getData<VIPData>();
        VIPMetadata currentData = VIPDataStore.getVIPMetadata(vipInfodata.vipInfo.vipLevel);
        VIPMetadata nextData = VIPDataStore.getVIPMetadata(vipInfodata.vipInfo.vipLevel + 1);

        currentVIPLevelLable.text = string.Format("VIP{0}", vipInfodata.vipInfo.vipLevel);

        // A missing metadata entry for the next level marks the highest level, which takes the
        // else branch.
        if (nextData != null)
        {
            upgradeLabel.text = string.Format("{0}/{1}", vipInfodata.vipInfo.vipExp, currentData.vipEXP);
            // Progress is the current experience over the current level's vipEXP. For example, 300
            // of 1000 gives "300/1000", a bar at 0.3 and a note saying 700 more are needed for the
            // next level.
            upgradeProgressBar.value = (float)vipInfodata.vipInfo.vipExp / (float)currentData.vipEXP;
            noteLabel.text =
                string.Format(Localization.Get("ChargeFormatVIPTips"), currentData.vipEXP - vipInfodata.vipInfo.vipExp, vipInfodata.vipInfo.vipLevel + 1);
        }
        else
        {
            upgradeLabel.text = string.Format(Localization.Get("VIP_HasCharged"), vipInfodata.vipInfo.vipExp);
             upgradeProgressBar.value = 1;

             noteLabel.text = Tools.ChangeColor(string.Format(Localization.Get("VIP_MAXLEVEL"), vipInfodata.vipInfo.vipLevel), TextColor.Green);
        }
    }

    public void OnChargeButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 1);
    }
}
