/*
 * Lists one bag item as enchant material and tracks how many of it are selected. Clicks, and held
 * add or delete presses, send the item id with plus or minus its sagecraft exp through
 * ClickItemEvent or DeleteEvent. The owner then passes the new count back through SetLabelValue,
 * which updates the label and the delete button. InitItem has to run first, because the other
 * methods read the metadata and bag data it stores.
 */
using UnityEngine;
public class EnchantItem:MonoBehaviour{
    public UILabel CountLabel;
    public ItemIconNormal ItemIcon;
    public GameObject DeleteButton;
    public EventWithTwoArgs<int, int> ClickItemEvent;
    public EventWithTwoArgs<int, int> DeleteEvent;
    public PressEvent mDeletePressEvent;
    public PressEvent mAddPressEvent;
    private ItemMetadata mMetadata;
    private BagItemData mBagItemData;
    private int mSelectCount;
    private void Awake(){
        // Each press tick calls the same handler as a single click, so holding a button adds or
        // removes repeatedly.
        mAddPressEvent.tickEvent=(new EventWithOneArg<int>(OnAddTickHandle));
        mDeletePressEvent.tickEvent=(new EventWithOneArg<int>(OnDeleteTickHandle));
    }
    public void InitItem(BagItemData item){
        mMetadata=ItemDataStore.getItemData(item.itemId);
        mBagItemData=item;
        mSelectCount=0;
        ItemIcon.InitItemIcon(item.itemId,false);
        CountLabel.text=string.Format("{0}",mBagItemData.itemCount);
        // A stack with no items destroys this object here, whereas Reset only deactivates it.
        if(mBagItemData.itemCount<=0)Destroy(gameObject);
        DeleteButton.gameObject.SetActive(false);
    }
    public void Reset(){mSelectCount=0;ItemIcon.InitItemIcon(mMetadata.itemID,false);CountLabel.text=string.Format("{0}",mBagItemData.itemCount);if(mBagItemData.itemCount<=0)gameObject.SetActive(false);DeleteButton.gameObject.SetActive(false);}
    /// <summary>
    /// Nothing is sent once the whole stack is selected, so the selection cannot exceed the owned
    /// count.
    /// </summary>
    public void OnClickItem(){if(ClickItemEvent!=null){if(mSelectCount==mBagItemData.itemCount) return;ClickItemEvent(mBagItemData.itemId,mMetadata.sagecraftEXP);}}
    /// <summary>
    /// Floating text appears only for a change of exactly one: going from 2 to 3 shows "+exp" in
    /// green, while a jump of two or more shows nothing. At zero, the held delete press is released
    /// so its ticks stop.
    /// </summary>
    public void SetLabelValue(int selectCount){if(selectCount==mSelectCount+1){JumpText.showText2D(gameObject,"+"+mMetadata.sagecraftEXP,Color.green);}else if(selectCount==mSelectCount-1){JumpText.showText2D(gameObject,"-"+mMetadata.sagecraftEXP,Color.red);}mSelectCount=selectCount;if(mSelectCount==0){mDeletePressEvent.OnReleaseHandle();DeleteButton.gameObject.SetActive(false);CountLabel.text=mBagItemData.itemCount.ToString();}else if(mSelectCount>0){DeleteButton.gameObject.SetActive(true);CountLabel.text=mSelectCount.ToString()+"/"+mBagItemData.itemCount;}}
    public void OnDeleteButton(){if(DeleteEvent!=null){DeleteEvent(mBagItemData.itemId,-mMetadata.sagecraftEXP);}}
    /// <summary>
    /// The tick argument is unused, and its name shadows the field.
    /// </summary>
    private void OnAddTickHandle(int mSelectCount){OnClickItem();}
    private void OnDeleteTickHandle(int mSelectCount){OnDeleteButton();}
}
