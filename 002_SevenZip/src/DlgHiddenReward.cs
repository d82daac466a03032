/*
 * Fills up to four fixed icon-and-count slots from the ItemData list in args[0] and shows a
 * localized tip; entries past the fourth are not shown. A slot is activated only when the list
 * reaches it, so slots beyond the list length keep whatever active state they already had. Both
 * buttons shrink the window with a reversed TweenScale and close it once the tween finishes. The
 * close button also opens DlgGetReward with the same list, so the items are shown there.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 显示隐藏奖励面板
/// </summary>
public class DlgHiddenReward : UIWindow
{
    public TweenScale mTweenScale;
    public UILabel TipLabel;

    public UILabel Item1Count;
    public ItemIconNormal ItemIcon1;

    public UILabel Item2Count;
    public ItemIconNormal ItemIcon2;

    public UILabel Item3Count;
    public ItemIconNormal ItemIcon3;

    public UILabel Item4Count;
    public ItemIconNormal ItemIcon4;


    private List<ItemData> mShowList;

    protected override void OnOpen(params object[] args)
    {
        mShowList = (List<ItemData>)args[0];

        if (mShowList.Count > 0)
        {
            // The icon uses the itemID from the looked-up metadata, while the label shows the
            // entry's own itemCount; a count of 5 reads "x5".
            ItemMetadata tMeta = ItemDataStore.getItemData(mShowList[0].itemId);
            Item1Count.text = "x" + mShowList[0].itemCount;
            ItemIcon1.InitItemIcon(tMeta.itemID, true);
            Item1Count.gameObject.SetActive(true);
            ItemIcon1.gameObject.SetActive(true);
        }

        if (mShowList.Count > 1)
        {
            ItemMetadata tMeta = ItemDataStore.getItemData(mShowList[1].itemId);
            Item2Count.text = "x" + mShowList[1].itemCount;
            ItemIcon2.InitItemIcon(tMeta.itemID, true);
            Item2Count.gameObject.SetActive(true);
            ItemIcon2.gameObject.SetActive(true);
        }

        if (mShowList.Count > 2)
        {
            ItemMetadata tMeta = ItemDataStore.getItemData(mShowList[2].itemId);
            Item3Count.text = "x" + mShowList[2].itemCount;
            ItemIcon3.InitItemIcon(tMeta.itemID, true);
            Item3Count.gameObject.SetActive(true);
            ItemIcon3.gameObject.SetActive(true);
        }

        if (mShowList.Count > 3)
        {
            ItemMetadata tMeta = ItemDataStore.getItemData(mShowList[3].itemId);
            Item4Count.text = "x" + mShowList[3].itemCount;
            ItemIcon4.InitItemIcon(tMeta.itemID, true);
            Item4Count.gameObject.SetActive(true);
            ItemIcon4.gameObject.SetActive(true);
        }

        // The localization key is the promptwordsID of shop metadata entry 1, converted to a
        // string.
        TipLabel.text = Localization.Get(ShopClickDataStore.getShopMetaData(1).promptwordsID.ToString());
    }

    //关闭
    public void OnCloseButton()
    {
		mTweenScale.onFinished.Add(new EventDelegate(new EventDelegate.Callback(CloseWindow)));
		mTweenScale.PlayReverse();

        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, RewardDataType.ItemData, mShowList);
    }

    /// <summary>
    /// 关闭当前面板，打开获得奖励面板
    /// </summary>
    public void OnGainButton()
    {
		mTweenScale.onFinished.Add(new EventDelegate(new EventDelegate.Callback(CloseWindow)));
		mTweenScale.PlayReverse();
    }
}
