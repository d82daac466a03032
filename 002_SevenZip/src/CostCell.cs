/*
 * Shows one cost or reward entry in a cell, built from either a TaskReward or a ResourceData. Both
 * InitIcon overloads first reset the cell to the plain texture layout with a white count. They
 * then switch on the resource type. Currency and experience types show "x" plus the amount over a
 * loaded texture with the frame hidden. Item shows the owned count against the required amount
 * through the item icon widget, and Hero shows "x1" through the hero icon. The overloads differ
 * only in which fields give the id and the amounts.
 */
using UnityEngine;using System.Collections;using System.Collections.Generic;public class CostCell:MonoBehaviour{public UITexture IconTexture;public UILabel CountLabel;public ItemIconNormal itemIcon;public GameObject normalPart;public UISprite FrameSprite;
/// <summary>
/// Resetting first means a cell that was set up earlier for an item or hero goes back to the
/// texture layout with white text.
/// </summary>
public void InitIcon(TaskReward taskReward){itemIcon.gameObject.SetActive(false);normalPart.SetActive(true);CountLabel.color=Color.white;
switch(taskReward.SourceType){
    case ResourceType.PlayerExp:
    case ResourceType.HeroExp:
    case ResourceType.Honour:
    case ResourceType.Contribution:
    case ResourceType.BattleFieldFeat:
    case ResourceType.VIPExp:
        CountLabel.text="x"+taskReward.Value.ToString();
        IconTexture.mainTexture=ResourceLoader.loadRewardIcon(taskReward.SourceType);
        FrameSprite.gameObject.SetActive(false);
        break;
    case ResourceType.Gold:
    case ResourceType.Diamond:
    case ResourceType.Energy:
        CountLabel.text="x"+taskReward.Value.ToString();
        IconTexture.mainTexture=ResourceLoader.loadRewardIcon(taskReward.SourceType);
        FrameSprite.gameObject.SetActive(false);
        break;
    case ResourceType.Item:
        itemIcon.gameObject.SetActive(true);
        normalPart.SetActive(false);
        ItemMetadata itemMeta=ItemDataStore.getItemData(taskReward.Id);
        if(itemMeta!=null){
            int count=BagData.GetItemCount(taskReward.Id);
            // Shows owned/required and colours it by whether the requirement is met: owning 3 of 5
            // needed gives "3/5" in red, and owning 5 or more turns it green. If the metadata
            // lookup returns null, the item widget is active but nothing else is set.
            CountLabel.text=count+"/"+taskReward.Value.ToString();
            CountLabel.color=count>=taskReward.Value?Color.green:Color.red;
            itemIcon.InitItemIcon(taskReward.Id,true);
        }
        break;
    case ResourceType.Hero:
        itemIcon.gameObject.SetActive(true);
        normalPart.SetActive(false);
        HeroMetadata heroMeta=HeroDataStore.getDataByHeroID(taskReward.Id);
        if(heroMeta!=null){
            // A hero entry always reads "x1". The reward's Value goes to InitHeroIcon as its third
            // argument instead of being shown as a count.
            CountLabel.text="x"+1.ToString();
            itemIcon.InitHeroIcon(taskReward.Id,1,taskReward.Value,true);
        }
        break;
    default:
        CountLabel.text="x"+taskReward.Value.ToString();
        IconTexture.mainTexture=ResourceLoader.loadRewardIcon(taskReward.SourceType);
        // Unlike the listed currency and experience types, this case does not hide the frame; it
        // sets the frame sprite for index 0.
        FrameSprite.spriteName=NounMapper.GetIconFrameSpriteName(0);
        break;
}
}
/// <summary>
/// In this overload Value1 is the amount for currency and experience types, but it is the id for
/// Item and Hero. For those two, Value2 is the required count or the hero argument, and the default
/// case shows Value2 as its count.
/// </summary>
public void InitIcon(ResourceData data){itemIcon.gameObject.SetActive(false);normalPart.SetActive(true);CountLabel.color=Color.white;
switch(data.Type){
    case ResourceType.PlayerExp:
    case ResourceType.HeroExp:
    case ResourceType.Honour:
    case ResourceType.Contribution:
    case ResourceType.BattleFieldFeat:
    case ResourceType.VIPExp:
        CountLabel.text="x"+data.Value1.ToString();
        IconTexture.mainTexture=ResourceLoader.loadRewardIcon(data.Type);
        FrameSprite.gameObject.SetActive(false);
        break;
    case ResourceType.Gold:
    case ResourceType.Diamond:
    case ResourceType.Energy:
        CountLabel.text="x"+data.Value1.ToString();
        IconTexture.mainTexture=ResourceLoader.loadRewardIcon(data.Type);
        FrameSprite.gameObject.SetActive(false);
        break;
    case ResourceType.Item:
        itemIcon.gameObject.SetActive(true);
        normalPart.SetActive(false);
        ItemMetadata itemMeta=ItemDataStore.getItemData(data.Value1);
        if(itemMeta!=null){
            int count=BagData.GetItemCount(data.Value1);
            CountLabel.text=count+"/"+data.Value2.ToString();
            CountLabel.color=count>=data.Value2?Color.green:Color.red;
            itemIcon.InitItemIcon(data.Value1,true);
        }
        break;
    case ResourceType.Hero:
        itemIcon.gameObject.SetActive(true);
        normalPart.SetActive(false);
        HeroMetadata heroMeta=HeroDataStore.getDataByHeroID(data.Value1);
        if(heroMeta!=null){
            CountLabel.text="x"+1.ToString();
            itemIcon.InitHeroIcon(data.Value1,1,data.Value2,true);
        }
        break;
    default:
        CountLabel.text="x"+data.Value2.ToString();
        IconTexture.mainTexture=ResourceLoader.loadRewardIcon(data.Type);
        FrameSprite.spriteName=NounMapper.GetIconFrameSpriteName(0);
        break;
}
}
}
