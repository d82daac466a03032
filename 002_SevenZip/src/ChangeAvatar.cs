/// <summary>
/// Drives a hero avatar picker. initChangeAvatar stores the hero's metadata and card, fills and
/// lays out the cells, then selects the given index. Picking a cell, from its own chooseEvent or
/// from init, updates the highlight and calls configChanged. configChanged shows a change button
/// for an owned avatar that is not current, or a buy button with costs for an unowned one, plus an
/// effect section when the avatar has one. buyAvatar and changeAvatar open a wait dialog and send a
/// request; the HeroDataEvent handlers registered in Start close it, reload the card, refresh and
/// raise succeedEvent.
/// </summary>
public class ChangeAvatar : MonoNotifier
{
    #region Component variables

    public UIGrid               avatarTable;
    public UnityEngine.GameObject      costPart;
    public UIButton             changeButton;
    public UIButton             buyButton;
    public UILabel              buyLabel;
    public UnityEngine.GameObject      effectPart;
    public UITexture            effectIcon;
    public UILabel              effectName;
    public UILabel              effectDescription;

    /// <summary>
    /// An index in this array is the avatar index passed to the data stores. Cell 0 has no
    /// avatarList entry, and cell i maps to avatarList[i - 1].
    /// </summary>
    public AvatarCell[]         cells = null;
    /// <summary>
    /// These are filled in order from the cost list of the selected unowned avatar, and entries
    /// past the list's count are hidden.
    /// </summary>
    public CostCell[]           costCells = null;

    #endregion

    #region temporary variables

    private int heroID;
    private HeroMetadata heroMeta;
    private HeroCardUnitData heroCard;

    /// <summary>
    /// This is the selected cell index, which stays -1 until initChangeAvatar sets it.
    /// configChanged uses it directly to index cells, so once set it must lie within the array.
    /// </summary>
    private int currentIndex = -1;

    #endregion

    #region events

    public event EventWithOneArg<int> chooseEvent;
    public event EventWithOneArg<int> succeedEvent;
    public event EventWithNoArgs returnEvent;

    #endregion

    #region MonoBehaviour

    void Start()
    {
        // The buy and change requests report back through these events, and OnDestroy removes the
        // same two handlers.
        AddEventHandler(HeroDataEvent.HeroBuyAvatar.ToString(), buySucceed);
        AddEventHandler(HeroDataEvent.HeroChangeAvatar.ToString(), changeSucceed);

        // Each cell reports its own index when picked, and that index is routed into chooseAvatar.
        for (var i = 0; i < cells.Length; ++i)
        {
            var cell = cells[i];
            cell.chooseEvent += chooseAvatar;
        }
    }

    void OnDestroy()
    {
        RemoveEventHandler(HeroDataEvent.HeroBuyAvatar.ToString(), buySucceed);
        RemoveEventHandler(HeroDataEvent.HeroChangeAvatar.ToString(), changeSucceed);
    }

    #endregion

    #region Init Content

    public void initChangeAvatar(HeroMetadata pHeroMeta, HeroCardUnitData pHeroCard, int pCurrentIndex)
    {
        this.heroID = pHeroMeta.heroID;
        this.heroMeta = pHeroMeta;
        this.heroCard = pHeroCard;
        // Sets the grid's parent panel one depth above this panel, so the cells draw over it.
        avatarTable.transform.parent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 1;

        currentIndex = pCurrentIndex;
        // The cells must be configured before choosing, because configChanged reads their owned
        // and isCurrent flags.
        refreshCells();
        chooseAvatar(currentIndex);
    }

    #endregion

    #region Private methods

    private void refreshCells()
    {
        for (var i = 0; i < cells.Length; ++i)
        {
            var cell = cells[i];

            cell.configAvatarCell(i,
                                  HeroDataStore.getIconOfAvatarIndex(heroMeta, i),
                                  HeroDataStore.getNameOfAvatarIndex(heroMeta, i),
                                  HeroCardData.doesHeroOwnAvatar(heroMeta.heroID, i),
                                  i == heroCard.heroBaseData.avatarIndex);

            if (i >= 1 && i < heroMeta.avatarList.Length + 1)
            {
                var avatarMeta = HeroAvatarDataStore.getDataByAvatarID(heroMeta.avatarList[0]);
                cell.configAvatarCell(i,
                                    HeroDataStore.getIconOfAvatarIndex(heroMeta, i),
                                    HeroDataStore.getNameOfAvatarIndex(heroMeta, i),
                                    HeroCardData.doesHeroOwnAvatar(heroMeta.heroID, i),
                                    i == heroCard.heroBaseData.avatarIndex);
            }

            // Index 0 and one cell per avatarList entry are shown. For example, with 3 entries
            // cells 0 to 3 are active and the rest are hidden.
            if (i < heroMeta.avatarList.Length + 1)
            {
                cell.gameObject.SetActive(true);
            }
            else
            {
                cell.gameObject.SetActive(false);
            }
        }

        // Re-lays out the grid after the set of active cells changes.
        avatarTable.Reposition();
    }

