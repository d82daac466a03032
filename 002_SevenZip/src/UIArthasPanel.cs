/*
 * Shows a VIP gift with two variants chosen by the avatar toggle: gift 17 when the avatar is
 * hidden and gift 19 when it is shown. RefreshPanel resets to the hidden variant, and
 * OnAvatarButton flips the toggle and the parent's model view. RefresButtonState then shows the
 * charge, claim or gained control to match the chosen gift's state.
 */
using UnityEngine;

public class UIArthasPanel : UIActivitiesRefreshPanel
{
    public UILabel currentVIPLabel;
    public UIButton ChargeButton;
    public UIButton CompeteButton;
    public GameObject GainedObject;
    public ItemIconNormal AvatarItem;
    public UISprite Advitise1;
    public UISprite Advitise2;
    private GiftState mCureentGiftStat;
    bool bShowAvatar;

    public UIArthasPanel() : base()
    {
    }

    public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
    {
        base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);

        Advitise1.MakePixelPerfect();
        Advitise2.MakePixelPerfect();

        RefreshPanel();
    }

    public override void RefreshPanel()
    {
        currentVIPLabel.text = VIPDetail.getCurrent().vipLevel.ToString();

        AvatarItem.InitItemIcon(20000392, false);
        // Each refresh resets the toggle, so claiming goes back to gift 17 and the button state is
        // read for that gift.
        bShowAvatar = false;

        RefresButtonState();
    }

    public void OnChargeButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 1);
    }

    public void OnGainButton()
    {
        int NeedID = bShowAvatar ? 19 : 17;
        ActivitiesGetGiftData.RequestGiftData(NeedID);

    }

    public void OnLookVIPButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 0);
    }

    public void OnAvatarButton()
    {
        bShowAvatar = !bShowAvatar;
        // The model comes from the heroId in activity 9's metadata, and 1 or 0 tells ShowModel
        // whether the avatar is shown.
        int modelId = RechargeActivitiesDataStore.getDataByID(9).heroId;
        int ShowAvatar = bShowAvatar ? 1 : 0;
        mParentPanel.mModelCtr.ShowModel(modelId, ShowAvatar);

        RefresButtonState();
    }

    private void RefresButtonState()
    {
        int NeedID = bShowAvatar ? 19 : 17;
        VipRewardData Rewarddata = VIPDetail.GetVIPRewardData();

        // If the chosen gift is absent from the list, mCureentGiftStat keeps its value from the
        // previous call.
        foreach (ActivityGiftData data in Rewarddata.mGiftList)
        {
            if (data.nGiftId == NeedID)
            {
                mCureentGiftStat = (GiftState)data.nGiftState;
            }
        }

        // A state outside these three leaves all three objects as they were.
        if (mCureentGiftStat == GiftState.UnComplete)
        {

            ChargeButton.gameObject.SetActive(true);
            CompeteButton.gameObject.SetActive(false);
            GainedObject.gameObject.SetActive(false);

        }
        else if (mCureentGiftStat == GiftState.Competed)
        {
            ChargeButton.gameObject.SetActive(false);
            CompeteButton.gameObject.SetActive(true);
            GainedObject.gameObject.SetActive(false);
        }
        else if (mCureentGiftStat == GiftState.Gained)
        {
            ChargeButton.gameObject.SetActive(false);
            CompeteButton.gameObject.SetActive(false);
            GainedObject.gameObject.SetActive(true);
        }
    }
}
