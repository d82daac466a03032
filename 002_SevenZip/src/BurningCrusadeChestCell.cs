/*
 * Shows one reward entry: the item's icon, its localized name from ItemDataStore metadata and its
 * count with an x prefix, for example x3.
 */
using UnityEngine;

public class BurningCrusadeChestCell : MonoBehaviour 
{
	public UILabel 	labelName;

	public UILabel	labelCount;

	public ItemIconNormal	itemIcon;

	#region method 

	public void configBurningCrusadeChestCell(int pItemID, int pItemCount)
	{
		ItemMetadata	tMetadata = ItemDataStore.getItemData(pItemID);

		itemIcon.InitItemIcon(pItemID, true);
		labelName.text 	= Localization.Get(tMetadata.itemNameID.ToString());
		labelCount.text 	= "x"+pItemCount;
	}

	#endregion
}
