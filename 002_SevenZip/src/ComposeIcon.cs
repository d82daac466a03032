/*
 * Shows one composition material as its item icon and an "owned/needed" count, coloured green when
 * the bag holds enough and red otherwise. A click reports the stored item id through OnItemEvent,
 * which EquipmentComposePanel uses to step one depth deeper into that material.
 */
using UnityEngine;

public class ComposeIcon:MonoBehaviour
{
    public ItemIconNormal mItemIcon;
    public UILabel Num;
    public EventWithOneArg<int> OnItemEvent;
    private int m_equipId;

    void Awake()
    {
        mItemIcon = ResourceLoader.AddNormalItem(transform, 0.7f);
    }


    public void Init(int EquipId, int NeedCount)
    {
        if (mItemIcon != null)
        {
            mItemIcon.InitItemIcon(EquipId, false);
        }

        ItemMetadata data = ItemDataStore.getItemData(EquipId);
        m_equipId = EquipId;
        int bagCount = BagData.GetItemCount(m_equipId);
        string strCount = string.Format("{0}/{1}", bagCount, NeedCount);
        // For example, 3 owned against 5 needed shows "3/5" in red, and 5 owned shows "5/5" in
        // green.
        strCount = bagCount >= NeedCount ? Tools.ChangeColor(strCount, TextColor.Green) : Tools.ChangeColor(strCount, TextColor.Red);
        Num.text = strCount;
    }

    public void OnItemClick()
    {
        if (OnItemEvent != null)
        {
            OnItemEvent.Invoke(m_equipId);
        }
    }
}
