/*
 * Runs the friend-fight hero line-up screen and shows the energy cost of the fight. Owned heroes
 * that pass the hero mask fill a tabbed list. Choosing up to five keeps choosedIDs, the preview
 * slots and the PlayerPrefs slots aligned, with total power recomputed after each change. A saved
 * line-up is restored on open unless the FightScreen guide is pending in normal play. Confirming
 * passes choosedIDs to sureDelegate.
 */
using System.Collections.Generic;
using UnityEngine;

public class FormationPanel_FriendFight : FormationPanelBase, ListViewDelegate {

    [SerializeField] private TabView tabView;

    [SerializeField] private ListView HeroList;

    [SerializeField] private Transform previewTopLeft;

    [SerializeField] private Transform previewBottomRight;

    /// <summary>
    /// Made from previewPrefab on the first open and only hidden or shown afterwards.
    /// </summary>
    private FormationPreview preview;

    [SerializeField] private UILabel labelPower;

    [SerializeField] private GameObject cellPrefab;

    [SerializeField] private GameObject previewPrefab;

    private float totalPower;

    /// <summary>
    /// Rebuilt on every OnOpen from owned heroes. It is the pool tabs filter and the base of
    /// sure()'s expected count.
    /// </summary>
    protected List<int> allHeroIDs = new List<int>() { 1, 2, 3, 4, 5, 6, 7 };

    /// <summary>
    /// Heroes shown on the current tab, indexed by cell index.
    /// </summary>
    protected List<int> heroIDs = new List<int>();

    /// <summary>
    /// Up to five chosen heroes in ascending heroNumber order. A hero's position doubles as its
    /// preview and save slot.
    /// </summary>
    protected List<int> choosedIDs = new List<int>();

    /// <summary>
    /// Shows the fight's energy cost, colored by whether current energy covers it.
    /// </summary>
    [SerializeField]
    private UILabel EnergyCountLabel;

    protected override void OnOpen(params object[] args) {

        //actually FormationPanel isn't close, only hide
        if (preview != null) {
            preview.gameObject.SetActive(true);
        }
        else {
            preview = (Instantiate(previewPrefab) as GameObject).GetComponent<FormationPreview>();
            preview.initFormationPreview(previewTopLeft, previewBottomRight);
        }

        allHeroIDs = new List<int>();
        HeroList.setDelegate(this);
        tabView.chooseEvent += chooseType;

        foreach (HeroCardUnitData pHero in HeroCardData.GetAllHeroList()) {
            HeroMetadata data = HeroDataStore.getDataByHeroID(pHero.heroBaseData.heroId);
            // For the None, Physical and Magical masks, all owned heroes qualify. For other masks,
            // only heroes whose mainAttribute matches the mask's integer value qualify.
            if (GameCore.singleTon().maskFormationHero == HeroMainAttribute.None || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Physical || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Magical) {
                allHeroIDs.Add(pHero.heroBaseData.heroId);
            }
            else if (data.mainAttribute == (int)GameCore.singleTon().maskFormationHero) {
                allHeroIDs.Add(pHero.heroBaseData.heroId);
            }
        }
        // Same list object, reused directly when tab 0 is picked.
        heroIDs = allHeroIDs;

        // When the FightScreen guide is pending in normal play, no saved line-up is loaded.
        if (GameCore.singleTon().gameMode == GameMode.Normal) { //从战报进入，则首次进入战报，开启一个场景会停留
            if (!Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.FightScreen)) {
                loadFormation();
            }
        }
        else {
            loadFormation();
        }
        // Reloaded after restoring so the cells show the chosen marks.
        HeroList.reloadData();
        HeroList.backToTop();

