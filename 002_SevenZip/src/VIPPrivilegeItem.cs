/*
 * Table cell that fills its labels from a VIPMetadata record, using the localized title with the
 * VIP level and the localized description. While enabled, it redraws from the stored record
 * whenever a recharge activities gift response arrives.
 */
using UnityEngine;

public class VIPPrivilegeItem : PageTableViewCell {
    public GameObject pPrefab;
    public UILabel TitleLabel;
    public UILabel ContentLabel;
    public GameObject TextGroup;
    public GameObject RewardGroup;
    public RechargeActivitiesItem pActivitesItem;

    /// <summary>
    /// Set by Init and reused by RefreshPanel, so Init must run before that event arrives.
    /// </summary>
    private VIPMetadata mMetedata;

    void OnEnable() {
        this.AddEventHandler(RechargeActivitiesEvent.RechargeActivitiesGiftResponse.ToString(), RefreshPanel);
    }

    void OnDisable() {
        this.RemoveEventHandler(RechargeActivitiesEvent.RechargeActivitiesGiftResponse.ToString(), RefreshPanel);
    }

    public void Init(VIPMetadata metedata) {
        mMetedata = metedata;
        TitleLabel.text = string.Format(Localization.Get("VIPTitle"), metedata.vipLevel);
        ContentLabel.text = Localization.Get(metedata.descriptionID.ToString());
        // Reapplies a fixed local position (0, 210, 0) on every Init.
        TextGroup.gameObject.transform.localPosition = new Vector3(0, 210);
        RewardGroup.gameObject.SetActive(false);
    }

    void RefreshPanel(params object[] args) {
        Init(mMetedata);
    }
}
