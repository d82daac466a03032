/*
 * Fills a reward row with a name, count and picture, taken from either an ItemData or a
 * ResourceData. The row has two visual parts that are toggled against each other: itemIcon for
 * items and heroes, and normalPart (IconTexture plus FrameSprite) for plain resources. Each
 * InitItem sets the visibility of both parts first, so a reused row shows only the part that
 * matches the new data.
 */
using UnityEngine;

public class RewardItem :MonoBehaviour {

	public UILabel NameLabel;
	public UITexture IconTexture;
	public UILabel CountLabel;
	public ItemIconNormal itemIcon;
	public GameObject normalPart;
	public UISprite FrameSprite;
	
	/// <summary>
	/// Looks up metadata by itemId for the localized name and shows itemCount. The icon is drawn
	/// with false as its second argument, unlike the true used for resource items below.
	/// </summary>
	public void InitItem(ItemData data)
	{
		ItemMetadata metadata = ItemDataStore.getItemData(data.itemId);
        itemIcon.gameObject.SetActive(true);
		normalPart.SetActive(false);
		NameLabel.text = Localization.Get(metadata.itemNameID.ToString());
		CountLabel.text = data.itemCount.ToString();

		itemIcon.InitItemIcon(data.itemId,false);
	}
	
	/// <summary>
	/// Starts in plain-resource mode, and the Item and Hero cases switch back to itemIcon. Each
	/// plain case sets a localized name key, a texture name, the amount from Value1 and a frame
	/// colour.
	/// </summary>
	public void InitItem(ResourceData data)
	{
        itemIcon.gameObject.SetActive(false);
		normalPart.SetActive(true);
		switch (data.Type)
		{
		case ResourceType.PlayerExp:
			NameLabel.text = Localization.Get("PlayerExp");
			IconTexture.mainTexture = ResourceLoader.loadTaskIcon("icon_90100003");
			CountLabel.text = data.Value1.ToString();
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
		case ResourceType.VIPExp:
			NameLabel.text = Localization.Get("VIPExp");
			IconTexture.mainTexture =  ResourceLoader.loadTaskIcon("icon_90100010");
			CountLabel.text = data.Value1.ToString();
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
		case ResourceType.HeroExp:
			NameLabel.text = Localization.Get("HeroExp");
			IconTexture.mainTexture = ResourceLoader.loadTaskIcon("icon_90100003");
			CountLabel.text = data.Value1.ToString();
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
		case ResourceType.Gold:
			NameLabel.text = Localization.Get("Coin");
			IconTexture.mainTexture = ResourceLoader.loadTaskIcon("icon_90100006");
			CountLabel.text = data.Value1.ToString();
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.GREEN);
			break;
		case ResourceType.Diamond:
			NameLabel.text = Localization.Get("Diamond");
			IconTexture.mainTexture = ResourceLoader.loadTaskIcon("icon_90100007");
			CountLabel.text = data.Value1.ToString();
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
		case ResourceType.Energy:
			NameLabel.text = Localization.Get("Energy");
			IconTexture.mainTexture =  ResourceLoader.loadTaskIcon("icon_90100008");
			CountLabel.text = data.Value1.ToString();
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.RED);
			break;
		case ResourceType.Honour:
			NameLabel.text = Localization.Get("Honour");
			IconTexture.mainTexture = ResourceLoader.loadTaskIcon("icon_90100003");
			CountLabel.text = data.Value1.ToString();
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
		case ResourceType.Contribution:
			NameLabel.text = Localization.Get("GroupContribute");
			IconTexture.mainTexture =  ResourceLoader.loadTaskIcon("icon_90100015");
			CountLabel.text = data.Value1.ToString();
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
		case ResourceType.BattleFieldFeat:
			NameLabel.text = Localization.Get("BattleFieldFeat");
			IconTexture.mainTexture =  ResourceLoader.loadTaskIcon("icon_90100003");
			CountLabel.text = data.Value1.ToString();
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
		// Value1 is the item id and Value2 the count. When no metadata matches, the parts are
		// already switched but the texts keep their old values.
		case ResourceType.Item:
            itemIcon.gameObject.SetActive(true);
			normalPart.SetActive(false);
			ItemMetadata metadata = ItemDataStore.getItemData((int)data.Value1);
			if (metadata!=null)
			{
				NameLabel.text = Localization.Get(metadata.itemNameID.ToString());
				CountLabel.text = data.Value2.ToString();
				itemIcon.InitItemIcon((int)data.Value1, true);
			}
			break;
		// Value1 is the hero id and Value2 goes to InitHeroIconWithColor. The name comes from
		// avatar index 0 and the count is fixed at 1.
		case ResourceType.Hero:
            itemIcon.gameObject.SetActive(true);
			normalPart.SetActive(false);
			HeroMetadata heroMetadata = HeroDataStore.getDataByHeroID((int)data.Value1);
			if (heroMetadata!=null)
			{
				NameLabel.text = HeroDataStore.getNameOfAvatarIndex(heroMetadata,0);
				CountLabel.text = 1.ToString();
                itemIcon.InitHeroIconWithColor((int)data.Value1, 1, (int)data.Value2, false);
			}
			break;
		}
	}
}
