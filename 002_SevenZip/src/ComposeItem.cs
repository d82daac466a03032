/*
 * Shows one composable item in the list: icon, name and description come from the item's metadata,
 * and a click reports the item id through ClickEvent. If no metadata exists for the id, the icon
 * and labels keep whatever they showed before.
 */
using UnityEngine;

public class ComposeItem : MonoBehaviour
{
	public ItemIconNormal mItemIcon;
    public UILabel NameLabel;
    public UILabel DesLabel;
    public EventWithOneArg<int> ClickEvent;
    private int mItemId;

    public void Init(int pItemId)
    {
        mItemId = pItemId;
        ItemMetadata data = ItemDataStore.getItemData(pItemId);
        if (data != null)
        {
        	mItemIcon.InitItemIcon(pItemId, false);
            NameLabel.text = Localization.Get(data.itemNameID.ToString());
			DesLabel.text = Localization.Get(data.itemDescriptionID.ToString());
        }
    }

    public void OnClickItem()
    {
        if (ClickEvent != null)
        {
            ClickEvent(mItemId);
        }
    }
}
