using SimpleJSON;
using UnityEngine;
using System;

/// <summary>
/// Renaming: updates the guild name and takes the rename cost item from the guild's assets, using
/// the cost for the guild's current level from the table.
/// </summary>
public class SocialityRenameHandler : BaseDataHandler
{
	public SocialityRenameHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityRenameData tSocialityRenameData = SocialityRenameData.parseData(pJsonNode);

        SocialityInfoData.getCurrent().guildName = tSocialityRenameData.mNewName;

        ResourceData tResourceData = ResourceData.FromString(SocialityUpgradeDataStore.getDataById(SocialityInfoData.getCurrent().level).changeNameItemCost);
        // Only an item cost is taken from the guild's assets; a cost of any other type is not
        // deducted here.
        if(tResourceData.Type == ResourceType.Item)
        {
            foreach (ResourceData tGoods in SocialityAssetsData.getCurrent().goodsList)
            {
                if (tGoods.Type == ResourceType.Item && tGoods.Value1 == tResourceData.Value1)
                {
                    tGoods.Value2 -= tResourceData.Value2;
                }
            }
        }
    }
}
