/*
 * Applies a guild shop purchase: stores the reply and adds each earned item to the bag. It then
 * marks the goods as sold, refreshes player details and guild info, and shows the items in the
 * reward dialog.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class SocialityShopBuyHandler : BaseDataHandler
{
	public SocialityShopBuyHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        BuyItemData tBuyItemData = BuyItemData.parseBuySocialityItemData(pJsonNode);
        Singleton<DataManager>.Instance.setData<BuyItemData>(tBuyItemData);
        
        List<ItemData> tEarnItemList = new List<ItemData>();
        
        // Each earned bag item is added to the bag and copied into a plain ItemData for the reward
        // dialog, which takes ItemData entries.
        foreach (BagItemData tBagItemData in tBuyItemData.EarnItemList)
        {
            BagData.AddItem(tBagItemData);
            
            ItemData ItemData = new ItemData();
            ItemData.itemId = tBagItemData.itemId;
            ItemData.itemCount = tBagItemData.itemCount;
            tEarnItemList.Add(ItemData);
        }

        // The sold goods are identified by BuyItemData.CurrentBuyGoodsId, not by a field of this
        // reply.
        SocialityShopData.GoodsSellSuccess(BuyItemData.CurrentBuyGoodsId);
		
        // Player details and guild info are requested again, so costs paid in this purchase reload
        // from the server.
        PlayerDetailData.refreshPlayerDetailData();
        SocialityInfoData.RequestSocialityInfo();
        
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward,new object[]{ RewardDataType.ItemData, tEarnItemList });
    }
}
