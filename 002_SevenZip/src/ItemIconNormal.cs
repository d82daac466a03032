/*
 * Renders one icon slot that stands for an item, a hero or a package, and opens a detail window
 * when clicked. Each init method records whether clicks are allowed and builds the data the window
 * receives. The item and hero inits fill mItemInfoUIData and clear mDlgPkgUIData, while
 * InitPackage does the reverse. OnItemClick opens the item info window when mItemInfoUIData is
 * present with type 0 or 1, and the package window otherwise. SetCanClick and SetMaskSprite change
 * state after an init without reloading any textures.
 */
using UnityEngine;

public class ItemIconNormal : MonoBehaviour
{
    public UISprite FrameSprite;
    public UITexture IconTexture;
    public UISprite MaskSprite;
    public UISprite BorderSprite;
    public BoxCollider mBoxCollider;

    private ItemMetadata mItemMetadata;
    private HeroMetadata mHeroMetadata;

    /// <summary>
    /// Checked by OnItemClick and set by every init method and by SetCanClick.
    /// </summary>
    private bool mBCanClick;

    /// <summary>
    /// Type 0 marks item data and type 1 hero data, as built by the init methods; it is null after
    /// InitPackage.
    /// </summary>
    private ItemInfoUIData mItemInfoUIData;

    private DlgPkgUIData mDlgPkgUIData;

    //物品
    public void InitItemIcon(int ItemID,bool bCanClick = false)
    {
        // Clickability defaults to off for items; the collider is only synced to it at the end,
        // after the metadata lookup has succeeded.
        mBCanClick = bCanClick;
        mItemMetadata = ItemDataStore.getItemData(ItemID);

        // The border is only used for heroes, so it is hidden for every item. The mask name is
        // reset because the FashionDebris case changes it, and a reused icon would otherwise keep
        // that sprite.
        BorderSprite.gameObject.SetActive(false);

        //默认英雄碎片
        MaskSprite.spriteName = "heroDebrisMaskBG";

        // An unknown id returns here, leaving the texture, frame, collider state and click data
        // from any earlier init in place.
        if (null == mItemMetadata)
        {
            return;
        }
        // Types not listed below change nothing visual beyond the resets above, but still get
        // click data and the collider update.
        switch (mItemMetadata.type)
        {
            case (int)ItemType.HeroDebris:
                // Item 20000207 is typed as a hero fragment but drawn like a plain item, with the
                // item icon loader and no mask.
                if (mItemMetadata.itemID == 20000207)
                {
                    MaskSprite.gameObject.SetActive(false);
                    FrameSprite.gameObject.SetActive(true);
                    FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(mItemMetadata.colour);
                    IconTexture.mainTexture = ResourceLoader.loadItemIcon(mItemMetadata.itemIcon);
                }
                else
                {
                    // Other hero fragments use the hero portrait with the mask overlay shown on
                    // top.
                    MaskSprite.gameObject.SetActive(true);
                    FrameSprite.gameObject.SetActive(true);
                    FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(mItemMetadata.colour);
                    IconTexture.mainTexture = ResourceLoader.loadHeroIcon(mItemMetadata.itemIcon);
                }
                break;
            case (int)ItemType.Equip:
            case (int)ItemType.EquipPaper:
            case (int)ItemType.HeroSoul:
            case (int)ItemType.HeroUpgrade:
            case (int)ItemType.SkillUpgrade:
            case (int)ItemType.Expend:
                MaskSprite.gameObject.SetActive(false);
                FrameSprite.gameObject.SetActive(true);
                FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(mItemMetadata.colour);
                IconTexture.mainTexture = ResourceLoader.loadItemIcon(mItemMetadata.itemIcon);
                break;
            // Equipment fragments keep the item icon but add the mask overlay.
            case (int)ItemType.EquipDebris:
            case (int)ItemType.EquipPaperDebris:
                MaskSprite.gameObject.SetActive(true);
                FrameSprite.gameObject.SetActive(true);
                FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(mItemMetadata.colour);
                IconTexture.mainTexture = ResourceLoader.loadItemIcon(mItemMetadata.itemIcon);
                break;
            case (int)ItemType.Fashion:
                MaskSprite.gameObject.SetActive(false);
                FrameSprite.gameObject.SetActive(true);
                FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(mItemMetadata.colour);
                IconTexture.mainTexture = ResourceLoader.loadHeroIcon(mItemMetadata.itemIcon);
                break;
            // Fashion fragments switch the mask to its own sprite and load their icon through the
            // hero icon loader.
            case (int)ItemType.FashionDebris:
                MaskSprite.spriteName = "FashionMaskBG";
                MaskSprite.gameObject.SetActive(true);
                FrameSprite.gameObject.SetActive(true);
                FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(mItemMetadata.colour);
                IconTexture.mainTexture = ResourceLoader.loadHeroIcon(mItemMetadata.itemIcon);
                break;
        }

        if (mBoxCollider != null)
        {
            mBoxCollider.enabled = bCanClick;
        }

        // Type 0 makes OnItemClick open the item info window; the package data is cleared so a
        // previous InitPackage does not take over the click.
        mItemInfoUIData = new ItemInfoUIData(0,mItemMetadata);
        mDlgPkgUIData = null;
    }

