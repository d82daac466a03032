/*
 * Shows one required material of a formula as its icon plus an owned/needed count, and reports the
 * material's item id when clicked so the panels can drill into it. Init returns whether the bag
 * holds enough, and FormulaItem combines that result across all materials.
 */
using UnityEngine;

public class ComposeMaterial : MonoBehaviour
{
	[SerializeField]
    private ItemIconNormal mItemIcon;
    
    [SerializeField]
	private UILabel Num;
	[HideInInspector]
	public EventWithOneArg<int> OnItemEvent;
	private int mItemId;
	
	public bool Init(int tItemId,int NeedCount)
	{
	    mItemId = tItemId;
		ItemMetadata itemData = ItemDataStore.getItemData(mItemId);
		if (mItemIcon != null)
		{
	    	mItemIcon.InitItemIcon(mItemId, false);
		}

		int itemCount = BagData.GetItemCount(mItemId);
		string numtext = string.Format("{0}/{1}", itemCount,NeedCount);
		// For example, owning 3 of 5 shows "3/5" in red, and owning 5 or more shows it in green.
		numtext = itemCount >= NeedCount ? Tools.ChangeColor(numtext, TextColor.Green) : Tools.ChangeColor(numtext,TextColor.Red);
		Num.text = numtext;
		
		return itemCount >= NeedCount;
	}
	
	public void OnItemClick()
	{
	    if (OnItemEvent != null)
	    {
	    	OnItemEvent(mItemId);
	   }
	}

}
