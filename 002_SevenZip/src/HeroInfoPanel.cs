using UnityEngine;

/// <summary>
/// The hero detail window, opened with the hero id and a bool (false hides the buttons that change
/// the hero, as the handbook's preview opens it). It shows the hero's model, name, level, stars and
/// skills, and hosts the right-hand groups (level up, equipment, star up; one open at a time), the
/// equipment detail panel, the skill upgrade panel and the avatar sheet. While the equipment or
/// skill panel is shown, its group's sheet is raised above the rest of the window.
/// </summary>
public class HeroInfoPanel : UIWindow
{
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public StarSignView mStars;
    /// <summary>
    /// Corners of the area the hero model is shown in.
    /// </summary>
    public GameObject ModelTopLeft;
    public GameObject ModelBottomRight;
    public GameObject OperateButtons;

    public UpExpGroup mUpExpGroup;
    public EquipmentGroup mEquipmentGroup;
    public StarMatGroup mStarMatGroup;
    public SkillGroup mSkillGroup;
    public EquipmentPanel EquipPanelInstance;
    public UpdateSkillPanel mUpdateSkillPanel;
    /// <summary>
    /// The hero's looks (HeroMetadata.avatarList), to buy and wear; OnAvatarButton shows it, and
    /// AvatarButton only shows for a hero that has looks to change to.
    /// </summary>
    public ChangeAvatar mChangeAvatar;
    public GameObject AvatarButton;

    /// <summary>
    /// Sheet of the right-hand groups, which EquipPanelInstance is shown on.
    /// </summary>
    public UIPanel RightGroupPanel;
    /// <summary>
    /// Sheet of the skill group, which mUpdateSkillPanel is shown on.
    /// </summary>
    public UIPanel SkillGroupPanel;

    /// <summary>
    /// Depths of a sheet above this window's panel: normally one above, raised five above, which
    /// stays under the next window (UIWindowManager spaces windows ten apart).
    /// </summary>
    private const int GroupDepth = 1;
    private const int HighGroupDepth = 5;

    private int m_heroId;
    private bool mCloseOnFocus = false;

    public override void Init()
    {
        base.Init();
        EquipPanelInstance.Init();
        mUpdateSkillPanel.Init();
        mChangeAvatar.chooseEvent += AvatarChooseHandle;
        mChangeAvatar.succeedEvent += AvatarSucceedHandle;
        mChangeAvatar.returnEvent += CloseAvatarSheet;
        AddEventHandler(HeroDataEvent.SingleHeroDataChange.ToString(), HeroDataChangeHandle);
        AddEventHandler(HeroDataEvent.UpdateQualityResponse.ToString(), UpdateQualityHandle);
        AddEventHandler(HeroDataEvent.UpdateStarResponse.ToString(), UpdateStarHandle);
        AddEventHandler(HeroDataEvent.ResolveHeroResponse.ToString(), ResolveHeroHandle);
    }

    /// <summary>
    /// args[0] is the hero id (an int); args[1], when given, is whether the hero may be changed
    /// here (a bool).
    /// </summary>
    protected override void OnOpen(params object[] args)
    {
        m_heroId = (int)args[0];
        OperateButtons.SetActive(args.Length < 2 || (bool)args[1]);

        EquipPanelInstance.gameObject.SetActive(false);
        mUpdateSkillPanel.gameObject.SetActive(false);
        mChangeAvatar.gameObject.SetActive(false);
        AvatarButton.SetActive(HeroDataStore.hasAvatarToChange(HeroDataStore.getDataByHeroID(m_heroId)));
        RecoveryRighGroupDepth();
        RecoverySkillGroupDepth();
        CloseRightGroups();

        RefreshHeroInfo();
        mSkillGroup.RefreshPanel(m_heroId);

        // The model is loaded first, because ShowAttributeModle only shows a model already loaded.
        Singleton<ModelInstanceMgr>.Instance.GetModelBase(m_heroId);
        Singleton<ModelInstanceMgr>.Instance.ShowAttributeModle(m_heroId, ModelTopLeft, ModelBottomRight);
    }

    protected override void OnFocusIn()
    {
        if (mCloseOnFocus)
        {
            mCloseOnFocus = false;
            CloseWindow();
        }
    }

    protected override void OnClose()
    {
        mCloseOnFocus = false;
        CloseRightGroups();
        EquipPanelInstance.gameObject.SetActive(false);
        mUpdateSkillPanel.gameObject.SetActive(false);
        mChangeAvatar.gameObject.SetActive(false);
        Singleton<ModelInstanceMgr>.Instance.CloseAttributeModle();
    }

    private void RefreshHeroInfo()
    {
        HeroCardUnitData tCard = HeroCardData.getHeroCardUnitData(m_heroId);
        HeroMetadata tMetadata = HeroDataStore.getDataByHeroID(m_heroId);
        NameLabel.text = HeroDataStore.getNameOfAvatarIndex(tMetadata, tCard.heroBaseData.avatarIndex);
        LevelLabel.text = Tools.ToLevelString(tCard.heroBaseData.heroLevel);
        mStars.setStarNumber(tCard.heroBaseData.star);
    }

    #region right-hand groups
    public void OnExpButton()
    {
        if (mUpExpGroup.IsOpen())
        {
            mUpExpGroup.CloseGroup();
            return;
        }
        CloseRightGroups();
        mUpExpGroup.OpenGroup(m_heroId);
    }

