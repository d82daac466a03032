/*
 * Chooses how many of one bag item to sell. setData resets the counter to 1 and shows the unit
 * price. The plus, minus, max and typed inputs change sellCounter within 1 and the owned count,
 * and UpdateUI shows the counter and the total. SellEvent sends the sale request and plays a
 * sound.
 */
using UnityEngine;

public class UIBagSellPanel : MonoBehaviour
{
    private BagItemData data;
    public UILabel price;
    public UILabel sellTotalPrice;
    public UIInput inputField;
    public int sellCounter;
    private ItemMetadata metadata;

    public void setData(BagItemData itemData)
    {
        this.data = itemData;
        if (this.data != null)
        {
            this.sellCounter = 1;
            this.metadata = ItemDataStore.getItemData(this.data.itemId);
            this.price.text = string.Format(Localization.Get("BagTextFormatSellPriceSingle"), Tools.ChangeColor(metadata.price.ToString(), TextColor.Green));
            UpdateUI();
        }
    }

    public void UpdateUI()
    {
        this.inputField.value = string.Format("{0}", this.sellCounter);
        // The total is the counter times the unit price, for example 4 × 25 = 100.
        this.sellTotalPrice.text = string.Format(Localization.Get("BagTextFormatSellPriceTotal"), Tools.ChangeColor((this.sellCounter * this.metadata.price).ToString(), TextColor.Green));
    }

    public void SellEvent()
    {
        BagData.RequestSellBagItem(this.data.itemId, sellCounter);
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.SellItem);
    }
    public void AddEvent()
    {
        // The plus step stops at the owned count, and the minus step below stops at 1.
        if (this.sellCounter < this.data.itemCount)
        {
            this.sellCounter++;
            UpdateUI();
        }
    }
    public void RemoveEvent()
    {
        if (this.sellCounter > 1)
        {
            this.sellCounter--;
            UpdateUI();
        }
    }

    public void MaxCountEvent()
    {
        this.sellCounter = this.data.itemCount;
        UpdateUI();
    }

    public void OnInputSubmit()
    {
        int tempSellCounter = 0;
        if (int.TryParse(this.inputField.value, out tempSellCounter))
        {
            // A parsed number is clamped to the range from 1 to the owned count, so 99 with 12
            // owned becomes 12. Text that does not parse keeps the old counter, and UpdateUI
            // writes it back into the field.
            this.sellCounter = Mathf.Clamp(tempSellCounter, 1, this.data.itemCount);
        }
        UpdateUI();
    }
}
