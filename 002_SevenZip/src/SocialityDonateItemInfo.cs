/*
 * Fills an info panel for a bag item: icon, localized name and description, and the owned count
 * formatted with the OwnPieces text.
 */
using UnityEngine;

public class SocialityDonateItemInfo : MonoBehaviour {

	public ItemIconNormal mIcon;
	public UILabel mName;
	public UILabel mDesc;
	public UILabel mCount;

	public void Init(BagItemData mItemData)
	{
		mIcon.InitItemIcon(mItemData.itemId);

		ItemMetadata mInfo = ItemDataStore.getItemData(mItemData.itemId);

		mName.text = Localization.Get(mInfo.itemNameID.ToString());

		mDesc.text = Localization.Get(mInfo.itemDescriptionID.ToString());

        mCount.text = string.Format(Localization.Get("OwnPieces"), mItemData.itemCount);
	}
}
