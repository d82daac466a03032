/*
 * Shows an item icon with its count as a plain number.
 */
using UnityEngine;

public class TreasuryItem : MonoBehaviour {

    public ItemIconNormal mItemIcon;
    public UILabel mCountLabel;

    public void InitItem(int tItemId , int tCount)
    {
        mItemIcon.InitItemIcon(tItemId);
        mCountLabel.text = tCount.ToString();
    }
}
