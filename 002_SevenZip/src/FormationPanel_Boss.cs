/*
 * Runs the Boss hero line-up screen. It builds the pool of eligible owned heroes, shows them in a
 * tabbed list, and lets the player pick up to five, who appear in a reusable 3D preview.
 * choosedIDs is the one ordered record of the line-up. A hero's position in it is also that hero's
 * preview slot, so every add or remove updates both and then recomputes total power. Each change
 * is written to PlayerPrefs slot by slot and read back on the next open. The list view asks this
 * class for cells through the ListViewDelegate callbacks, and confirming passes choosedIDs to
 * sureDelegate.
 */
using System.Collections.Generic;
using UnityEngine;

public class FormationPanel_Boss : FormationPanelBase, ListViewDelegate {

    [SerializeField] private TabView tabView;

    [SerializeField] private ListView HeroList;

    [SerializeField] private Transform previewTopLeft;

    [SerializeField] private Transform previewBottomRight;

    /// <summary>
    /// Created from previewPrefab on the first open; after that it is only hidden in OnClose and
    /// shown again in OnOpen.
    /// </summary>
    private FormationPreview preview;

    [SerializeField] private UILabel labelPower;

    [SerializeField] private GameObject cellPrefab;

    [SerializeField] private GameObject previewPrefab;

    private float totalPower;

    /// <summary>
    /// Rebuilt from the owned heroes on every OnOpen. It is the unfiltered pool that the tabs
    /// filter, and sure() uses its size to set the expected count.
    /// </summary>
    protected List<int> allHeroIDs = new List<int>() {1, 2, 3, 4, 5, 6, 7};

    /// <summary>
    /// Heroes currently listed. Cell indices from the list view index into this list, and on tab 0
    /// it is the same list object as allHeroIDs.
    /// </summary>
    protected List<int> heroIDs = new List<int>();

