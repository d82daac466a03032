/*
 * A single bag slot that BagPanel fills and reuses. SetData shows the icon and count and hides the
 * slot at a zero count. OnClickEvent passes the cell to the click delegate that BagPanel assigns.
 */
using UnityEngine;

public class UIBagItemCell : ListCell
{
    public UILabel CountLabel;
    public ItemIconNormal ItemIconNormal;
    public BagItemData data;
    public OnClick click;
    public void OnClickEvent()
    {
        if (click != null)
        {
            click(this);
        }
    }
    /// <summary>
    /// The cell listens for item updates only while active, so hidden pooled cells ignore them.
    /// </summary>
    private void OnEnable()
    {
        AddEventHandler(BagDataEvent.BagDataEventBagItemUpdate.ToString(), UpdateItem);
    }

    private void OnDisable()
    {
        RemoveEventHandler(BagDataEvent.BagDataEventBagItemUpdate.ToString(), UpdateItem);
    }
    public void UpdateItem(params object[] objs)
    {
        // The cell reacts only when the update names this exact item object. A count that has
        // dropped to zero is left for BagPanel's rebuild.
        if (objs.Length > 0 && objs[0] == data)
        {
            if (data.itemCount > 0)
                SetData(data);
        }
    }
    public void SetData(BagItemData item)
    {
        ItemMetadata metadata = ItemDataStore.getItemData(item.itemId);
        this.data = (BagItemData)item;
        this.ItemIconNormal.InitItemIcon(item.itemId, false);
        this.CountLabel.text = string.Format("{0}",item.itemCount);
		// A zero or negative count hides the cell, which also removes its update handler through
		// OnDisable.
		if (item.itemCount <= 0)
		{
			gameObject.SetActive(false);
		}
    }


    public delegate void OnClick(UIBagItemCell cell);
}
