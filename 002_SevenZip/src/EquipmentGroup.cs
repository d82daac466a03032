/*
 * Shows one hero's equipment slots and the quality upgrade. RefreshGroup loads the hero's card
 * data, resets the previewed quality mNowQuality to the hero's real quality, and redraws slots,
 * cost and before and after icons. Bag, player and matching hero events call it again, dropping
 * any preview. The next and previous buttons step mNowQuality to preview other qualities'
 * equipment with the upgrade button hidden, and stepping back to the real quality refreshes.
 * UpdateQuality runs its checks and asks for confirmation, and OnDialogClick sends the request.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentGroup : MonoNotifier
{
    public List<EquipIcon> EquipList;
    public UIButton UpdateButton;
    public UILabel NeedMoney;//需要的金币
    public HeroIconView Before;
    public HeroIconView After;

    public TweenPosition TweenPosition;
    public UIButton NextQuality;
    public UIButton PreQuality;
    /// <summary>
    /// Quality being previewed; it equals the hero's real quality after every RefreshGroup and can
    /// only be raised above it.
    /// </summary>
    private int mNowQuality;

    /// <summary>
    /// Set by OpenGroup, CloseGroup and SetOpen and read by IsOpen.
    /// </summary>
    private bool bOpen;
    private HeroCardUnitData m_unitData;
    private HeroMetadata mHeroMetadata;

    [SerializeField]
    private float playSpeed = 0.3f;

    private void OnEnable()
    {
        AddEventHandler(HeroDataEvent.SingleHeroDataChange.ToString(),HeroCardDataChangeHandle);
        AddEventHandler(BagDataEvent.BagDataEventBagItemUpdate.ToString(), BagItemChangeHandel);
        AddEventHandler(BagDataEvent.BagDataEventBagUpdate.ToString(), BagChangeHandle);
        AddEventHandler(HeroDataEvent.WearEqipmentSuccess.ToString(), WearEquipmentHandle);
        AddEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), PlayerDetailHandle);
    }
    private void OnDisable()
    {
        RemoveEventHandler(HeroDataEvent.SingleHeroDataChange.ToString(), HeroCardDataChangeHandle);
        RemoveEventHandler(BagDataEvent.BagDataEventBagItemUpdate.ToString(), BagItemChangeHandel);
        RemoveEventHandler(BagDataEvent.BagDataEventBagUpdate.ToString(), BagChangeHandle);
        RemoveEventHandler(HeroDataEvent.WearEqipmentSuccess.ToString(), WearEquipmentHandle);
        RemoveEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), PlayerDetailHandle);
    }

    public void SetOpen(bool pOpen)
    {
        bOpen = pOpen;
    }

    public bool IsOpen()
    {
        return bOpen;
    }

    /// <summary>
    /// 开启页面
    /// </summary>
    public void OpenGroup(int pHeroId, HeroInfoPanel pHeroInfoPanel)
    {
        // The tween duration comes from playSpeed on every open, so a change in the inspector
        // applies at the next open.
        TweenPosition.duration = playSpeed;
        gameObject.SetActive(true);
        TweenPosition.PlayForward();
        bOpen = true;
        // Refreshing after the tween starts fills the slots and cost for the chosen hero and
        // resets any earlier preview.
        RefreshGroup(pHeroId);
        NextQuality.gameObject.SetActive(true);
        PreQuality.gameObject.SetActive(true);
    }

    public void CloseGroup()
    {
        bOpen = false;
        // Closing plays the tween back and hides the quality buttons but leaves the object active.
        TweenPosition.PlayReverse();
        NextQuality.gameObject.SetActive(false);
        PreQuality.gameObject.SetActive(false);
    }

    public void RefreshGroup(int heroId)
    {
        gameObject.SetActive(true);
        // Stays false unless both the cost metadata and the player data exist and the gold covers
        // the cost, which keeps the upgrade button disabled.
        bool bEnable = false;
        m_unitData = HeroCardData.getHeroCardUnitData(heroId);
        mNowQuality = m_unitData.heroBaseData.quality;
        for (int i = 0; i < EquipList.Count; ++i)
        {
            // Slot positions are 1-based, so list index 0 is position 1.
            EquipList[i].Init(i + 1, m_unitData.heroBaseData.heroId);
            EquipList[i].ClickEquipEvent = new EventWithOneArg<int>(OnEquipClick);

        }

        mHeroMetadata = HeroDataStore.getDataByHeroID(m_unitData.heroBaseData.heroId);
        HeroQualityUpCostMetadata costMetadata = HeroQualityUpCostDataStore.getMetadata(m_unitData.heroBaseData.quality);
        PlayerDetailData dataPlayer = Singleton<DataManager>.Instance.getData<PlayerDetailData>();
        if (costMetadata != null && dataPlayer != null)
        {
            string strMoney = string.Empty;
            if (dataPlayer.gold < costMetadata.goldCost)
            {
                strMoney = Tools.ChangeColor(costMetadata.goldCost.ToString(), TextColor.Red);
                bEnable = false;
            }
            else
            {
                strMoney = Tools.ChangeColor(costMetadata.goldCost.ToString(), TextColor.Green);
                bEnable = true;
            }
            NeedMoney.text = strMoney;
        }

        Before.configHeroIconItem(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, m_unitData.heroBaseData.avatarIndex), m_unitData.heroBaseData.star, m_unitData.heroBaseData.quality, m_unitData.heroBaseData.heroLevel);
        // At qualities 0, 3, 6 and 9 the after icon shows 0 stars; at any other quality it keeps
        // the current star count.
        bool bPerfect = (m_unitData.heroBaseData.quality == 0 || m_unitData.heroBaseData.quality==3 || m_unitData.heroBaseData.quality==6 || m_unitData.heroBaseData.quality==9);
        int star = bPerfect ? 0 : m_unitData.heroBaseData.star;
        After.configHeroIconItem(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, m_unitData.heroBaseData.avatarIndex), star, m_unitData.heroBaseData.quality + 1, m_unitData.heroBaseData.heroLevel);

        // Upgrading needs all six positions equipped and enough gold.
        UpdateButton.isEnabled = bEquipAll() && bEnable;
        UpdateButton.gameObject.SetActive(true);

        // Right after a refresh mNowQuality equals the real quality, so the previous button is
        // disabled, and next stays enabled below 9.
        PreQuality.isEnabled = mNowQuality > m_unitData.heroBaseData.quality;
        NextQuality.isEnabled = mNowQuality < 9;


    }

    public bool bEquipAll()
    {
        bool result = true;
        // Always checks positions 1 to 6, independent of how many slots EquipList holds.
        for (int i = 0; i < 6; ++i)
        {
            result = result && m_unitData.bEquipedByPos(i + 1);
        }
        return result;
    }

    void HeroCardDataChangeHandle(params object[] args)
    {
        // Only a change of the hero on display refreshes the group.
        if (((HeroCardUnitData)args[0]).heroBaseData.heroId == m_unitData.heroBaseData.heroId)
        {
            RefreshGroup(m_unitData.heroBaseData.heroId);
        }
    }
    void BagItemChangeHandel(params object[] args)
    {
        // Any bag change redraws the group, which also resets the previewed quality.
        RefreshGroup(m_unitData.heroBaseData.heroId);
    }

    void BagChangeHandle(params object[] args)
    {
        RefreshGroup(m_unitData.heroBaseData.heroId);
    }

    void WearEquipmentHandle(params object[] args)
    {
        // EquipPos is 1-based, so 1 is subtracted to index EquipList.
        EquipList[(HeroWearEquipmentData.EquipPos - 1)].PlayerWearEffect();
    }

    void PlayerDetailHandle(params object[] args)
    {
        RefreshGroup(m_unitData.heroBaseData.heroId);
    }

    public void OnEquipClick(int position)
    {
        // The position is stored in HeroInfoGainMark before the equipment panel opens.
        HeroInfoGainMark.GetInstance().EquipPos = position;
        HeroInfoPanel heroInfoPanel = (HeroInfoPanel)Singleton<UIWindowManager>.Instance.GetWindow(WindowID.HeroInfoPanel);
        heroInfoPanel.HighRighGroupDepth();
        int equipId = HeroEquipData.GetEquipIdByPos(position, m_unitData.heroBaseData.heroId, mNowQuality);
        // At the real quality the panel opens for the hero's own slot; in a preview it opens an
        // item view of that quality's equipment id.
        if (mNowQuality == m_unitData.heroBaseData.quality)
        {
            heroInfoPanel.EquipPanelInstance.showPanel(EquipmentOpenType.EquipmentGroup, m_unitData.heroBaseData.heroId, position);
        }
        else
        {
            heroInfoPanel.EquipPanelInstance.showPanel(EquipmentOpenType.ItemView, equipId, m_unitData.heroBaseData.heroId);
        }

    }

    public void OpenWithFlag(int position)
    {
        HeroInfoGainMark.GetInstance().EquipPos = position;
        HeroInfoPanel heroInfoPanel = (HeroInfoPanel)Singleton<UIWindowManager>.Instance.GetWindow(WindowID.HeroInfoPanel);
        heroInfoPanel.HighRighGroupDepth();
        // Same route as the real-quality case of OnEquipClick, but opened through ShowWithFlag.
        heroInfoPanel.EquipPanelInstance.ShowWithFlag(EquipmentOpenType.EquipmentGroup, m_unitData.heroBaseData.heroId, position);
    }

    public void UpdateQuality()
    {
        List<EquipBaseData> equipList = m_unitData.equipBaseDataList;

        HeroQualityUpCostMetadata costData = HeroQualityUpCostDataStore.getMetadata(m_unitData.heroBaseData.quality);
        bool bReady = true;
        foreach (EquipBaseData data in equipList)
        {
            if (data.hasEquip == 0)
            {
                bReady = false;
                break;
            }
        }
        if (!bReady)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("MustAllEquiped"));
            return;
        }

        // "&&" binds tighter than "||", so this reads (quality 3 and star not 3) or (quality 6 and
        // star not 3).
        if (m_unitData.heroBaseData.quality == 3 && m_unitData.heroBaseData.star != 3 || m_unitData.heroBaseData.quality == 6 && m_unitData.heroBaseData.star != 3)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("MustFullStar"));
            return;
        }

        if(m_unitData.heroBaseData.quality==9)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal,Localization.Get("EvolutionFull"));
            return;
        }

        // The tip shows the full cost in red inside the localised message.
        if (costData.goldCost > Singleton<DataManager>.Instance.getData<PlayerDetailData>().gold)
        {
            string strTip = string.Format(Localization.Get("TotalNeedMoney"), Tools.ChangeColor(costData.goldCost.ToString(), TextColor.Red));
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, strTip);
            return;
        }

        HeroInfoPanel heroInfoPanel = Singleton<UIWindowManager>.Instance.GetWindow(WindowID.HeroInfoPanel) as HeroInfoPanel;
        // An open equipment panel is closed before the confirmation dialog appears.
        if (heroInfoPanel.EquipPanelInstance.gameObject.activeSelf)
        {
            heroInfoPanel.EquipPanelInstance.OnCloseButton();
        }
        DlgYesNoUIData yesNoData = new DlgYesNoUIData(OnDialogClick, Localization.Get("UpdateQualityTitle"), Localization.Get("UpdateQualityContent"), DlgYesNoType.YesNo);

        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, yesNoData);
        return;
    }

    public void OnDialogClick(int result)
    {
        // Only result 1 sends the upgrade request; any other result does nothing.
        if (result == 1)
        {
            UpdateHeroQualityData.requestUpdateHeroQualityData(m_unitData.heroBaseData.heroId);
        }
    }

    public void OnNextQualityBtn()
    {
        // With real quality 4, one press previews 5: previous enables since 5 > 4 and next stays
        // enabled since 5 < 9.
        mNowQuality += 1;
        PreQuality.isEnabled = mNowQuality > m_unitData.heroBaseData.quality;
        NextQuality.isEnabled = mNowQuality < 9;
        // The upgrade button is hidden while a preview is shown.
        UpdateButton.gameObject.SetActive(false);

        for (int i = 0; i < EquipList.Count; ++i)
        {
            int equipId = HeroEquipData.GetEquipIdByPos(i + 1, m_unitData.heroBaseData.heroId, mNowQuality);
            // Slots show the equipment ids defined for the previewed quality, not the hero's worn
            // items.
            EquipList[i].InitByItemId(i + 1, equipId);
            EquipList[i].ClickEquipEvent = new EventWithOneArg<int>(OnEquipClick);

        }
        // Preview icons show 0 stars and the previewed quality against the one after it.
        Before.configHeroIconItem(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, m_unitData.heroBaseData.avatarIndex), 0, mNowQuality, m_unitData.heroBaseData.heroLevel);
        After.configHeroIconItem(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, m_unitData.heroBaseData.avatarIndex), 0, mNowQuality+1, m_unitData.heroBaseData.heroLevel);

        HeroQualityUpCostMetadata costMetadata = HeroQualityUpCostDataStore.getMetadata(mNowQuality);
        PlayerDetailData dataPlayer = Singleton<DataManager>.Instance.getData<PlayerDetailData>();
        if (costMetadata != null && dataPlayer != null)
        {
            string strMoney = string.Empty;
            if (dataPlayer.gold < costMetadata.goldCost)
            {
                // Only the cost colour changes here; no button state depends on it in a preview.
                strMoney = Tools.ChangeColor(costMetadata.goldCost.ToString(), TextColor.Red);
            }
            else
            {
                strMoney = Tools.ChangeColor(costMetadata.goldCost.ToString(), TextColor.Green);
            }
            NeedMoney.text = strMoney;
        }
    }

    public void OnPreQualityBtn()
    {
        mNowQuality -= 1;
        PreQuality.isEnabled = mNowQuality > m_unitData.heroBaseData.quality;
        NextQuality.isEnabled = mNowQuality < 9;
        UpdateButton.gameObject.SetActive(false);
        // Returning to the real quality runs a full refresh, which shows the upgrade button again
        // and restores the worn items.
        if(mNowQuality==m_unitData.heroBaseData.quality)
        {
            RefreshGroup(m_unitData.heroBaseData.heroId);
            return;
                
        }
        for (int i = 0; i < EquipList.Count; ++i)
        {
            int equipId = HeroEquipData.GetEquipIdByPos(i + 1, m_unitData.heroBaseData.heroId, mNowQuality);
            EquipList[i].InitByItemId(i + 1, equipId);
            EquipList[i].ClickEquipEvent = new EventWithOneArg<int>(OnEquipClick);

        }
        Before.configHeroIconItem(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, m_unitData.heroBaseData.avatarIndex), 0, mNowQuality, m_unitData.heroBaseData.heroLevel);
        After.configHeroIconItem(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, m_unitData.heroBaseData.avatarIndex), 0, mNowQuality+1, m_unitData.heroBaseData.heroLevel);

        HeroQualityUpCostMetadata costMetadata = HeroQualityUpCostDataStore.getMetadata(mNowQuality);
        PlayerDetailData dataPlayer = Singleton<DataManager>.Instance.getData<PlayerDetailData>();
        if (costMetadata != null && dataPlayer != null)
        {
            string strMoney = string.Empty;
            if (dataPlayer.gold < costMetadata.goldCost)
            {
                strMoney = Tools.ChangeColor(costMetadata.goldCost.ToString(), TextColor.Red);
            }
            else
            {
                strMoney = Tools.ChangeColor(costMetadata.goldCost.ToString(), TextColor.Green);
            }
            NeedMoney.text = strMoney;
        }

    }
}
