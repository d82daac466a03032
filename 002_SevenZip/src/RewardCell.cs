/*
 * Reward slot that shows an item icon and its count, plus a tip dot when HeroCardData.BCanEquip
 * returns true. The icon is created in Awake, so configRewardCell must run after it.
 */
using UnityEngine;

public class RewardCell : MonoNotifier
{
    [SerializeField]
    private UILabel labelCount;
    [SerializeField]
    private GameObject pointTip;

    private ItemIconNormal itemIcon;

    void Awake()
    {
        itemIcon = ResourceLoader.AddNormalItem(transform, 0.85f);
    }

    public void configRewardCell(int pItemID, int pItemCount)
    {
        ItemMetadata tItemData = ItemDataStore.getItemData(pItemID);

        itemIcon.InitItemIcon(pItemID, true);
        labelCount.text = pItemCount.ToString();

        pointTip.SetActive(HeroCardData.BCanEquip(pItemID));
    }
}
