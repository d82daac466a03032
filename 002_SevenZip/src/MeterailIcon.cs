/*
 * Shows one required material with its icon, color frame and owned/needed count, and returns
 * whether the bag holds enough; a click forwards the item id to OnClickEvent.
 */
using UnityEngine;

public class MeterailIcon : MonoBehaviour
{
	private int m_itemId;
    public UITexture IconSprite;
	public UISprite FrameSprite;
	public UILabel NumLabel;

	public EventWithOneArg<int> OnClickEvent;

    public bool Init(int itemId, int needCount)
    {
        ItemMetadata itemData = ItemDataStore.getItemData(itemId);

        m_itemId = itemId;
        IconSprite.mainTexture = ResourceLoader.loadItemIcon(itemData.itemIcon);
		FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName (itemData.colour);

        int curCount = BagData.GetItemCount(m_itemId);

        // The display caps at 999+, but the check below uses the real count: 1200 owned against 5
        // needed shows 999+/5 in green and returns true.
        string _cur = (curCount > 999) ? ("999+") : (curCount.ToString());
        NumLabel.text = string.Format("{0}/{1}", _cur, needCount);
        if (BagData.GetItemCount(m_itemId) < needCount)
        {
            NumLabel.text = Tools.ChangeColor(NumLabel.text, TextColor.Red);
            return false;
        }
        else
        {
            NumLabel.text = Tools.ChangeColor(NumLabel.text, TextColor.Green);   
        }
        return true;
    }

    public void OnClickItem ()
	{
		if (OnClickEvent != null)
			OnClickEvent (m_itemId);
	}
}