    //英雄
    public void InitHeroIcon(int tHeroId, int tLevel, int tQuality ,bool bCanClick = false)
    {
        mBCanClick = bCanClick;
        mHeroMetadata = HeroDataStore.getDataByHeroID(tHeroId);

        // Heroes never show the mask.
        MaskSprite.gameObject.SetActive(false);
        FrameSprite.gameObject.SetActive(true);

        IconTexture.mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, 0));

        int color;
        int border;
        // The quality is split into a frame colour and a border index; border 0 hides the border
        // sprite.
        Tools.getColorAndBorder(tQuality, out color, out border);

        FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(color);
        BorderSprite.spriteName = NounMapper.GetIconBorderSprite(border);
        BorderSprite.gameObject.SetActive(border != 0);
        // Type 1 carries the level so the info window can present a hero instead of an item.
        mItemInfoUIData = new ItemInfoUIData(1, tLevel, mHeroMetadata);

        mDlgPkgUIData = null;
    }

    //英雄
    public void InitHeroIconWithColor(int tHeroId, int tLevel, int pColor,bool bCanClick = false)
    {
        // Same as InitHeroIcon, but the frame colour is passed in directly and no border is shown.
        // Neither hero method touches mBoxCollider, so it keeps the state from an earlier
        // InitItemIcon or from the prefab.
        mBCanClick = bCanClick;
        mHeroMetadata = HeroDataStore.getDataByHeroID(tHeroId);

        MaskSprite.gameObject.SetActive(false);
        FrameSprite.gameObject.SetActive(true);

        IconTexture.mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, 0));

        FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(pColor);
        BorderSprite.gameObject.SetActive(false);
        mItemInfoUIData = new ItemInfoUIData(1, tLevel, mHeroMetadata);

        mDlgPkgUIData = null;
    }

    //礼包
    public void InitPackage(int tPackageId, bool bCanClick = true)
    {
        // Only the click data changes here; the sprites, texture and collider stay as they were,
        // and clicks default to allowed.
        mBCanClick = bCanClick;

        mDlgPkgUIData = new DlgPkgUIData(tPackageId);
        mItemInfoUIData = null;


    }

    public void OnItemClick()
    {
        if(mBCanClick)
        {
            // Any other case, including after InitPackage, opens the package window with
            // mDlgPkgUIData.
            if (mItemInfoUIData != null && (mItemInfoUIData.Type == 0 || mItemInfoUIData.Type == 1))
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgItemInfo,mItemInfoUIData);
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgPkgInfo, mDlgPkgUIData);
            }
        }     
    }

    /// <summary>
    /// Only the flag changes; the collider keeps whatever InitItemIcon set.
    /// </summary>
    public void SetCanClick(bool bCanClick)
    {
        mBCanClick = bCanClick;

    }

    public void SetMaskSprite(bool bShow)
    {
        MaskSprite.gameObject.SetActive(bShow);
    }
}
