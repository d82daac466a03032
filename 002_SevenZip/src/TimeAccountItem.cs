/*
 * Fills one reward cell with the item's icon and count, and shows pointTip only when
 * HeroCardData.BCanEquip returns true for that id.
 */
using UnityEngine;

public class TimeAccountItem : MonoBehaviour
{
    [SerializeField]
    private ItemIconNormal itemIcon;
    [SerializeField]
    private UILabel labelCount;
    [SerializeField]
    private GameObject pointTip;

    public void configRewardCell(int pItemID, int pItemCount)
    {
        itemIcon.InitItemIcon(pItemID, true);
        labelCount.text = pItemCount.ToString();
        pointTip.SetActive(HeroCardData.BCanEquip(pItemID));
    } 
}
