/*
 * Draws one equipment slot: the item icon, a colour frame and enchant stars, and for an empty slot
 * a faded icon with state and add markers. Init reads the hero's card data for a one-based
 * position, while InitByItemId shows any given item fully lit with the markers hidden. Clicks pass
 * the position to ClickEquipEvent and play a pulse effect, and effect instances are destroyed when
 * the component is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipIcon : MonoBehaviour {
  private ItemMetadata mItemMetadata;
  private HeroCardUnitData mHeroCardUnitData;
  private int mPos;
  /// <summary>
  /// Receives the one-based position stored by Init or InitByItemId.
  /// </summary>
  public EventWithOneArg<int> ClickEquipEvent;
  public UITexture Icon;
  public UISprite AddFlag;
  public UILabel StateFalg;
  public UISprite FrameSprite;
  public UISprite TipsSprite;
  public List<UISprite> EnchantStars;
  private GameObject mWearEffectPref;
  private GameObject mWearEffectInstance;
  private GameObject mPushIconEffPref;
  private GameObject mPushIconEffInstance;

  private void Awake() {
    mWearEffectPref = (GameObject)Resources.Load("UIs/Effect/UIeff/Equipment_eff");
    mPushIconEffPref = (GameObject)Resources.Load("UIs/Effect/UIeff/PushIcon_eff");
  }

  public void Init(int Pos, int heroId) {
    mPos = Pos;
    mHeroCardUnitData = HeroCardData.getHeroCardUnitData(heroId);
    // Pos is one-based, so the list index is Pos - 1.
    EquipBaseData equipBaseData = mHeroCardUnitData.equipBaseDataList[Pos - 1];
    int index;
    // One star per enchant level is shown; level 2 shows stars 0 and 1 and hides the rest.
    for (index = 0; index < EnchantStars.Count; ++index)
      EnchantStars[index].gameObject.SetActive(index < equipBaseData.sagecraftLevel);
    int equipIdByPos = HeroEquipData.GetEquipIdByPos(Pos, heroId, mHeroCardUnitData.heroBaseData.quality);
    mItemMetadata = ItemDataStore.getItemData(equipIdByPos);
    FrameSprite.gameObject.SetActive(mHeroCardUnitData.bEquipedByPos(Pos));
    Icon.mainTexture = ResourceLoader.loadItemIcon(mItemMetadata.itemIcon);
    FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(mItemMetadata.colour);
    if (mHeroCardUnitData.bEquipedByPos(Pos)) {
      Icon.alpha = 1f;
      AddFlag.gameObject.SetActive(false);
      if (StateFalg != null)
        StateFalg.gameObject.SetActive(false);
      TipsSprite.gameObject.SetActive(false);
    } else {
      // An empty slot shows the item it would hold at 0.1 alpha, together with its state text.
      Icon.alpha = 0.1f;
      if (StateFalg != null) {
        StateFalg.gameObject.SetActive(true);
        StateFalg.text = NounMapper.GetEquipStateStr(HeroEquipData.GetSeateState(mItemMetadata.itemID, mHeroCardUnitData.heroBaseData.heroLevel));
      }
      AddFlag.spriteName = NounMapper.GetAddStateStr(HeroEquipData.GetAddState(mItemMetadata.itemID, mHeroCardUnitData.heroBaseData.heroLevel));
      // EquipNOwned hides both markers, CanNotEquip hides only the tips sprite and leaves AddFlag
      // as it was, and every other state shows both.
      switch (HeroEquipData.GetSeateState(mItemMetadata.itemID, mHeroCardUnitData.heroBaseData.heroLevel)) {
        case SeateState.EquipNOwned:
          AddFlag.gameObject.SetActive(false);
          TipsSprite.gameObject.SetActive(false);
          break;
        case SeateState.CanNotEquip:
          TipsSprite.gameObject.SetActive(false);
          break;
        default:
          TipsSprite.gameObject.SetActive(true);
          AddFlag.gameObject.SetActive(true);
          break;
      }
    }
  }

  public void InitByItemId(int Pos, int pItemId) {
    mPos = Pos;
    mItemMetadata = ItemDataStore.getItemData(pItemId);
    Icon.mainTexture = ResourceLoader.loadItemIcon(mItemMetadata.itemIcon);
    FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(mItemMetadata.colour);
    FrameSprite.gameObject.SetActive(true);
    Icon.alpha = 1f;
    AddFlag.gameObject.SetActive(false);
    StateFalg.gameObject.SetActive(false);
    TipsSprite.gameObject.SetActive(false);
  }

  public void OnClickEquip() {
    // Without a listener the click is ignored and no effect plays.
    if (ClickEquipEvent == null)
      return;
    ClickEquipEvent(mPos);
    // Only one pulse effect is kept per icon; the previous one is destroyed before a new one is
    // added.
    if (mPushIconEffInstance != null)
      Destroy(mPushIconEffInstance);
    mPushIconEffInstance = NGUITools.AddChild(Icon.gameObject, mPushIconEffPref);
  }

  public void PlayerWearEffect() {
    mWearEffectInstance = NGUITools.AddChild(Icon.gameObject, mWearEffectPref);
  }

  /// <summary>
  /// Destroying the effects on disable keeps them from still playing when the icon is shown again.
  /// </summary>
  public void OnDisable() {
    if (mWearEffectInstance != null)
      Destroy(mWearEffectInstance);
    if (!(mPushIconEffInstance != null))
      return;
    Destroy(mPushIconEffInstance);
  }
}
