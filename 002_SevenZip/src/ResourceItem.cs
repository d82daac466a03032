/*
 * Fills one resource cell. For each ResourceType it writes the amount into CountLabel and picks an
 * icon texture and frame colour; items and heroes are drawn through itemIcon instead. Types
 * missing from the switch leave the widgets as they were, apart from the border.
 */
using UnityEngine;

public class ResourceItem :MonoBehaviour {

	public ItemIconNormal itemIcon;

	public UILabel CountLabel;
	public UITexture IconTexture;
	public UISprite FrameSprite;

    public UISprite BorderSprite;
	public void InitItem(ResourceData data)
	{
        // The border is hidden first so a reused cell does not keep a hero border from an earlier
        // call; only the Hero case turns it back on.
        BorderSprite.gameObject.SetActive(false);
		switch (data.Type)
		{
		// For plain resources Value1 is the amount shown, and several types share one icon and
		// frame.
		case ResourceType.PlayerExp:
			CountLabel.text = data.Value1.ToString();
			IconTexture.mainTexture =  ResourceLoader.loadTaskIcon("icon_90100003");
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
		case ResourceType.HeroExp:
			CountLabel.text = data.Value1.ToString();
			IconTexture.mainTexture = ResourceLoader.loadTaskIcon("icon_90100003");
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
		case ResourceType.Gold:
			CountLabel.text = data.Value1.ToString();
			IconTexture.mainTexture =  ResourceLoader.loadTaskIcon("icon_90100006");
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.GREEN);
			break;
		case ResourceType.Diamond:
			CountLabel.text = data.Value1.ToString();
			IconTexture.mainTexture = ResourceLoader.loadTaskIcon("icon_90100007");
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
		case ResourceType.Energy:
			CountLabel.text = data.Value1.ToString();
			IconTexture.mainTexture =  ResourceLoader.loadTaskIcon("icon_90100008");
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.RED);
			break;
		case ResourceType.Honour:
			CountLabel.text = data.Value1.ToString();
			IconTexture.mainTexture =  ResourceLoader.loadTaskIcon("icon_90100003");
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
			
		case ResourceType.Contribution:
			CountLabel.text = data.Value1.ToString();
			IconTexture.mainTexture =  ResourceLoader.loadTaskIcon("icon_90100015");
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
		case ResourceType.BattleFieldFeat:
			CountLabel.text = data.Value1.ToString();
			IconTexture.mainTexture =  ResourceLoader.loadTaskIcon("icon_90100003");
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
			
		case ResourceType.VIPExp:
			CountLabel.text = data.Value1.ToString();
			IconTexture.mainTexture =  ResourceLoader.loadTaskIcon("icon_90100010");
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(IconFrameType.BLUE);
			break;
		// Value1 is the item id and Value2 the count. An id with no metadata leaves the label and
		// icon unchanged.
		case ResourceType.Item:
			ItemMetadata metadata = ItemDataStore.getItemData((int)data.Value1);
			if (metadata!=null)
			{
				CountLabel.text = data.Value2.ToString();
				itemIcon.InitItemIcon((int)data.Value1, true);
			}
			break;
        // Value1 is the hero id and the count is always 1. Value2 becomes the third argument of
        // InitHeroIconWithColor.
        case ResourceType.Hero:
            BorderSprite.gameObject.SetActive(true);
            HeroMetadata heroMetadata = HeroDataStore.getDataByHeroID((int)data.Value1);
			if (heroMetadata!=null)
			{
				CountLabel.text = 1.ToString();
                itemIcon.InitHeroIconWithColor((int)data.Value1, 1, (int)data.Value2, false);
			}
			break;
		}
	}
}