        // The cost is the fight-friend point value for the player's level. For example, a cost of
        // 10 shows a green 10 with energy 12 and a red 10 with energy 8.
        int drunkenQuotient = PlayerExpDataStore.getDataByLevel(PlayerDetailData.getCurrent().level).fightFriendPoint;
        EnergyCountLabel.text = PlayerDetailData.getCurrent().energy >= drunkenQuotient ? Tools.ChangeColor(drunkenQuotient.ToString(), TextColor.Green) : Tools.ChangeColor(drunkenQuotient.ToString(), TextColor.Red);
    }

    protected override void OnClose() {
        if (preview != null) {
            preview.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Totals CombatValue across the heroes in the preview, so the preview must already be updated.
    /// </summary>
    private void resetPower() {
        totalPower = 0;
        foreach (Hero hero in preview.heroes) {
            totalPower += hero.property.getProperty(HeroAttributeType.CombatValue);
        }
        labelPower.text = string.Format(Localization.Get("CombatValue"), totalPower);
    }

    private void chooseType(int pIndex) {
        HeroList.backToTop();
        // Tab 0 is the whole pool. Tab n filters to heroPosition n - 1; for example, tab 1 gives
        // heroPosition 0.
        if (pIndex == 0) {
            heroIDs = allHeroIDs;
        }
        else {
            heroIDs = new List<int>();
            foreach (int pHeroID in allHeroIDs) {
                if (HeroDataStore.getDataByHeroID(pHeroID).heroPosition == pIndex - 1) {
                    heroIDs.Add(pHeroID);
                }
            }
        }
        HeroList.reloadData();
    }

    /// <summary>
    /// Adds or removes the tapped hero. Indices at or beyond the built cell count are ignored.
    /// </summary>
    private void chooseHero(int pIndex) {
        if (pIndex >= HeroList.getCells().Count) {
            return;
        }
        FormationCell formationCell = HeroList.getCellByIndex(pIndex) as FormationCell;
        if (formationCell.isChoosed) {
            formationCell.setChoosed(false);
            // The slot is read before removal, because removal shifts later heroes left.
            preview.removeOne(choosedIDs.IndexOf(heroIDs[pIndex]));
            choosedIDs.Remove(heroIDs[pIndex]);
        }
        else if (choosedIDs.Count < 5) {
            if (choosedIDs.Count == 0) {
                choosedIDs.Add(heroIDs[pIndex]);
            }
            else {
                //搜索该放置的位置
                int index = 0;
                // The insertion point is the number of chosen heroes with a strictly smaller
                // heroNumber. For example, chosen 1, 4 and a new 9 give index 2, so the hero is
                // appended.
                float heroNumber = HeroDataStore.getDataByHeroID(heroIDs[pIndex]).heroNumber;
                for (int i = 0; i < choosedIDs.Count; i++) {
                    float tempNumber = HeroDataStore.getDataByHeroID(choosedIDs[i]).heroNumber;
                    if (heroNumber > tempNumber) {
                        index ++;
                    }
                }
                if (index >= choosedIDs.Count) {
                    choosedIDs.Add(heroIDs[pIndex]);
                }
                else
                {
                    choosedIDs.Insert(index, heroIDs[pIndex]);
                }
            }
            formationCell.setChoosed(true);
            HeroCardUnitData heroCardUnitData = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
            // The preview slot mirrors the list position, with avatar index 0 when there is no
            // card data.
            preview.addOne(choosedIDs.IndexOf(heroIDs[pIndex]), heroIDs[pIndex], heroCardUnitData == null ? 0 : heroCardUnitData.heroBaseData.avatarIndex);

            Singleton<SoundManager>.Instance.playHeroSayingSound(HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(heroIDs[pIndex]), 0));
        }
        resetPower();
        saveFormation();
    }

    /// <summary>
    /// Removes the hero at a line-up slot given as text. Slots past the end of the line-up are
    /// ignored.
    /// </summary>
    public void removeHero(string pIndexStr) {
        int index = int.Parse(pIndexStr);
        if (index >= choosedIDs.Count) {
            return;
        }
        // Only cells on the current tab can be matched and unmarked.
        foreach (FormationCell formationCell in HeroList.getCells()) {
            if (heroIDs[formationCell.index] == choosedIDs[index]) {
                formationCell.setChoosed(false);
            }
        }

        preview.removeOne(index);
        choosedIDs.RemoveAt(index);
        resetPower();
        saveFormation();
    }

    private void saveFormation() {
        // Writes all five slot keys so that storage matches the line-up order.
        for (int i = 0; i < choosedIDs.Count; i++) {
            PlayerPrefs.SetInt(getFormationName(i), choosedIDs[i]);
        }
        //将remove掉的阵位的缓存标记信息 替换掉
        for (int j = choosedIDs.Count; j < 5; j++) {
            PlayerPrefs.SetInt(getFormationName(j), -1);
        }
    }

    /// <summary>
    /// Restores slots 0 to 4 in order, keeping only IDs present in the eligible pool.
    /// </summary>
    private void loadFormation() {
        for (int i = 0; i < 5; i++) {
            int heroID = PlayerPrefs.GetInt(getFormationName(i), -1);
            if (heroIDs.Contains(heroID)) {
                HeroCardUnitData heroCardUnitData = HeroCardData.getHeroCardUnitData(heroID);
                choosedIDs.Add(heroID);
                preview.addOne(choosedIDs.IndexOf(heroID), heroID, heroCardUnitData == null ? 0 : heroCardUnitData.heroBaseData.avatarIndex);
            }
        }
        resetPower();
    }

    #region ListView callback

    public int numberOfCells(UIGrid pContainer) {
        return heroIDs.Count;
    }

    /// <summary>
    /// Creates a new cell, with zeros when there is no card data, routes taps to chooseHero and
    /// marks the cell if the hero is already chosen.
    /// </summary>
    public ListCell configCellWithIndex(UIGrid pContainer, int pIndex) {
        HeroMetadata metaData = HeroDataStore.getDataByHeroID(heroIDs[pIndex]);
        HeroCardUnitData heroCardUnitData = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
        int level = 0;
        int quality = 0;
        int star = 0;
        int avatarIndex = 0;
        if (HeroCardData.getHeroCardUnitData(heroIDs[pIndex]) != null) {
            level = heroCardUnitData.heroBaseData.heroLevel;
            quality = heroCardUnitData.heroBaseData.quality;
            star = heroCardUnitData.heroBaseData.star;
            avatarIndex = heroCardUnitData.heroBaseData.avatarIndex;
        }
        FormationCell cell = NGUITools.AddChild(pContainer.gameObject, cellPrefab).GetComponent<FormationCell>();
        cell.configFormationCell(HeroDataStore.getNameOfAvatarIndex(metaData, avatarIndex), HeroDataStore.getIconOfAvatarIndex(metaData, avatarIndex), star, quality, level);
        cell.chooseEvent += chooseHero;
        if (choosedIDs.Contains(heroIDs[pIndex])) {
            cell.setChoosed(true);
        }
        return cell;
    }

    public void finishLoading(UIGrid pContainer) {
    }
    #endregion

    #region button delegate

    /// <summary>
    /// Requires at least one hero. If fewer than min(pool size, 5) are chosen, JudgeChoosedCount
    /// handles the shortfall; otherwise the fight starts.
    /// </summary>
    public void sure() {
        if (choosedIDs.Count <= 0) {
            return;
        }
        int expectCount = Mathf.Min(allHeroIDs.Count, 5);
        if (choosedIDs.Count < expectCount) {
            JudgeChoosedCount(choosedIDs.Count, expectCount);
        }
        else {
            reallyFight();
        }
    }

    public void exit() {
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.BackHome);
        if (exitDelegate != null) {
            exitDelegate();
        }
    }

    /// <summary>
    /// Base handling, then the start sound, then the line-up goes to sureDelegate if it is set.
    /// </summary>
    protected override void reallyFight() {
        base.reallyFight();
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.BeginBattle);
        if (sureDelegate != null) {
            sureDelegate(choosedIDs);
        }
    }
    #endregion

    /// <summary>
    /// The key combines the identity key, "Formation_", "FriendFight", "_", the mask name and the
    /// slot index.
    /// </summary>
    public string getFormationName(int pIndex) {
        string formationName = Singleton<DataManager>.Instance.getIdentityKey() + 
                               "Formation_" + BattleFormationType.FriendFight.ToString() + "_" + GameCore.singleTon().maskFormationHero.ToString() + pIndex;
        return formationName;
    }
}
