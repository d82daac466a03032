/*
 * Lets the player spend bag items that carry sagecraft experience to raise the enchant level of
 * one equipment slot of a hero, and previews the result before sending a request. Init builds the
 * bag-item grid and the hero grid once and subscribes to the sagecraft response. OnOpen takes the
 * EncharUIData from its first argument, and refreshAll rebuilds hero info, slot icons and the item
 * list, then picks a slot through ChooseEquipIcon. Bag-item clicks go through OnClickBagItemHandle
 * or OnDeleteItemHandle into mSelectItemData and AddEnchantExp, which redraws the preview with
 * RefreshEquipInfo and the gold cost with RefreshMoneyLabel. OnEnchantButton validates and sends
 * the chosen materials, and EquipmentSagecraftHandle redraws from fresh hero data when the
 * response arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnchantPanel : UIWindow {
  public UILabel HeroName;
  public UILabel HeroLevelLabel;
  public HeroIconItem HeroIcon;
  public UILabel TakeMoneyLabel;
  public UILabel EquipNameLabel;
  public UILabel BarLabel;
  public UIProgressBar EnchantBar;
  public ProgressBarController BarController;
  public GameObject BasicInfoObj;
  public GameObject MoneyObj;
  public UIScrollView HeroListView;
  public UIGrid mHeroGrid;
  public GameObject mHeroPref;
  public GameObject HeroRoot;
  public UIScrollView ItemListView;
  public UIGrid mItemGrid;
  public GameObject mItemPref;
  public GameObject ItemsRoot;
  public List<EnchantEquipIcon> EquipList;
  public List<UILabel> AttributeList;
  public UIGrid mStarGrid;
  public List<UISprite> EquipSagecraftStar;
  public List<UISprite> EquipsSelectedFrame;
  /// <summary>
  /// Reused EnchantItem widgets keyed by item id; RefreshEnchantItem adds, reactivates or destroys
  /// entries so that only bag items with sagecraft experience keep a widget.
  /// </summary>
  public Dictionary<int, EnchantItem> mEnchantItemList;
  private Dictionary<int, FormationCell> mHeroList;
  private EncharUIData mUIData;
  /// <summary>
  /// Materials chosen for the current slot, keyed by item id and holding the chosen count; an entry
  /// is removed when its count reaches zero, and the whole dictionary is cleared whenever a slot is
  /// chosen.
  /// </summary>
  private Dictionary<int, ItemData> mSelectItemData;
  private GameObject mIconEffPref;
  private GameObject mIconEffInstance;
  private int mEnchantLevel;
  /// <summary>
  /// Previewed experience: the slot's stored experience plus whatever the chosen materials add, so
  /// it runs ahead of the stored value until a response arrives.
  /// </summary>
  private int mEnchantExp;
  private int mTakeMoney;
  /// <summary>
  /// Set once the preview reaches the colour's cap; while set, further material clicks only show a
  /// tip.
  /// </summary>
  private bool mBSagecraftFull;
  /// <summary>
  /// Zero-based slot index, -1 when no slot is chosen; ChooseEquipIcon receives a one-based
  /// position and subtracts one.
  /// </summary>
  private int mSelectEquipPos = -1;
  private int mEquipId = -1;
  private int mEquipColor = -1;

  public override void Init() {
    base.Init();
    mEnchantItemList = new Dictionary<int, EnchantItem>();
    mHeroList = new Dictionary<int, FormationCell>();
    mSelectItemData = new Dictionary<int, ItemData>();
    // Both grids are filled only here; later openings reuse the cells, and only the item grid is
    // reconciled again by RefreshEnchantItem.
    RefreshEnchantItem();
    RefreshEnchantHero();
    mIconEffPref = (GameObject)Resources.Load("UIs/Effect/UIeff/Experience_eff");
    AddEventHandler(HeroDataEvent.EquipmentSagecraftResponse.ToString(), EquipmentSagecraftHandle);
  }

  protected override void OnOpen(params object[] args) {
    Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.Gold);
    mUIData = (EncharUIData)args[0];
    // Raising the two scroll panels above the window's own panel keeps both lists drawn over the
    // window, with the item list on top of the hero list.
    HeroListView.GetComponent<UIPanel>().depth = myPanel.depth + 1;
    ItemListView.GetComponent<UIPanel>().depth = myPanel.depth + 2;
    HeroListView.ResetPosition();
    refreshAll();
  }

  protected override void OnFocusIn() {
    Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.Gold);
  }

  protected override void OnClose() {
    Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
  }

  private void refreshAll() {
    RefreshHeroInfo();
    RefreshEquipList();
    SelectHero(mUIData.bSingleHero);
    BasicInfoObj.SetActive(false);
    // Material choices from a previous hero or slot must not carry over; RefreshEnchantItem then
    // redraws the items from the bag.
    mSelectItemData.Clear();
    mSelectEquipPos = mUIData.equipSeat;
    RefreshEnchantItem();
    // With no requested seat, the first slot whose hasEquip is 1 is chosen; ChooseEquipIcon then
    // overwrites mSelectEquipPos with equipPos minus one.
    if (mSelectEquipPos == -1) {
      for (int index = 0; index < mUIData.heroCardUnitData.equipBaseDataList.Count; ++index) {
        if (mUIData.heroCardUnitData.equipBaseDataList[index].hasEquip == 1) {
          mSelectEquipPos = index;
          ChooseEquipIcon(mUIData.heroCardUnitData.equipBaseDataList[index].equipPos);
          break;
        }
      }
    } else {
      ChooseEquipIcon(mSelectEquipPos);
    }
    // Still -1 only when no slot was chosen, such as when the hero has nothing equipped, so the
    // material list is hidden.
    if (mSelectEquipPos == -1)
      ItemsRoot.gameObject.SetActive(false);
    SetSelectFrame(mSelectEquipPos);
  }

  private void RefreshEnchantHero() {
    List<HeroCardUnitData> allHeroList = HeroCardData.GetAllHeroList();
    foreach (HeroCardUnitData heroCardUnitData in allHeroList) {
      FormationCell cell = NGUITools.AddChild(mHeroGrid.gameObject, mHeroPref).GetComponent<FormationCell>();
      cell.index = heroCardUnitData.heroBaseData.heroId;
      cell.chooseEvent += OnChanceHeroIcon;
      HeroMetadata heroMetadata = HeroDataStore.getDataByHeroID(heroCardUnitData.heroBaseData.heroId);
      cell.configFormationCell(HeroDataStore.getNameOfAvatarIndex(heroMetadata, heroCardUnitData.heroBaseData.avatarIndex), HeroDataStore.getIconOfAvatarIndex(heroMetadata, heroCardUnitData.heroBaseData.avatarIndex), heroCardUnitData.heroBaseData.star, heroCardUnitData.heroBaseData.quality, heroCardUnitData.heroBaseData.heroLevel);
      mHeroList.Add(heroCardUnitData.heroBaseData.heroId, cell);
    }
    mHeroGrid.repositionNow = true;
  }

  private void SelectHero(bool bSingleHero) {
    HeroRoot.gameObject.SetActive(!bSingleHero);
  }

  private void RefreshEnchantItem() {
    List<BagItemData> bagItems = new List<BagItemData>();
    foreach (BagItemData bagItemData in Singleton<DataManager>.Instance.getData<BagData>().allItems)
      bagItems.Add(bagItemData);
    // Higher sort type comes first, and within one sort type lower colour comes first; for example
    // types 3 and 1 put the type-3 item first, and two type-1 items with colours 2 and 0 put
    // colour 0 first.
    bagItems.Sort((left, right) => {
      int leftSortType = ItemDataStore.getSortTypeByID(left.itemId);
      int rightSortType = ItemDataStore.getSortTypeByID(right.itemId);
      if (leftSortType > rightSortType)
        return -1;
      if (leftSortType < rightSortType)
        return 1;
      if (ItemDataStore.getItemData(left.itemId).colour < ItemDataStore.getItemData(right.itemId).colour)
        return -1;
      if (ItemDataStore.getItemData(left.itemId).colour > ItemDataStore.getItemData(right.itemId).colour)
        return 1;
      return 0;
    });
    Dictionary<int, EnchantItem> shownItems = new Dictionary<int, EnchantItem>();
    for (int index = 0; index < bagItems.Count; ++index) {
      // Only items that grant sagecraft experience become materials; any others that still have a
      // widget are removed further down.
      if (ItemDataStore.getItemData(bagItems[index].itemId).sagecraftEXP > 0) {
        if (!mEnchantItemList.ContainsKey(bagItems[index].itemId)) {
          EnchantItem enchantItem = NGUITools.AddChild(mItemGrid.gameObject, mItemPref).GetComponent<EnchantItem>();
          enchantItem.ClickItemEvent = OnClickBagItemHandle;
          enchantItem.DeleteEvent = OnDeleteItemHandle;
          enchantItem.InitItem(bagItems[index]);
          // The 1000 offset gives names of equal length, bagItem1000, bagItem1001 and so on, so
          // name order matches sorted order while there are fewer than 9000 items.
          enchantItem.gameObject.name = "bagItem" + (1000 + index).ToString();
          mEnchantItemList.Add(bagItems[index].itemId, enchantItem);
        } else {
          mEnchantItemList[bagItems[index].itemId].gameObject.SetActive(true);
          mEnchantItemList[bagItems[index].itemId].gameObject.name = "bagItem" + (1000 + index).ToString();
          mEnchantItemList[bagItems[index].itemId].InitItem(bagItems[index]);
        }
        shownItems.Add(bagItems[index].itemId, mEnchantItemList[bagItems[index].itemId]);
      }
    }
    // Stale ids are gathered first and removed afterwards, because a Dictionary cannot be changed
    // while its Keys are being enumerated.
    List<int> removedIds = new List<int>();
    if (shownItems.Count < mEnchantItemList.Count) {
      foreach (int itemId in mEnchantItemList.Keys) {
        if (!shownItems.ContainsKey(itemId))
          removedIds.Add(itemId);
      }
      foreach (int itemId in removedIds) {
        if (mEnchantItemList.ContainsKey(itemId)) {
          mItemGrid.RemoveChild(mEnchantItemList[itemId].transform);
          Destroy(mEnchantItemList[itemId].gameObject);
          mEnchantItemList.Remove(itemId);
        }
      }
    }
    mItemGrid.Reposition();
  }

  private void RefreshHeroInfo() {
    // Reloads the hero's card data so level, quality and equipment reflect the latest state; the
    // other refresh methods all read mUIData.heroCardUnitData.
    mUIData.heroCardUnitData = HeroCardData.getHeroCardUnitData(mUIData.heroId);
    HeroMetadata heroMetadata = HeroDataStore.getDataByHeroID(mUIData.heroId);
    HeroName.text = HeroDataStore.getNameOfAvatarIndex(heroMetadata, mUIData.heroCardUnitData.heroBaseData.avatarIndex);
    HeroIcon.configHeroIconItem(HeroDataStore.getIconOfAvatarIndex(heroMetadata, mUIData.heroCardUnitData.heroBaseData.avatarIndex), mUIData.heroCardUnitData.heroBaseData.star, mUIData.heroCardUnitData.heroBaseData.quality, mUIData.heroCardUnitData.heroBaseData.heroLevel);
    HeroLevelLabel.text = Tools.ToLevelString(mUIData.heroCardUnitData.heroBaseData.heroLevel);
  }

  private void RefreshEquipList() {
    for (int index = 0; index < EquipList.Count; ++index) {
      // HeroEquipData takes one-based slots, hence index + 1, while equipBaseDataList is indexed
      // from zero.
      int equipIdByPos = HeroEquipData.GetEquipIdByPos(index + 1, mUIData.heroId, mUIData.heroCardUnitData.heroBaseData.quality);
      ItemMetadata itemData = ItemDataStore.getItemData(equipIdByPos);
      EquipList[index].InitIcon(equipIdByPos, index + 1, itemData.colour, itemData.itemIcon, mUIData.heroCardUnitData.equipBaseDataList[index].sagecraftLevel, mUIData.heroCardUnitData.equipBaseDataList[index].hasEquip == 1);
      EquipList[index].ClickEvent = ChooseEquipIcon;
    }
  }

  private void ReSetEnchantItem() {
    foreach (EnchantItem enchantItem in mEnchantItemList.Values)
      enchantItem.Reset();
    mItemGrid.Reposition();
  }

  private void RefreshEquipInfo(int EquipId, int pEnchantLevel, int pEnchantExp) {
    BasicInfoObj.gameObject.SetActive(true);
    ItemMetadata itemData = ItemDataStore.getItemData(EquipId);
    mEnchantLevel = pEnchantLevel;
    mEquipColor = itemData.colour;
    mEnchantExp = pEnchantExp;
    // The cost is zeroed here, so a caller that has materials chosen must call RefreshMoneyLabel
    // afterwards.
    mTakeMoney = 0;
    TakeMoneyLabel.text = mTakeMoney.ToString();
    EquipNameLabel.text = Localization.Get(itemData.itemNameID.ToString());
    for (int index = 0; index < AttributeList.Count; ++index) {
      if (index < itemData.upAttributeID.Length) {
        AttributeList[index].gameObject.SetActive(true);
        string text = NounMapper.GetAttributeName((HeroAttributeType)itemData.upAttributeID[index]) + "   ";
        text += itemData.upAttributeNumber[index].ToString();
        // The bonus uses the table row for level minus one, so level 0 shows the base value alone;
        // for example base 100 with attributeUp 0.2 appends 20, formatted by
        // Tools.getStringOfValue.
        if (mEnchantLevel > 0) {
          float value = itemData.upAttributeNumber[index] * EquipSagecraftUpDataStore.getData(mEquipColor, mEnchantLevel - 1).attributeUp;
          text += Tools.getStringOfValue(value, true);
        }
        AttributeList[index].text = text;
      } else {
        AttributeList[index].gameObject.SetActive(false);
      }
    }
    // A slot is full once its level passes its colour, so an item of colour c tops out at level c
    // + 1; the bar then shows the max text and the cost row is hidden.
    if (mEnchantLevel > mEquipColor) {
      mBSagecraftFull = true;
      BarLabel.text = Localization.Get("SagecraftMax");
      EnchantBar.value = 1f;
      MoneyObj.SetActive(false);
    } else {
      int level = 0;
      // getCurrentLevelLeftExp splits total experience into the level reached and the remainder
      // within it; the bar fraction is that remainder over the requirement of that level.
      int leftExp = EquipSagecraftUpDataStore.getCurrentLevelLeftExp(mEquipColor, mEnchantExp, out level);
      int needExp = EquipSagecraftUpDataStore.getLevelNeedSagecraftExp(mEquipColor, level);
      BarLabel.text = leftExp.ToString() + "/" + needExp.ToString();
      EnchantBar.value = (float)leftExp / (float)needExp;
      MoneyObj.SetActive(true);
    }
    // Shows colour + 1 stars and dims those at or above the level; for colour 2 and level 1, stars
    // 0 to 2 are visible, star 0 at full alpha and stars 1 and 2 at 0.3.
    for (int index = 0; index < EquipSagecraftStar.Count; ++index) {
      if (index <= itemData.colour) {
        EquipSagecraftStar[index].gameObject.SetActive(true);
        if (index < pEnchantLevel)
          EquipSagecraftStar[index].alpha = 1f;
        else
          EquipSagecraftStar[index].alpha = 0.3f;
      } else {
        EquipSagecraftStar[index].gameObject.SetActive(false);
      }
    }
    mStarGrid.Reposition();
  }

  public void SetSelectFrame(int index) {
    for (int frameIndex = 0; frameIndex < EquipsSelectedFrame.Count; ++frameIndex)
      EquipsSelectedFrame[frameIndex].gameObject.SetActive(index == frameIndex);
  }

  public void ChooseEquipIcon(int tPos) {
    mSelectEquipPos = tPos - 1;
    mBSagecraftFull = false;
    // Choosing a slot drops any chosen materials, and ReSetEnchantItem below clears their shown
    // counts.
    mSelectItemData.Clear();
    SetSelectFrame(mSelectEquipPos);
    mEquipId = HeroEquipData.GetEquipIdByPos(tPos, mUIData.heroId, mUIData.heroCardUnitData.heroBaseData.quality);
    // The preview starts from the stored level and experience of the chosen slot.
    RefreshEquipInfo(mEquipId, mUIData.heroCardUnitData.equipBaseDataList[mSelectEquipPos].sagecraftLevel, mUIData.heroCardUnitData.equipBaseDataList[mSelectEquipPos].sagecraftExp);
    if (!ItemsRoot.gameObject.activeSelf)
      ItemsRoot.gameObject.SetActive(true);
    ReSetEnchantItem();
  }

  public void OnChanceHeroIcon(int heroId) {
    // In single-hero mode the hero list is hidden and taps on it are ignored.
    if (mUIData.bSingleHero)
      return;
    // Rebuilds the UI data for the tapped hero and reruns refreshAll, which clears materials and
    // selects a slot again.
    mUIData = new EncharUIData(HeroCardData.getHeroCardUnitData(heroId), -1, false);
    refreshAll();
  }

  public void OnClickBagItemHandle(int tItemId, int addEnchant) {
    // The material that first reaches the cap is still accepted, since the flag is only set inside
    // AddEnchantExp; only later clicks get the tip.
    if (!mBSagecraftFull) {
      if (mSelectItemData.ContainsKey(tItemId)) {
        mSelectItemData[tItemId].itemCount++;
      } else {
        ItemData itemData = new ItemData();
        itemData.itemId = tItemId;
        itemData.itemCount = 1;
        mSelectItemData.Add(tItemId, itemData);
      }
      AddEnchantExp(addEnchant);
      mEnchantItemList[tItemId].SetLabelValue(mSelectItemData[tItemId].itemCount);
    } else {
      Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("CantEnchantMore") });
    }
  }

  public void OnDeleteItemHandle(int tItemId, int deleteEnchant) {
    if (!mSelectItemData.ContainsKey(tItemId))
      return;
    mSelectItemData[tItemId].itemCount--;
    // The amount is added as passed, so whether experience goes down depends on the value the
    // caller supplies.
    AddEnchantExp(deleteEnchant);
    mEnchantItemList[tItemId].SetLabelValue(mSelectItemData[tItemId].itemCount);
    // Removing the entry at zero keeps the empty check in OnEnchantButton and the cost sum in
    // RefreshMoneyLabel in step with what is shown.
    if (mSelectItemData[tItemId].itemCount == 0)
      mSelectItemData.Remove(tItemId);
  }

  private void AddEnchantExp(int addExp) {
    mEnchantExp += addExp;
    int level;
    int leftExp = EquipSagecraftUpDataStore.getCurrentLevelLeftExp(mEquipColor, mEnchantExp, out level);
    int needExp = EquipSagecraftUpDataStore.getLevelNeedSagecraftExp(mEquipColor, level);
    // At or above the colour's maximum total experience the preview is treated as full.
    if (mEnchantExp >= EquipSagecraftUpDataStore.getMaxSagecraftExpByEquipColor(mEquipColor)) {
      BarLabel.text = Localization.Get("SagecraftMax");
      EnchantBar.value = 1f;
      mBSagecraftFull = true;
      // RefreshEquipInfo rewrites the bar and money row and zeroes the cost, so RefreshMoneyLabel
      // must follow it, and MoneyObj is turned back on because RefreshEquipInfo hides it when the
      // previewed level passes the colour.
      RefreshEquipInfo(mEquipId, level, mEnchantExp);
      RefreshMoneyLabel();
      MoneyObj.SetActive(true);
    } else {
      EnchantBar.value = (float)leftExp / (float)needExp;
      BarLabel.text = leftExp.ToString() + "/" + needExp.ToString();
      mBSagecraftFull = false;
      RefreshEquipInfo(mEquipId, level, mEnchantExp);
      RefreshMoneyLabel();
    }
  }

  private void RefreshMoneyLabel() {
    int totalExp = 0;
    foreach (ItemData itemData in mSelectItemData.Values)
      totalExp += ItemDataStore.getItemData(itemData.itemId).sagecraftEXP * itemData.itemCount;
    // The cost is 50 gold per experience point, using each chosen item's full sagecraftEXP; for
    // example two items of 30 and one of 10 give 70 points and 3500 gold.
    mTakeMoney = totalExp * 50;
    TakeMoneyLabel.text = mTakeMoney.ToString();
  }

  public void OnEnchantButton() {
    // Checks run in order: a slot is chosen, the slot is not already past its colour, at least one
    // material is chosen, and there is enough gold; only then is the request sent.
    if (mSelectEquipPos == -1) {
      Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("SelectEquipEnchant") });
    } else if (mUIData.heroCardUnitData.equipBaseDataList[mSelectEquipPos].sagecraftLevel > ItemDataStore.getItemData(mEquipId).colour) {
      Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("CantEnchantMore") });
    } else if (mSelectItemData.Count == 0) {
      Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("SelectEnchantMaterial") });
    } else if (PlayerDetailData.getCurrent().gold < mTakeMoney) {
      Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("NotEnoughMoney") });
    } else {
      List<ItemData> materials = new List<ItemData>();
      foreach (ItemData itemData in mSelectItemData.Values)
        materials.Add(itemData);
      // The request takes the one-based slot, hence mSelectEquipPos + 1; the panel redraws only
      // when EquipmentSagecraftResponse arrives.
      EquipmentSagecraftData.requestEquipmentSagecraftData(mUIData.heroId, mSelectEquipPos + 1, materials);
    }
  }

  public void OnCloseButton() {
    CloseWindow();
  }

  private void EquipmentSagecraftHandle(params object[] args) {
    RefreshHeroInfo();
    RefreshEquipList();
    ReSetEnchantItem();
    // Reselecting the same slot with its one-based position rebuilds the preview from the updated
    // stored level and experience and clears the spent materials.
    ChooseEquipIcon(mSelectEquipPos + 1);
    RaiseEvent(TaskEvent.TaskChange.ToString(), new object[0]);
    // The previous effect is destroyed first, so repeated enchants leave a single effect on the
    // icon.
    if (mIconEffInstance != null)
      Destroy(mIconEffInstance);
    mIconEffInstance = NGUITools.AddChild(EquipList[mSelectEquipPos].gameObject, mIconEffPref);
    JumpText.showText2D(EquipList[mSelectEquipPos].gameObject, Localization.Get("EnchantSuccess"), Color.green);
  }
}
