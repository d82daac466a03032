/*
 * Builds and shows a quick-sell offer. configWithBagData collects the bag entries for four fixed
 * item ids, totals their sell value and formats a localized title. DlgQuickSell shows those goods
 * and that title. OK closes the dialog and raises sureEvent, leaving the selling to its
 * subscribers.
 */
using System;
using System.Collections.Generic;

public class DlgQuickSellConfig
{
    public List<BagItemData> goods;
    public int totalPrice;
    public string Title;

    /// <summary>
    /// Ids are checked in a fixed order and missing ones are skipped, so goods holds 0 to 4
    /// entries.
    /// </summary>
    public static DlgQuickSellConfig configWithBagData()
    {
        DlgQuickSellConfig config = new DlgQuickSellConfig();
        config.goods = new List<BagItemData>();

        BagItemData data = BagData.getBagItemData(20000271);
        if (data != null)
        {
            config.goods.Add(data);
        }

        data = BagData.getBagItemData(20000272);
        if (data != null)
        {
            config.goods.Add(data);
        }

        data = BagData.getBagItemData(20000273);
        if (data != null)
        {
            config.goods.Add(data);
        }

        data = BagData.getBagItemData(20000274);
        if (data != null)
        {
            config.goods.Add(data);
        }

        // Adds price × count for each entry. For example, 50×3 plus 20×2 gives 190. With no goods
        // the total stays 0.
        foreach (BagItemData one in config.goods)
        {
            int itemPrice = ItemDataStore.getItemData(one.itemId).price;
            config.totalPrice += (itemPrice * one.itemCount);
        }

        // The total fills the format argument of the localized Shop_SellMine string.
        config.Title = string.Format(Localization.Get("Shop_SellMine"), config.totalPrice);

        return config;
    }
}

public class DlgQuickSell : UINotice
{
    public TweenScale mTweenScale;

    public UIGrid goodsGrid;
    public UILabel TitleLabel;

    public List<ItemIconNormal> itemIcons;
    public List<UILabel> itemCountLabels;

    private DlgQuickSellConfig config;

    /// <summary>
    /// Raised only by OK, never by cancel or close.
    /// </summary>
    public event EventWithNoArgs sureEvent;

    protected override void OnOpen(params object[] args)
    {
        config = (DlgQuickSellConfig)args[0];

        for (int i = 0; i < itemIcons.Count; i++)
        {
            // Toggles the icon's parent, hiding the icon and its count together. Slots past the
            // goods count are hidden.
            itemIcons[i].transform.parent.gameObject.SetActive(i < config.goods.Count);
            if (i < config.goods.Count)
            {
                itemIcons[i].InitItemIcon(config.goods[i].itemId, true);
                itemCountLabels[i].text = "x" + config.goods[i].itemCount;
            }
        }

        goodsGrid.Reposition();

        TitleLabel.text = config.Title;
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    public void OnCloseWindow()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    public void OnClickOKButton() 
    {
        // The close tween starts before sureEvent fires, so handlers run while the dialog is still
        // closing.
        OnCloseWindow();
        if (sureEvent != null)
            sureEvent.Invoke();
    }

    public void OnClickCancelButton()
    {
        OnCloseWindow();
    }
}
