/*
 * Renders one entry of a compose list. It looks up the item behind an ItemComposeMetadata, uses
 * the item type to choose which of the frame, mask and hero-icon widgets to show, and loads the
 * matching textures. The metadata is kept so that a click can report its ropsSynthesisID through
 * mClickEvent, so InitItemIcon must run before OnClickItem.
 */
using UnityEngine;

public class ComposeIconItem :MonoBehaviour{
	public UISprite FrameSprite;
	public UITexture IconTexture;
	public UISprite MaskSprite;
	public UITexture HeroIconTexture;
	
	private ItemComposeMetadata mItemComposeMetadata;
	
	public EventWithOneArg<int> mClickEvent;
	
	public void InitItemIcon(ItemComposeMetadata pItemMetadata)
	{
		mItemComposeMetadata = pItemMetadata;
		ItemMetadata itemData = ItemDataStore.getItemData(pItemMetadata.itemID);
		// The hero icon is hidden first, so only the one HeroDebris branch below turns it back on.
		// Types not listed in the switch keep the frame and mask as they were.
		HeroIconTexture.gameObject.SetActive(false);
		switch((ItemType)itemData.type)
		{
            case ItemType.HeroDebris:
                {
                    // For this one item ID, the hero texture comes from the first entry of
                    // compoundIDs, so that array must not be empty. IconTexture still shows the
                    // item's own framed icon.
                    if(itemData.itemID==20000207)
                    {
                        HeroIconTexture.gameObject.SetActive(true);
                        string itemicon = ItemDataStore.getItemData(pItemMetadata.compoundIDs[0]).itemIcon;
                        HeroIconTexture.mainTexture = ResourceLoader.loadHeroIcon(itemicon);
                        MaskSprite.gameObject.SetActive(false);
                        FrameSprite.gameObject.SetActive(true);
                        FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(itemData.colour);
                        IconTexture.mainTexture = ResourceLoader.loadItemIcon(itemData.itemIcon);
                    }else
                    {
                        // All other hero fragments show the item's icon as a hero portrait under
                        // the mask, with no frame.
                        MaskSprite.gameObject.SetActive(true);
                        FrameSprite.gameObject.SetActive(false);
                        IconTexture.mainTexture = ResourceLoader.loadHeroIcon(itemData.itemIcon);
                    }
                    
                    break;
                }
			// These types share one layout: a framed item icon, the mask hidden, and a frame
			// sprite chosen by the item's colour.
			case ItemType.Equip:	
			case ItemType.EquipPaper:
			case ItemType.HeroSoul:
			case ItemType.HeroUpgrade:
			case ItemType.SkillUpgrade:
			case ItemType.Expend:
				MaskSprite.gameObject.SetActive(false);
				FrameSprite.gameObject.SetActive(true);
				IconTexture.mainTexture = ResourceLoader.loadItemIcon(itemData.itemIcon);
				FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(itemData.colour);
				break;
		}
	}
	
	
	public void OnClickItem()
	{
		// Nothing is sent when no listener is attached.
		if (mClickEvent != null) {
			mClickEvent(mItemComposeMetadata.ropsSynthesisID);
		}
	}
}