    private void chooseAvatar(int pIndex)
    {
        // Choosing the index that is already selected refreshes the highlight and the panel but
        // raises no chooseEvent. initChangeAvatar stores the index before calling here, so the
        // initial selection always takes this path.
        if (currentIndex == pIndex)
        {
            currentIndex = pIndex;
            for (var i = 0; i < cells.Length; ++i)
            {
                var cell = cells[i];
                cell.setChoosed(i == currentIndex);
            }
            configChanged();

            return;
        }

        currentIndex = pIndex;
        for (var i = 0; i < cells.Length; ++i)
        {
            var cell = cells[i];
            cell.setChoosed(i == currentIndex);
        }

        configChanged();

        // Listeners hear only about a switch to a different index.
        if (chooseEvent != null)
        {
            chooseEvent(currentIndex);
        }
    }

    private void configChanged()
    {
        // Every optional part is hidden first, and the branches below turn the needed ones back
        // on.
        costPart.SetActive(cells[currentIndex].owned == false);
        effectPart.SetActive(false);
        changeButton.gameObject.SetActive(false);
        buyButton.gameObject.SetActive(false);

        // For an avatar that is owned and already current, neither button shows.
        if (cells[currentIndex].owned)
        {
            changeButton.gameObject.SetActive(!cells[currentIndex].isCurrent);
        }
        else
        {
            buyButton.gameObject.SetActive(true);
        }

        // Costs and effects start at index 1. For example, index 2 reads avatarList[1].
        if (currentIndex >= 1 && cells[currentIndex].owned == false)
        {
            var avatarMeta = HeroAvatarDataStore.getDataByAvatarID(heroMeta.avatarList[currentIndex - 1]);
            buyLabel.text = Localization.Get(avatarMeta.buttonNameID.ToString());
            var costList = HeroAvatarDataStore.getCostList(avatarMeta);

            for (var i = 0; i < costCells.Length; ++i)
            {
                costCells[i].gameObject.SetActive(i < costList.Count);
                if (i < costList.Count)
                {
                    costCells[i].InitIcon(costList[i]);
                }
            }
        }

        if (currentIndex >= 1)
        {
            var avatarMeta = HeroAvatarDataStore.getDataByAvatarID(heroMeta.avatarList[currentIndex - 1]);
            if (HeroAvatarDataStore.hasEffect(avatarMeta))
            {
                effectPart.SetActive(true);

                // iconType picks which loader reads avatarSkillIcon, and any other value clears
                // the texture.
                if (avatarMeta.iconType == 1)
                {
                    // Skill avatar
                    effectIcon.mainTexture = ResourceLoader.loadSkillIcon(avatarMeta.avatarSkillIcon);
                }
                else if (avatarMeta.iconType == 2)
                {
                    // Hero avatar
                    effectIcon.mainTexture = ResourceLoader.loadHeroIcon(avatarMeta.avatarSkillIcon);
                }
                else if (avatarMeta.iconType == 3)
                {
                    // Item avatar
                    effectIcon.mainTexture = ResourceLoader.loadItemIcon(avatarMeta.avatarSkillIcon);
                }
                else
                {
                    effectIcon.mainTexture = null;
                }

                // Names and descriptions are stored as numeric IDs, which are turned into
                // Localization keys.
                effectName.text = Localization.Get(avatarMeta.avatarSkillNameID.ToString());
                effectDescription.text = Localization.Get(avatarMeta.avatarSkillDescriptionID.ToString());
            }
        }
    }

    #endregion

    #region Button callbacj

    public void buyAvatar()
    {
        // The wait dialog stays open until buySucceed closes it.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        HeroBuyAvatarData.requestHeroBuyAvatarData(heroID, currentIndex);
    }

    private void buySucceed(params object[] pArgs)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        // The card is reloaded so that refreshCells sees the new current avatar index.
        heroCard = HeroCardData.getHeroCardUnitData(heroID);

        refreshCells();
        configChanged();

        if (succeedEvent != null)
        {
            succeedEvent(heroID);
        }
    }

    public void changeAvatar()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        // The dialog stays open until changeSucceed closes it.
        HeroChangeAvatarData.requestHeroChangeAvatarData(heroID, currentIndex);
    }

    private void changeSucceed(params object[] pArgs)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        heroCard = HeroCardData.getHeroCardUnitData(heroID);

        refreshCells();
        configChanged();

        if (succeedEvent != null)
        {
            succeedEvent(heroID);
        }
    }

    /// <summary>
    /// This only raises returnEvent, and any hiding or navigation is left to its listeners.
    /// </summary>
    public void returnToPrevious()
    {
        if (returnEvent != null)
        {
            returnEvent();
        }
    }
    
    #endregion
}
