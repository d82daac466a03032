/*
 * Alternative item or hero icon that marks fragments with a debris material on the icon texture
 * and with flag sprites, instead of a mask overlay. Both init methods first hide the frame, the
 * border and both flags and clear the material. They then turn on only what the item type or hero
 * quality needs, so a reused instance drops stale decorations. Each init stores an ItemInfoUIData,
 * which OnItemClick passes to the item info window when clicking is enabled.
 */
using UnityEngine;

public class ItemIconShader : MonoBehaviour
{
    public UITexture IconTexture;
    public UISprite FrameSprite;
    public UISprite BorderSprite;
    public UISprite EquipDebrisFlag;
    public UISprite HeroDebrisFlag;

    public BoxCollider mBoxCollider;

    private ItemMetadata mItemMetadata;
    private HeroMetadata mHeroMetadata;

    private bool mBCanClick;

    private ItemInfoUIData mItemInfoUIData;

    public void InitItemIcon(int ID, bool bCanClick = false)
    {
        mItemMetadata = ItemDataStore.getItemData(ID);
        // Built before the switch, so every item type gets click data with type 0.
        mItemInfoUIData = new ItemInfoUIData(0, mItemMetadata);

        mBCanClick = bCanClick;
        // For items the collider follows bCanClick directly; InitHeroIcon leaves it unchanged.
        mBoxCollider.enabled = bCanClick;
        if(null != EquipDebrisFlag)
        {
            EquipDebrisFlag.gameObject.SetActive(false);
        }
        EquipDebrisFlag.gameObject.SetActive(false);
        HeroDebrisFlag.gameObject.SetActive(false);
        BorderSprite.gameObject.SetActive(false);
        FrameSprite.gameObject.SetActive(false);
        // A null material restores the default rendering; the fragment cases below set the debris
        // material again.
        IconTexture.material = null;

        switch (mItemMetadata.type)
        {
            // Item 20000207 is drawn as a normal framed item. Other hero fragments get the debris
            // material, the hero portrait and the flag, with no frame.
            case (int)ItemType.HeroDebris:
                if(mItemMetadata.itemID == 20000207)
                {
                    IconTexture.mainTexture = ResourceLoader.loadItemIcon(mItemMetadata.itemIcon);
                    FrameSprite.gameObject.SetActive(true);
                    FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(mItemMetadata.colour);
                }
                else
                {
                    IconTexture.material = ResourceLoader.loadDebrisMaterial();
                    IconTexture.mainTexture = ResourceLoader.loadHeroIcon(mItemMetadata.itemIcon);
                    HeroDebrisFlag.gameObject.SetActive(true);
                }
                break;
            case (int)ItemType.Equip:
            case (int)ItemType.EquipPaper:
            case (int)ItemType.HeroSoul:
            case (int)ItemType.HeroUpgrade:
            case (int)ItemType.SkillUpgrade:
            case (int)ItemType.Expend:
                IconTexture.mainTexture = ResourceLoader.loadItemIcon(mItemMetadata.itemIcon);
                FrameSprite.gameObject.SetActive(true);
                FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(mItemMetadata.colour);
                break;
            // Equipment fragments get the debris material, the item icon and no frame. The
            // optional EquipDebrisFlag is shown with a sprite chosen by the item's colour.
            case (int)ItemType.EquipDebris:
            case (int)ItemType.EquipPaperDebris:
                HeroDebrisFlag.gameObject.SetActive(true);
                IconTexture.material = ResourceLoader.loadDebrisMaterial();
                IconTexture.mainTexture = ResourceLoader.loadItemIcon(mItemMetadata.itemIcon);
                if(null != EquipDebrisFlag)
                {
                    EquipDebrisFlag.gameObject.SetActive(true);
                    EquipDebrisFlag.spriteName = NounMapper.GetItemDebrisFrame(mItemMetadata.colour);
                }
                break;
        }
    }

    /// <summary>
    /// Everything is reset first. The frame is always shown, and the border only when the quality
    /// yields a non-zero border index.
    /// </summary>
    public void InitHeroIcon(int tHeroId, int tLevel, int tQuality,bool bCanClick = false)
    {
        EquipDebrisFlag.gameObject.SetActive(false);
        HeroDebrisFlag.gameObject.SetActive(false);
        BorderSprite.gameObject.SetActive(false);
        FrameSprite.gameObject.SetActive(false);
        IconTexture.material = null;

        mBCanClick = bCanClick;
        mHeroMetadata = HeroDataStore.getDataByHeroID(tHeroId);

        IconTexture.mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, 0));

        int color;
        int border;
        Tools.getColorAndBorder(tQuality, out color, out border);
        
        FrameSprite.gameObject.SetActive(true);
        FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(color);
        BorderSprite.gameObject.SetActive(border != 0);
        BorderSprite.spriteName = NounMapper.GetIconBorderSprite(border);
        mItemInfoUIData = new ItemInfoUIData(1, tLevel, mHeroMetadata);
    }

    public void OnItemClick()
    {
        // Only the flag is checked here; the collider state after InitHeroIcon comes from the
        // previous InitItemIcon.
        if (mBCanClick)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgItemInfo, mItemInfoUIData);
        }
    }
}
