/*
 * Runs the Burning Crusade hero line-up screen. Eligible owned heroes fill a tabbed list that also
 * shows each hero's HP and MP ratio. Picking up to five keeps choosedIDs, the preview slots and
 * PlayerPrefs in step. Heroes marked dead are dropped when a saved line-up is restored. A revive
 * starts from a cell's resurge event: the list index goes into currentResurgeIndex, a confirmation
 * dialog opens, and on yes a request is sent behind a wait dialog. The CrusadeResurge event,
 * subscribed in OnOpen and removed in OnClose, then refreshes the list, the item count and the
 * cell effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class FormationPanel_BurningCrusade : FormationPanelBase, ListViewDelegate {

    [SerializeField]
    private TabView tabView;

    [SerializeField]
    private ListView HeroList;

    [SerializeField]
    private Transform previewTopLeft;

    [SerializeField]
    private Transform previewBottomRight;

    /// <summary>
    /// Created from previewPrefab once, then hidden in OnClose and shown again in OnOpen, so its
    /// heroes persist between opens.
    /// </summary>
    private FormationPreview preview;

    [SerializeField]
    private UILabel labelPower;

    [SerializeField]
    private GameObject cellPrefab;

    [SerializeField]
    private GameObject previewPrefab;

    private float totalPower;

    /// <summary>
    /// Rebuilt from owned heroes on each OnOpen. This is the unfiltered pool that tabs filter and
    /// that sure() sizes its expected count from.
    /// </summary>
    protected List<int> allHeroIDs = new List<int>() { 1, 2, 3, 4, 5, 6, 7 };

    /// <summary>
    /// Heroes on the current tab. Both cell indices and currentResurgeIndex index into this list.
    /// </summary>
    protected List<int> heroIDs = new List<int>();

    /// <summary>
    /// Line-up of at most five heroes, sorted by ascending heroNumber. A hero's position here is
    /// also its preview slot and its PlayerPrefs slot.
    /// </summary>
    protected List<int> choosedIDs = new List<int>();

    /// <summary>
    /// Shows the bag count of item 20000093, the same item resurgeHero checks before offering a
    /// revive.
    /// </summary>
    [SerializeField]
    private UILabel ShieldCountLabel;

    /// <summary>
    /// Index into heroIDs of the hero being revived. resurgeHero, sureResurge and resurgeFinish
    /// share it across the dialog and the server round trip.
    /// </summary>
    private int currentResurgeIndex;

    protected override void OnOpen(params object[] args) {

        //actually FormationPanel isn't close, only hide
        if (preview != null) {
            preview.gameObject.SetActive(true);
        } else {
            preview = (Instantiate(previewPrefab) as GameObject).GetComponent<FormationPreview>();
            preview.initFormationPreview(previewTopLeft, previewBottomRight);
        }

        allHeroIDs = new List<int>();
        HeroList.setDelegate(this);
        tabView.chooseEvent += chooseType;

        foreach (HeroCardUnitData pHero in HeroCardData.GetAllHeroList()) {
            HeroMetadata data = HeroDataStore.getDataByHeroID(pHero.heroBaseData.heroId);
            // For the None, Physical and Magical masks, every owned hero is kept. For any other
            // mask, only heroes whose mainAttribute equals the mask's integer value are kept.
            if (GameCore.singleTon().maskFormationHero == HeroMainAttribute.None || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Physical || GameCore.singleTon().maskFormationHero == HeroMainAttribute.Magical) {
                allHeroIDs.Add(pHero.heroBaseData.heroId);
            } else if (data.mainAttribute == (int)GameCore.singleTon().maskFormationHero) {
                allHeroIDs.Add(pHero.heroBaseData.heroId);
            }
        }
        // heroIDs and allHeroIDs now reference one list, which tab 0 reuses.
        heroIDs = allHeroIDs;

        // The saved line-up is not restored while the FightScreen guide is pending in normal play.
        if (GameCore.singleTon().gameMode == GameMode.Normal) { //从战报进入，则首次进入战报，开启一个场景会停留
            if (!Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.FightScreen)) {
                loadFormation();
            }
        } else {
            loadFormation();
        }

        // The reload comes after loadFormation so the rebuilt cells see the restored line-up.
        HeroList.reloadData();
        HeroList.backToTop();

        ShieldCountLabel.text = BagData.GetItemCount(20000093).ToString();

        // The revive reply is only handled while the panel is open; OnClose removes this same
        // handler.
        AddEventHandler(CrusadeEvent.CrusadeResurge.ToString(), resurgeFinish);
    }

    /// <summary>
    /// Runs when the server confirms the revive. A tab change since the request can leave the
    /// stored index out of range, in which case everything after closing the wait dialog is
    /// skipped.
    /// </summary>
    private void resurgeFinish(params object[] pArgs) {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
        if (currentResurgeIndex >= HeroList.getCells().Count) {
            return;
        }
        // Cells are rebuilt from the current crusade hero state, and the item count is refreshed
        // before the rebirth effect plays on the rebuilt cell at the stored index.
        HeroList.reloadData();
        ShieldCountLabel.text = BagData.GetItemCount(20000093).ToString();
        FormationAdvancedCell formationAdvanceddCell = HeroList.getCellByIndex(currentResurgeIndex) as FormationAdvancedCell;
        formationAdvanceddCell.playRebirthEff();
    }

    protected override void OnClose() {
        if (preview != null) {
            preview.gameObject.SetActive(false);
        }
        RemoveEventHandler(CrusadeEvent.CrusadeResurge.ToString(), resurgeFinish);
    }

    private void resetPower() {
        // Totals CombatValue over the preview's heroes, so it runs after every preview change.
        totalPower = 0;
        foreach (Hero hero in preview.heroes) {
            totalPower += hero.property.getProperty(HeroAttributeType.CombatValue);
        }
        labelPower.text = string.Format(Localization.Get("CombatValue"), totalPower);
    }

    private void chooseType(int pIndex) {
        HeroList.backToTop();
        // Tab 0 shows the whole pool. Tab n shows heroes with heroPosition n - 1; for example, tab
        // 3 shows heroPosition 2.
        if (pIndex == 0) {
            heroIDs = allHeroIDs;
        } else {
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
    /// Toggles the tapped hero. List indices at or beyond the built cell count are ignored.
    /// </summary>
    private void chooseHero(int pIndex) {
        if (pIndex >= HeroList.getCells().Count) {
            return;
        }
        FormationCell formationCell = HeroList.getCellByIndex(pIndex) as FormationCell;
        if (formationCell.isChoosed) {
            formationCell.setChoosed(false);
            // The slot is looked up before removal, because removing the hero shifts later entries
            // left.
            preview.removeOne(choosedIDs.IndexOf(heroIDs[pIndex]));
            choosedIDs.Remove(heroIDs[pIndex]);
        } else if (choosedIDs.Count < 5) {
            if (choosedIDs.Count == 0) {
                choosedIDs.Add(heroIDs[pIndex]);
            } else {
                //搜索该放置的位置
                int index = 0;
                // Counts chosen heroes with a strictly lower heroNumber to find where the new hero
                // goes. For example, chosen 3, 7 and a new 7 give index 1, so the newcomer goes
                // before the existing 7.
                float heroNumber = HeroDataStore.getDataByHeroID(heroIDs[pIndex]).heroNumber;
                for (int i = 0; i < choosedIDs.Count; i++) {
                    float tempNumber = HeroDataStore.getDataByHeroID(choosedIDs[i]).heroNumber;
                    if (heroNumber > tempNumber) {
                        index++;
                    }
                }
                if (index >= choosedIDs.Count) {
                    choosedIDs.Add(heroIDs[pIndex]);
                } else {
                    choosedIDs.Insert(index, heroIDs[pIndex]);
                }
            }
            formationCell.setChoosed(true);
            HeroCardUnitData heroCardUnitData = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
            // The preview slot is the hero's position in choosedIDs. Missing card data falls back
            // to avatar index 0.
            preview.addOne(choosedIDs.IndexOf(heroIDs[pIndex]), heroIDs[pIndex], heroCardUnitData == null ? 0 : heroCardUnitData.heroBaseData.avatarIndex);

            Singleton<SoundManager>.Instance.playHeroSayingSound(HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(heroIDs[pIndex]), 0));
        }
        resetPower();
        saveFormation();
    }

    /// <summary>
    /// Removes by line-up slot parsed from text. Slots past the end of the line-up are ignored.
    /// </summary>
    public void removeHero(string pIndexStr) {
        int index = int.Parse(pIndexStr);
        if (index >= choosedIDs.Count) {
            return;
        }
        // Only cells built for the current tab can be matched and unmarked.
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
        // Writes every one of the five slot keys, so stored slots match the current order.
        for (int i = 0; i < choosedIDs.Count; i++) {
            PlayerPrefs.SetInt(getFormationName(i), choosedIDs[i]);
        }
        //将remove掉的阵位的缓存标记信息 替换掉
        for (int j = choosedIDs.Count; j < 5; j++) {
            PlayerPrefs.SetInt(getFormationName(j), -1);
        }
    }

    private void loadFormation() {
        for (int i = 0; i < 5; i++) {
            int heroID = PlayerPrefs.GetInt(getFormationName(i), -1);
            // A saved hero marked dead in the crusade state is not restored. The line-up opens
            // without that hero, and the next save no longer lists it.
            if (CrusadeCheckData.getCrusadeHero(heroID).isDead) {
                continue;
            }
            // Only IDs in heroIDs, which is the full pool at open time, are appended, and saved
            // order is preserved.
            if (heroIDs.Contains(heroID)) {
                HeroCardUnitData heroCardUnitData = HeroCardData.getHeroCardUnitData(heroID);
                choosedIDs.Add(heroID);
                preview.addOne(choosedIDs.IndexOf(heroID), heroID, heroCardUnitData == null ? 0 : heroCardUnitData.heroBaseData.avatarIndex);
            }
        }
        resetPower();
    }

    /// <summary>
    /// Called from a cell's resurge event with a heroIDs index. If at least one revive item is
    /// held, it opens a yes/no dialog naming the item and the hero, answered through sureResurge;
    /// otherwise it shows a notice that the item is lacking.
    /// </summary>
    private void resurgeHero(int pIndex) {
        currentResurgeIndex = pIndex;
        BagItemData bagData = BagData.getBagItemData(20000093);
        ItemMetadata itemData = ItemDataStore.getItemData(20000093);
        HeroCardUnitData heroData = HeroCardData.getHeroCardUnitData(heroIDs[pIndex]);
        HeroMetadata metaData = HeroDataStore.getDataByHeroID(heroIDs[pIndex]);
        if (bagData != null && bagData.itemCount > 0) {
            DlgYesNoUIData data = new DlgYesNoUIData(
                sureResurge,
                Localization.Get("BurningCrusade_ResurgeHero"),
                string.Format(Localization.Get("BurningCrusade_SureResurge"), Localization.Get(itemData.itemNameID.ToString()), HeroDataStore.getNameOfAvatarIndex(metaData, heroData.heroBaseData.avatarIndex)));
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, data);
        } else {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, string.Format(Localization.Get("BurningCrusade_NotEnough"), Localization.Get(itemData.itemNameID.ToString())));
        }
    }

    private void sureResurge(int pSure) {
        // Only an answer of 1 opens the wait dialog and sends the revive request for the stored
        // hero; resurgeFinish closes that dialog.
        if (pSure == 1) {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
            CrusadeResurgeData.requestCrusadeResurgeData(heroIDs[currentResurgeIndex]);
        }
    }

    #region ListView callback

    public int numberOfCells(UIGrid pContainer) {
        return heroIDs.Count;
    }

    /// <summary>
    /// Builds a new cell for heroIDs[pIndex], using zeros when there is no card data, and passes
    /// the hero's HP and MP ratios from the crusade state. Both its choose and resurge events are
    /// routed back to this panel.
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
        FormationAdvancedCell cell = NGUITools.AddChild(pContainer.gameObject, cellPrefab).GetComponent<FormationAdvancedCell>();
        CrusadeHeroStateData heroState = CrusadeCheckData.getCrusadeHero(heroIDs[pIndex]);
        cell.configFormationAdvancedCell(HeroDataStore.getNameOfAvatarIndex(metaData, avatarIndex), HeroDataStore.getIconOfAvatarIndex(metaData, avatarIndex), star, quality, level, heroState.hpRatio, heroState.mpRatio);
        cell.chooseEvent += chooseHero;
        cell.resurgeEvent += resurgeHero;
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
    /// At least one hero is required. The expected count is the smaller of the pool size and five.
    /// For example, 4 eligible and 3 chosen calls JudgeChoosedCount(3, 4); 6 eligible and 5 chosen
    /// starts the fight.
    /// </summary>
    public void sure() {
        if (choosedIDs.Count <= 0) {
            return;
        }
        int expectCount = Mathf.Min(allHeroIDs.Count, 5);
        if (choosedIDs.Count < expectCount) {
            JudgeChoosedCount(choosedIDs.Count, expectCount);
        } else {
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
    /// Runs the base handling, plays the start sound, then gives the ordered line-up to
    /// sureDelegate if it is set.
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
    /// The key is identity key + "Formation_" + "BurningCrusade" + "_" + mask name + slot index,
    /// kept separate per identity key and hero mask.
    /// </summary>
    public string getFormationName(int pIndex) {
        string formationName = Singleton<DataManager>.Instance.getIdentityKey() + "Formation_" + BattleFormationType.BurningCrusade.ToString() +
                               "_" + GameCore.singleTon().maskFormationHero.ToString() + pIndex;
        return formationName;
    }
}