    public void OnEquipmentButton()
    {
        if (mEquipmentGroup.IsOpen())
        {
            mEquipmentGroup.CloseGroup();
            return;
        }
        CloseRightGroups();
        mEquipmentGroup.OpenGroup(m_heroId, this);
    }

    public void OnStarButton()
    {
        if (mStarMatGroup.IsOpen())
        {
            mStarMatGroup.CloseGroup();
            return;
        }
        CloseRightGroups();
        mStarMatGroup.OpenGroup(m_heroId);
    }

    private void CloseRightGroups()
    {
        if (mUpExpGroup.IsOpen())
        {
            mUpExpGroup.CloseGroup();
        }
        if (mEquipmentGroup.IsOpen())
        {
            mEquipmentGroup.CloseGroup();
        }
        if (mStarMatGroup.IsOpen())
        {
            mStarMatGroup.CloseGroup();
        }
    }

    /// <summary>
    /// Raised while EquipPanelInstance is shown; EquipmentPanel.OnCloseButton puts it back.
    /// </summary>
    public void HighRighGroupDepth()
    {
        RightGroupPanel.depth = myPanel.depth + HighGroupDepth;
    }

    public void RecoveryRighGroupDepth()
    {
        RightGroupPanel.depth = myPanel.depth + GroupDepth;
    }

    /// <summary>
    /// Raised while mUpdateSkillPanel is shown; its close puts it back.
    /// </summary>
    public void HighSkillGroupDepth()
    {
        SkillGroupPanel.depth = myPanel.depth + HighGroupDepth;
    }

    public void RecoverySkillGroupDepth()
    {
        SkillGroupPanel.depth = myPanel.depth + GroupDepth;
    }
    #endregion

    #region buttons
    public void OnAttributeButton()
    {
        AttributeGroup tAttribute = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.HeroAttributePanel, m_heroId) as AttributeGroup;
        if (tAttribute != null)
        {
            tAttribute.ResetDepth();
        }
    }

    public void OnResolveButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.ResolveHeroPanel, m_heroId);
    }

    public void OnCloseButton()
    {
        CloseWindow();
    }

    public void OnAvatarButton()
    {
        HeroCardUnitData tCard = HeroCardData.getHeroCardUnitData(m_heroId);
        mChangeAvatar.gameObject.SetActive(true);
        mChangeAvatar.initChangeAvatar(HeroDataStore.getDataByHeroID(m_heroId), tCard, tCard.heroBaseData.avatarIndex);
    }
    #endregion

    #region avatars
    /// <summary>
    /// The model shows the chosen look; leaving the sheet puts back the look the hero wears.
    /// </summary>
    void AvatarChooseHandle(int pAvatarIndex)
    {
        ShowModel(pAvatarIndex);
    }

    void AvatarSucceedHandle(int pHeroId)
    {
        RefreshHeroInfo();
        mSkillGroup.RefreshPanel(m_heroId);
    }

    void CloseAvatarSheet()
    {
        mChangeAvatar.gameObject.SetActive(false);
        ShowModel(HeroCardData.getHeroCardUnitData(m_heroId).heroBaseData.avatarIndex);
    }

    private void ShowModel(int pAvatarIndex)
    {
        Singleton<ModelInstanceMgr>.Instance.RefreshModel(m_heroId, pAvatarIndex);
        Singleton<ModelInstanceMgr>.Instance.ShowAttributeModle(m_heroId, ModelTopLeft, ModelBottomRight);
    }
    #endregion

    #region events
    void HeroDataChangeHandle(params object[] args)
    {
        HeroCardUnitData tCard = (HeroCardUnitData)args[0];
        if (Opened && tCard.heroBaseData.heroId == m_heroId)
        {
            RefreshHeroInfo();
        }
    }

    void UpdateQualityHandle(params object[] args)
    {
        HeroUpgraded((HeroCardUnitData)args[0], HeroIconType.HeroIconQuality);
    }

    void UpdateStarHandle(params object[] args)
    {
        HeroUpgraded((HeroCardUnitData)args[0], HeroIconType.HeroIconStar);
    }

    /// <summary>
    /// The quality and star replies only pass the upgraded card on: it is stored here (which sends
    /// SingleHeroDataChange to the groups), and the result panel shows the new card.
    /// </summary>
    private void HeroUpgraded(HeroCardUnitData pCard, HeroIconType pType)
    {
        HeroCardData.UpdateHeroCard(pCard);
        if (mStarMatGroup.IsOpen())
        {
            mStarMatGroup.RefreshGroup(m_heroId);
        }
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.UpdateAttributeResultPanel, pCard.heroBaseData.heroId, (int)pType);
    }

    /// <summary>
    /// A resolved hero is gone from the player's cards, so its window closes: at once when it is
    /// the top window, else when it is back on top (windows leave the stack in reverse order).
    /// </summary>
    void ResolveHeroHandle(params object[] args)
    {
        if (!Opened || HeroCardData.BContainsHero(m_heroId))
        {
            return;
        }
        if (gameObject.activeSelf)
        {
            CloseWindow();
        }
        else
        {
            mCloseOnFocus = true;
        }
    }
    #endregion
}
