using SimpleJSON;
using UnityEngine;
using System;

/// <summary>
/// Renaming: updates the guild name and removes the rename cost item, using the cost for the
/// guild's current level from the table.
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
        // Only an item cost is taken from the bag; a cost of any other type is not deducted here.
        if(tResourceData.Type == ResourceType.Item)
        {
            BagItemData tItemData = new BagItemData();
            tItemData.itemId = tResourceData.Value1;
            tItemData.itemCount = tResourceData.Value2;
            BagData.RemoveItem(tItemData);
        }
    }
}
