/// <summary>
/// Shows an item's count and a pointTip marker when HeroCardData.BCanEquip returns true; the
/// ItemIconNormal is created on the first SetItem with 0.8f and a UIDragScrollView, then reused.
/// </summary>
public class UISweptItem : UnityEngine.MonoBehaviour {

    public UnityEngine.GameObject pointTip;//红点
    public UILabel countLabel;
    ItemIconNormal ItemIcon;

    public void SetItem(int itemId, int itemCount) {
        countLabel.text = itemCount.ToString();

        pointTip.SetActive(HeroCardData.BCanEquip(itemId));

        if (ItemIcon == null) {
            ItemIcon = ResourceLoader.AddNormalItem(transform, 0.8f);
            ItemIcon.gameObject.AddComponent<UIDragScrollView>();
        }
        ItemIcon.InitItemIcon(itemId, true);
    }

}