    /// <summary>
    /// Current line-up: at most five heroes, kept in ascending heroNumber order. A hero's position
    /// here is both its preview slot and its PlayerPrefs slot.
    /// </summary>
    protected List<int> choosedIDs = new List<int>();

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
            // For the None, Physical and Magical masks, a hero is kept if maskBGTypes is null or
            // contains the background type of the hero's current avatar. For any other mask, a
            // hero is kept only when its mainAttribute equals the mask's integer value.
            if (GameCore.singleTon().maskFormationHero == HeroMainAttribute.None || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Physical || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Magical) {
                int bgType = HeroDataStore.getBgTypeOfAvatarIndex(HeroDataStore.getDataByHeroID(pHero.heroBaseData.heroId), pHero.heroBaseData.avatarIndex);
                if (GameCore.singleTon().maskBGTypes != null && GameCore.singleTon().maskBGTypes.Contains(bgType)) {//由于程序都写在主角阵亲脚本，限制操作流，用此办法过滤添加英雄
                    allHeroIDs.Add(pHero.heroBaseData.heroId);
                }
                else if (GameCore.singleTon().maskBGTypes == null) {
                    allHeroIDs.Add(pHero.heroBaseData.heroId);
                }
            }
            else if (data.mainAttribute == (int)GameCore.singleTon().maskFormationHero) {
                allHeroIDs.Add(pHero.heroBaseData.heroId);
            }
        }
        // Both fields now point to the same list, so chooseType can reuse it directly for tab 0.
        heroIDs = allHeroIDs;

        // In normal play the saved line-up is not restored while the FightScreen guide is
        // pending, so the guide starts from an empty formation.
        if (GameCore.singleTon().gameMode == GameMode.Normal) { //从战报进入，则首次进入战报，开启一个场景会停留
            if (!Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.FightScreen)) {
                loadFormation();
            }
        }
        else {
            loadFormation();
        }
        // The list reloads after loadFormation so that configCellWithIndex already sees the
        // restored choosedIDs and marks those cells as chosen.
        HeroList.reloadData();
        HeroList.backToTop();
    }

    protected override void OnClose() {
        if (preview != null) {
            preview.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sums CombatValue over the heroes held by the preview, not over choosedIDs, so it must run
    /// after the preview has been updated.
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
        // Tab 0 lists every eligible hero. Tab n keeps heroes whose heroPosition is n - 1; for
        // example, tab 2 lists heroPosition 1.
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
    /// Toggles the tapped hero in or out of the line-up. pIndex indexes heroIDs, and any index at
    /// or beyond the number of built cells is ignored.
    /// </summary>
    private void chooseHero(int pIndex) {
        if (pIndex >= HeroList.getCells().Count) {
            return;
        }
        FormationCell formationCell = HeroList.getCellByIndex(pIndex) as FormationCell;
        if (formationCell.isChoosed) {
            formationCell.setChoosed(false);
            // The preview slot is read from choosedIDs before the hero is removed, because
            // removing it shifts every later hero down one place.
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
                // index counts chosen heroes with a strictly smaller heroNumber, which gives the
                // insertion point that keeps the order ascending. For example, chosen numbers 2,
                // 5, 9 and a new 6 give index 2, producing 2, 5, 6, 9. A tie is inserted in front
                // of the equal hero.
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
            // The preview slot is the hero's new position in choosedIDs. A hero with no card data
            // is shown with avatar index 0.
            preview.addOne(choosedIDs.IndexOf(heroIDs[pIndex]), heroIDs[pIndex], heroCardUnitData == null ? 0 : heroCardUnitData.heroBaseData.avatarIndex);

            Singleton<SoundManager>.Instance.playHeroSayingSound(HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(heroIDs[pIndex]), 0));
        }
        resetPower();
        saveFormation();
    }

    /// <summary>
    /// Removes the hero at a line-up slot that arrives as text. int.Parse throws on non-numeric
    /// text, and slots at or past the end of the line-up are ignored.
    /// </summary>
    public void removeHero(string pIndexStr) {
        int index = int.Parse(pIndexStr);
        if (index >= choosedIDs.Count) {
            return;
        }
        // Cells are matched through heroIDs, so only cells built for the current tab lose their
        // chosen mark.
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
        // Covers all five slots in order, so each stored key always matches the current line-up.
        for (int i = 0; i < choosedIDs.Count; i++) {
            PlayerPrefs.SetInt(getFormationName(i), choosedIDs[i]);
        }
        //将remove掉的阵位的缓存标记信息 替换掉
        for (int j = choosedIDs.Count; j < 5; j++) {
            PlayerPrefs.SetInt(getFormationName(j), -1);
        }
    }

    /// <summary>
    /// Reads slots 0 to 4 in order and keeps only IDs found in heroIDs, which on open is the full
    /// eligible pool. Each kept hero is appended, so the saved order carries over unchanged.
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
    /// Builds a fresh cell under the grid for heroIDs[pIndex]. A hero without card data shows
    /// level, quality, star and avatar index 0. Taps on the cell go to chooseHero, and its chosen
    /// mark comes from choosedIDs.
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
    /// At least one hero must be chosen. The expected count is the smaller of the pool size and
    /// five. With 3 eligible heroes and 2 chosen, JudgeChoosedCount(2, 3) is called; with 8
    /// eligible and 5 chosen, the battle starts.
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
    /// Runs the base handling, plays the start sound, then passes the ordered line-up to
    /// sureDelegate if one is set.
    /// </summary>
    protected override void reallyFight() {
        base.reallyFight();
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.BeginBattle);
        if (sureDelegate != null) {
            sureDelegate(choosedIDs);
        }
    }
    #endregion

    private string getFormationName(int pIndex) {
        // The key is built as identity key + "Formation_" + "ArenaAttack" + "_" + mask name + slot
        // index, so line-ups are stored separately per identity key and per hero mask.
        string formationName = Singleton<DataManager>.Instance.getIdentityKey() + "Formation_" + BattleFormationType.ArenaAttack.ToString() + "_" + GameCore.singleTon().maskFormationHero.ToString() + pIndex;
        return formationName;
    }
}
