/*
 * Draws one reward icon from either a TaskReward or a ResourceData, and both overloads follow the
 * same layout rules. Currency-like rewards show a "+" amount on a plain texture. Items and heroes
 * switch to the ItemIconNormal widget. Any other type shows an "x" count with a reward texture and
 * frame.
 */
using UnityEngine;

public class TaskRewardIcon : MonoBehaviour {

    public UITexture  IconTexture;
    public UILabel CountLabel;
    public ItemIconNormal itemIcon;
    public GameObject normalPart;
    public UISprite FrameSprite;

    public void InitIcon(TaskReward taskReward)
    {
        // Each call starts from the plain layout, so an icon reused from an earlier reward does
        // not keep the item widget showing.
        itemIcon.gameObject.SetActive(false);
        normalPart.SetActive(true);        
        switch(taskReward.SourceType)
        {
            case ResourceType.PlayerExp:
            case ResourceType.HeroExp:
            case ResourceType.Gold:
            case ResourceType.Diamond:
            case ResourceType.Energy:
            case ResourceType.Honour:
            case ResourceType.Contribution:
            case ResourceType.BattleFieldFeat:
            case ResourceType.VIPExp:
                // For amount-style rewards the frame sprite is hidden and the amount gets a plus
                // sign.
                CountLabel.text = "+" +  taskReward.Value.ToString();
                IconTexture.mainTexture = ResourceLoader.loadRewardIcon(taskReward.SourceType);
                FrameSprite.gameObject.SetActive(false);
                break;
            case ResourceType.Item:
                itemIcon.gameObject.SetActive(true);
                normalPart.SetActive(false);
               
                ItemMetadata itemMeta = ItemDataStore.getItemData(taskReward.Id);
                // An unknown item ID leaves the count label and item widget unfilled.
                if (itemMeta != null)
                {
					CountLabel.text = "x" + taskReward.Value.ToString();
                    itemIcon.InitItemIcon(taskReward.Id, false);
                }

                break;
            case ResourceType.Hero:
                itemIcon.gameObject.SetActive(true);
                normalPart.SetActive(false);
                
                HeroMetadata heroMeta = HeroDataStore.getDataByHeroID(taskReward.Id);
                if (heroMeta != null)
                {
					// A hero reward always shows a count of 1, and the reward's Value goes to
					// InitHeroIconWithColor as its third argument.
					CountLabel.text = "x" + (1).ToString();
                    itemIcon.InitHeroIconWithColor(taskReward.Id, 1, taskReward.Value, false);
                }
                break;

            default:
                CountLabel.text = "x" + taskReward.Value.ToString();
                IconTexture.mainTexture = ResourceLoader.loadRewardIcon(taskReward.SourceType);
                // The frame sprite name comes from NounMapper for 0.
                FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(0);
                break;
        }
    }
	/// <summary>
	/// Here Value1 is the amount for currency-like types and the item or hero ID otherwise. Value2
	/// is the count for items and other types, and the third hero argument for heroes.
	/// </summary>
	public void InitIcon(ResourceData data)
	{
		itemIcon.gameObject.SetActive(false);
		normalPart.SetActive(true);        
		switch(data.Type)
		{
		case ResourceType.PlayerExp:
		case ResourceType.HeroExp:
		case ResourceType.Gold:
		case ResourceType.Diamond:
		case ResourceType.Energy:
		case ResourceType.Honour:
		case ResourceType.Contribution:
		case ResourceType.BattleFieldFeat:
		case ResourceType.VIPExp:
			CountLabel.text = "+" +  data.Value1.ToString();
			IconTexture.mainTexture = ResourceLoader.loadRewardIcon(data.Type);
            FrameSprite.gameObject.SetActive(false);
			break;
		case ResourceType.Item:
			itemIcon.gameObject.SetActive(true);
			normalPart.SetActive(false);
			
			ItemMetadata itemMeta = ItemDataStore.getItemData(data.Value1);
			if (itemMeta != null)
			{
				CountLabel.text = "x" + data.Value2.ToString();
				itemIcon.InitItemIcon(data.Value1, false);
			}
			
			break;
		case ResourceType.Hero:
			itemIcon.gameObject.SetActive(true);
			normalPart.SetActive(false);
			
			HeroMetadata heroMeta = HeroDataStore.getDataByHeroID(data.Value1);
			if (heroMeta != null)
			{
				CountLabel.text = "x" + (1).ToString();
				itemIcon.InitHeroIconWithColor(data.Value1 , 1, data.Value2, false);
			}
			break;
			
		default:
			CountLabel.text = "x" + data.Value2.ToString();
			IconTexture.mainTexture = ResourceLoader.loadRewardIcon(data.Type);
			FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(0);
			break;
		}
	}
}
