/*
 * Shows one equipment item for a hero and turns on at most one action button: enchant, equip,
 * compose or gain path. Init must run first, because it registers the hero and bag event handlers
 * and creates the compose sub-panel that every show, refresh and button method uses. showPanel or
 * ShowWithFlag takes the open mode first and then ids, and sets the hero, seat, equipment id and
 * metadata fields. RefreshPanel reads those fields to fill labels, enchant stars, attribute lines
 * and buttons. While the panel is active, hero and bag events re-run RefreshPanel so counts and
 * button states stay current.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Detail panel for one equipment item. It opens in one of three modes (EquipmentGroup,
/// UpdateStarGrop, ItemView), and the mode decides which stars, attributes and action button are
/// shown.
/// </summary>
public class EquipmentPanel : MonoNotifier {

    //ui components
    public ItemIconNormal mItemIconView;
    public List<UISprite> EnchantStars;
    public UILabel EquipName;
    public UILabel OwnNum;
    public UILabel Describle;
    public UILabel ItemDescribleLabel;
    public UILabel NeedLevel;
    public UILabel AttributeLabel;
    public GameObject ItemGrop;
    public GameObject EquipGrop;
    public UILabel EquipLabel;
    public GameObject EquipButton;
    public UILabel ComposeLabel;
    public GameObject ComposeButton;
    public UILabel GainPathLabel;
    public GameObject GainPathButton;
    public UILabel EnchantLabel;
    public GameObject EnchantButton;

    //member var
    private int m_heroId;
    /// <summary>
    /// One-based seat index, set only in EquipmentGroup mode. Seat 1 reads equipBaseDataList[0].
    /// </summary>
    private int m_seatId;
    private int mEquipId;
    private HeroInfoPanel m_heroInfoPanel;
    private HeroCardUnitData m_unitCard;
    private ItemMetadata mItemMetadata;
    private EquipmentOpenType mOpenType;
    /// <summary>
    /// Slot data (enchant level) for the shown seat. It is assigned only in EquipmentGroup mode, so
    /// other modes leave whatever an earlier call stored.
    /// </summary>
    private EquipBaseData mEquipBase;
    public Transform ComposeTrans;
    private EquipmentComposePanel mComPosePanel;

    public EquipmentPanel()
        : base()
    {
    }

    //------------------------------------------------------------------------------------
    public void Init()
    {
        // The event names are the enum values' ToString strings, so the handlers fire only for
        // notifications sent under exactly those names.
        AddEventHandler(HeroDataEvent.SingleHeroDataChange.ToString(), HeroDataChangeHandle);
        AddEventHandler(BagDataEvent.BagDataEventBagItemUpdate.ToString(), BagItemChangeHandel);
        AddEventHandler(BagDataEvent.BagDataEventBagUpdate.ToString(), BagChangeHandle);

        m_heroInfoPanel = Singleton<UIWindowManager>.Instance.GetWindow(WindowID.HeroInfoPanel) as HeroInfoPanel;
        // The compose sub-panel is created once under ComposeTrans. Every later show, refresh and
        // button call dereferences it, so Init must come before them.
        mComPosePanel = ResourceLoader.AddItemComposePanel(ComposeTrans);
    }

    //------------------------------------------------------------------------------------
    public void showPanel(params object[] args)
    {
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.Click);
        this.gameObject.SetActive(true);

        // args[0] is the open mode as an int. It decides how the remaining arguments are read.
        mOpenType = (EquipmentOpenType)((int)args[0]);
        if (mOpenType == EquipmentOpenType.EquipmentGroup)
        {
            // EquipmentGroup arguments are [mode, heroId, seatId]. The seat picks both the slot
            // data and the equipment id.
            m_heroId = (int)args[1];
            m_seatId = (int)args[2];
            m_unitCard = HeroCardData.getHeroCardUnitData(m_heroId);
            mEquipBase = m_unitCard.equipBaseDataList[m_seatId - 1];
            // The equipment id comes from the hero's equipment scheme for its current quality, not
            // from the slot data. The shown item therefore follows the hero's quality.
            mEquipId = HeroEquipData.GetEquipIdByPos(m_seatId, m_heroId, m_unitCard.heroBaseData.quality);
            mItemMetadata = ItemDataStore.getItemData(mEquipId);
            mComPosePanel.closePanel();
        }
        else if (mOpenType == EquipmentOpenType.UpdateStarGrop)
        {
            // UpdateStarGrop arguments are [mode, equipId, heroId]. No seat is given, so m_seatId
            // and mEquipBase keep earlier values.
            mEquipId = (int)args[1];
            mItemMetadata = ItemDataStore.getItemData(mEquipId);
            m_heroId = (int)args[2];
            m_unitCard = HeroCardData.getHeroCardUnitData(m_heroId);
            mComPosePanel.closePanel();
        }
        else if (mOpenType == EquipmentOpenType.ItemView)
        {
            // ItemView uses the same [mode, equipId, heroId] layout as UpdateStarGrop.
            mEquipId = (int)args[1];
            mItemMetadata = ItemDataStore.getItemData(mEquipId);
            m_heroId = (int)args[2];
            m_unitCard = HeroCardData.getHeroCardUnitData(m_heroId);
            mComPosePanel.closePanel();
        }


        // Refreshing after all fields are set matters because RefreshPanel reads mItemMetadata and
        // m_unitCard without null checks.
        RefreshPanel();
    }

    /// <summary>
    /// Same field setup as showPanel for EquipmentGroup and UpdateStarGrop. It hides the compose
    /// panel by deactivating its GameObject instead of calling closePanel. Any other mode sets no
    /// fields and refreshes with the previous ones.
    /// </summary>
    public void ShowWithFlag(params object[] args)
    {
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.Click);
        this.gameObject.SetActive(true);

        mOpenType = (EquipmentOpenType)((int)args[0]);
        if (mOpenType == EquipmentOpenType.EquipmentGroup)
        {
            m_heroId = (int)args[1];
            m_seatId = (int)args[2];
            m_unitCard = HeroCardData.getHeroCardUnitData(m_heroId);
            mEquipBase = m_unitCard.equipBaseDataList[m_seatId - 1];
            mEquipId = HeroEquipData.GetEquipIdByPos(m_seatId, m_heroId, m_unitCard.heroBaseData.quality);
            mItemMetadata = ItemDataStore.getItemData(mEquipId);
            mComPosePanel.gameObject.SetActive(false);
        }
        else if (mOpenType == EquipmentOpenType.UpdateStarGrop)
        {
            mEquipId = (int)args[1];
            mItemMetadata = ItemDataStore.getItemData(mEquipId);
            m_heroId = (int)args[2];
            m_unitCard = HeroCardData.getHeroCardUnitData(m_heroId);
            mComPosePanel.gameObject.SetActive(false);
        }

        RefreshPanel();
    }

    //------------------------------------------------------------------------------------
    public void RefreshPanel()
    {
        mItemIconView.InitItemIcon(mItemMetadata.itemID,false);
        EquipName.text = Localization.Get(mItemMetadata.itemNameID.ToString());

        int count = BagData.GetItemCount(mEquipId);
        OwnNum.text = string.Format(Localization.Get("OwnPieces"), Tools.ChangeColor(count.ToString(), TextColor.Green));
        Describle.text = Localization.Get(mItemMetadata.itemDescriptionID.ToString());
        ItemDescribleLabel.text = Localization.Get(mItemMetadata.itemDescriptionID.ToString());

        int minLevel = HeroEquipData.GetEquipNeedLevel(mEquipId);
        // The required level turns green when the hero's level meets it and red otherwise. For
        // example, minLevel 20 with a level 18 hero shows a red "20".
        NeedLevel.text = m_unitCard.heroBaseData.heroLevel >= minLevel ? string.Format(Localization.Get("NeedHeroLevel"), Tools.ChangeColor(minLevel.ToString(), TextColor.Green)) : string.Format(Localization.Get("NeedHeroLevel"), Tools.ChangeColor(minLevel.ToString(), TextColor.Red));

        string upAttributeText = string.Empty;
        float plusValue = 0.0F;
        if (mOpenType == EquipmentOpenType.EquipmentGroup)
        {
            // The first sagecraftLevel stars are shown. Level 2 with five star sprites activates
            // stars 0 and 1.
            for (int i = 0; i < EnchantStars.Count; i++)
            {
                EnchantStars[i].gameObject.SetActive(i < mEquipBase.sagecraftLevel);
            }

            if (mEquipBase.sagecraftLevel > 0)
            {
                // The enchant table is read at level minus one, so level 3 reads row 2's
                // attributeUp multiplier. At level 0, plusValue stays 0 and no bonus is shown.
                plusValue = EquipSagecraftUpDataStore.getData(mItemMetadata.colour, mEquipBase.sagecraftLevel - 1).attributeUp;
            }

            if (mItemMetadata.upAttributeID.Length != 0)
            {
                for (int i = 0; i < mItemMetadata.upAttributeID.Length; i++)
                {
                    // Entries are paired by index and written only while both arrays have element
                    // i. An id without a matching number is skipped.
                    if (i < mItemMetadata.upAttributeID.Length && i < mItemMetadata.upAttributeNumber.Length)
                    {
                        // The base value's "+" sign is replaced by a space, so the line reads as
                        // name then value.
                        upAttributeText += NounMapper.GetAttributeName((HeroAttributeType)mItemMetadata.upAttributeID[i]) + Tools.getStringOfValue(mItemMetadata.upAttributeNumber[i], false).Replace("+", " ");
                        // With a multiplier, the bonus is base times plusValue. For example, base
                        // 100 and plusValue 0.2 give a bonus string built from 20. Each entry ends
                        // with a newline.
                        upAttributeText += plusValue == 0 ? "\n" : Tools.getStringOfValue(mItemMetadata.upAttributeNumber[i] * plusValue, true) + "\n";
                    }
                }

                // TrimEnd drops the trailing newline of the last entry. When the item has no
                // attribute ids, the label keeps its earlier text.
                AttributeLabel.text = upAttributeText.TrimEnd();
            }
        }
        else if (mOpenType == EquipmentOpenType.ItemView)
        {
            // ItemView lists the same attributes, but plusValue is still 0 here, so only base
            // values appear and no stars are lit.
            if (mItemMetadata.upAttributeID.Length != 0)
            {
                for (int i = 0; i < mItemMetadata.upAttributeID.Length; i++)
                {
                    if (i < mItemMetadata.upAttributeID.Length && i < mItemMetadata.upAttributeNumber.Length)
                    {
                        upAttributeText += NounMapper.GetAttributeName((HeroAttributeType)mItemMetadata.upAttributeID[i]) + Tools.getStringOfValue(mItemMetadata.upAttributeNumber[i], false).Replace("+", " ");
                        upAttributeText += plusValue == 0 ? "\n" : Tools.getStringOfValue(mItemMetadata.upAttributeNumber[i] * plusValue, true) + "\n";
                    }
                }

                AttributeLabel.text = upAttributeText.TrimEnd();
            }

            for (int i = 0; i < EnchantStars.Count; i++)
            {
                EnchantStars[i].gameObject.SetActive(false);
            }
        }
        else
        {
            // UpdateStarGrop hides every star and leaves AttributeLabel untouched.
            for (int i = 0; i < EnchantStars.Count; i++)
            {
                EnchantStars[i].gameObject.SetActive(false);
            }
        }


        // If the compose panel is already open, it is raised one depth above this panel and
        // reloaded for the current equipment id, so it follows bag changes.
        if (mComPosePanel.gameObject.activeSelf)
        {
            mComPosePanel.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + 1;
            mComPosePanel.showPanel(mEquipId);
        }

        // Item type 1 shows the equipment group of widgets; every other type shows the plain item
        // group.
        if (mItemMetadata.type == 1)
        {
            EquipGrop.SetActive(true);
            ItemGrop.SetActive(false);
        }
        else
        {
            EquipGrop.SetActive(false);
            ItemGrop.SetActive(true);
        }

        // Every button is hidden first, so at most one of the branches below turns a button back
        // on.
        HideAllButton();
        if (mOpenType == EquipmentOpenType.EquipmentGroup)
        {
            // An occupied seat can only be enchanted, whatever the bag holds.
            if (m_unitCard.bEquipedByPos(m_seatId)==true)
            {
                EnchantButton.SetActive(true);
                EnchantLabel.text = Localization.Get("Enchant");
            }
            else
            {
                // The state comes from bag count, whether the item can be composed, and the hero's
                // level. CanNotEquip and EquipOwned both show Equip; OnEquipedButton tells them
                // apart when clicked.
                SeateState equipState = HeroEquipData.GetSeateState(mEquipId,HeroCardData.getHeroCardUnitData(m_heroId).heroBaseData.heroLevel);
                switch (equipState)
                {
                    case SeateState.CanNotEquip:
                        EquipButton.SetActive(true);
                        EquipLabel.text = Localization.Get("Equip");
                        break;
                    case SeateState.EquipOwned:
                        EquipButton.SetActive(true);
                        EquipLabel.text = Localization.Get("Equip");
                        break;
                    case SeateState.EquipCraftable:
                        ComposeButton.SetActive(true);
                        ComposeLabel.text = Localization.Get("ComposeFormula");
                        break;
                    // When the item is not owned and cannot be composed now, Compose still appears
                    // if it has a recipe, so the player can see the formula. Without a recipe,
                    // Gain Path is offered.
                    case SeateState.EquipNOwned:
                        if (ItemDataStore.getItemData(mEquipId).compoundIDs.Length > 0)
                        {
                            ComposeButton.SetActive(true);
                            ComposeLabel.text = Localization.Get("ComposeFormula");
                        }
                        else
                        {
                            GainPathButton.SetActive(true);
                            GainPathLabel.text = Localization.Get("GainPath");
                        }
                        break;
                }
            }
        }
        else if(mOpenType == EquipmentOpenType.UpdateStarGrop || mOpenType == EquipmentOpenType.ItemView)
        {
            // Outside EquipmentGroup, only the source list is offered.
            GainPathButton.SetActive(true);
            GainPathLabel.text = Localization.Get("GainPath");
        }
    }

    //------------------------------------------------------------------------------------
    public void SetPanelActive(bool bActive)
    {
        // The refresh runs before activation, so the panel never shows stale data for a frame.
        if (bActive)
        {
            RefreshPanel();
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    //------------------------------------------------------------------------------------
    public void OnCloseButton()
    {
        // Closing also shuts an open compose panel and asks the hero info window to restore its
        // right-hand group's depth.
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.Click);
        this.gameObject.SetActive(false);
        if (mComPosePanel.gameObject.activeSelf)
        {
            mComPosePanel.closePanel();
        }
        HeroInfoPanel heroInfoPanel = (HeroInfoPanel)Singleton<UIWindowManager>.Instance.GetWindow(WindowID.HeroInfoPanel);
        heroInfoPanel.RecoveryRighGroupDepth();
    }

    //------------------------------------------------------------------------------------
    public void OnEquipedButton()
    {
        // The state is checked again at click time because bag or level may have changed since the
        // refresh. Only EquipOwned sends the wear request; CanNotEquip shows a level tip; other
        // states do nothing.
        SeateState EquipState = HeroEquipData.GetSeateState(mEquipId, HeroCardData.getHeroCardUnitData(m_heroId).heroBaseData.heroLevel);
        switch (EquipState)
        {
            case SeateState.EquipOwned:
                HeroWearEquipmentData.requestWearEquipmentData(m_heroId, m_seatId);
                this.gameObject.SetActive(false);
                break;
            case SeateState.CanNotEquip:
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("HeroLevelNotEnough") });
                break;
        }
    }

    /// <summary>
    /// An empty depth map is ignored and the compose panel is left as it is.
    /// </summary>
    public void ShowComposePanelWithMap(Dictionary<int,int> pDepthMap)
    {
        if (pDepthMap.Count > 0)
        {
            mComPosePanel.showPanelWithMap(pDepthMap);
        }
    }

    //------------------------------------------------------------------------------------
    public void OnComposeButton()
    {
        // Depth plus one draws the compose panel above this one.
        mComPosePanel.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + 1;
        mComPosePanel.showPanel(mEquipId);
    }

    //------------------------------------------------------------------------------------
    public void OnEnchantButton()
    {
        string tipContentKey = string.Empty;
        // Enchanting is gated by function 8 against the player's level. When it is closed,
        // tipContentKey holds the message shown in the tip window.
        bool isfunctionOpen = FunctionDataStore.isFunctionOpen(8, PlayerDetailData.getCurrent().level, out tipContentKey);
        if (!isfunctionOpen)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { tipContentKey });
            return;
        }
        // This panel hides before the enchant window opens for the same hero card and seat.
        this.gameObject.SetActive(false);
        EncharUIData eData = new EncharUIData(m_unitCard, m_seatId, true);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.EnchantPanel, new object[] { eData});
    }

    //------------------------------------------------------------------------------------
    public void OnGainPathButton()
    {
        // Gain Path opens the same compose panel as Compose, layered and loaded the same way.
        mComPosePanel.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + 1;
        mComPosePanel.showPanel(mEquipId);
    }

    //------------------------------------------------------------------------------------
    private void HideAllButton()
    {
        EquipButton.SetActive(false);
        ComposeButton.SetActive(false);
        GainPathButton.SetActive(false);
        EnchantButton.SetActive(false);
    }


    private void HeroDataChangeHandle(params object[] args)
    {
        // The event carries the changed hero; only the hero on display replaces m_unitCard.
        HeroCardUnitData heroData = (HeroCardUnitData)args[0];
        // Events for other heroes, or arriving while hidden, are ignored.
        if (this.gameObject.activeSelf == true && heroData.heroBaseData.heroId == m_heroId)
        {
            m_unitCard = heroData;
            RefreshPanel();
        }
    }

    private void BagItemChangeHandel(params object[] args)
    {
        if (this.gameObject.activeSelf == true)
        {
            BagItemData itemData = (BagItemData)args[0];
            // Only a change to the shown equipment's bag entry triggers a refresh.
            if (itemData.itemId == mEquipId)
            {
                RefreshPanel();
            }
        }
    }

    private void BagChangeHandle(params object[] args)
    {
        // Any whole-bag update refreshes an active panel.
        if (this.gameObject.activeSelf == true)
        {
            RefreshPanel();
        }
    }
}
