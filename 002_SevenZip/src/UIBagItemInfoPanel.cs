/*
 * Detail view for the selected bag item, with an info part and a sell part. SetData fills the
 * icon, name, owned count, equipment stats or plain description, and price, and hands the same
 * item to sellPanel. SellEvent swaps to the sell part and BackEvent swaps back. While enabled, the
 * view redraws on updates for the item it shows.
 */
using System;
using UnityEngine;

public class UIBagItemInfoPanel : MonoNotifier
{
    public GameObject equipPart;
    public GameObject otherPart;
    public ItemIconNormal Icon;
    public UILabel name;
    public UILabel count;
    public UILabel equipInfo;
    public UILabel description;
    public UILabel description_Other;
    public UILabel price;
    public UIButton sellButton;
    public GameObject infoPanel;
    public GameObject equipInfoPanel;
    public UIBagSellPanel sellPanel;
    private BagItemData data;

    public void SellEvent()
    {
        infoPanel.SetActive(false);

        sellPanel.setData(this.data);
        sellPanel.gameObject.SetActive(true);
    }
    private void OnEnable()
    {
        AddEventHandler(BagDataEvent.BagDataEventBagItemUpdate.ToString(), UpdateItem);
    }

    private void OnDisable()
    {
        RemoveEventHandler(BagDataEvent.BagDataEventBagItemUpdate.ToString(), UpdateItem);
    }

    public void OnChooseHero(int heroId)
    {
        // Requests using one of the shown item on the chosen hero.
        UseHeroItemData.RequestUseBagItemForHero(this.data.itemId, heroId, 1);
    }
    public void BackEvent()
    {
        infoPanel.SetActive(true);
        sellPanel.gameObject.SetActive(false);
    }
    public void SetData(BagItemData item)
    {
        ItemMetadata metadata = ItemDataStore.getItemData(item.itemId);
        this.data = item;
        this.sellButton.gameObject.SetActive(metadata.price > 0);
        // An item with no price has its sell button hidden, and the info part is forced back on in
        // case the sell part was open.
        if (metadata.price <= 0)
        {
            this.BackEvent();
        }
        this.Icon.InitItemIcon(metadata.itemID, false);
        this.name.text = Localization.Get(metadata.itemNameID.ToString());
        // The same text is used either way. The count is green above zero and red otherwise.
        this.count.text = item.itemCount > 0 ? string.Format(Localization.Get("OwnPieces"), Tools.ChangeColor(item.itemCount.ToString(), TextColor.Green)) : string.Format(Localization.Get("OwnPieces"), Tools.ChangeColor(item.itemCount.ToString(), TextColor.Red));

        if (metadata.type == (int)BagItemType.HeroEquip)
        {
            this.equipPart.SetActive(true);
            this.otherPart.SetActive(false);
            string info = string.Empty;
            // Builds one line per attribute, the name followed by the value, reading ids and
            // numbers in pairs by index. TrimEnd drops the final newline.
            for (int i = 0; i < metadata.upAttributeID.Length; i++)
            {
                info += ItemDataStore.getEquipAttriName(metadata.upAttributeID[i]);
                info += Tools.getStringOfValue(metadata.upAttributeNumber[i],true) + "\n";
            }
            this.equipInfo.text = info.TrimEnd();
        }
        else
        {
            this.equipPart.SetActive(false);
            this.otherPart.SetActive(true);
        }
        this.description.text = Localization.Get(metadata.itemDescriptionID.ToString());
        this.description_Other.text = Localization.Get(metadata.itemDescriptionID.ToString());
        if (metadata.price > 0)
        {
            this.price.gameObject.SetActive(true);
            this.price.text = string.Format(Localization.Get("BagTextFormatSellPrice"), metadata.price);
        }
        else
        {
            this.price.gameObject.SetActive(false);
        }

        // Each fill resets the sell panel to this item with a counter of 1.
        this.sellPanel.setData(this.data);
    }

    public void UpdateItem(params object[] objs)
    {
        // Updates for other items, or ones that bring this item's count to zero, are ignored, so
        // the last values stay on screen.
        if (objs.Length > 0 && objs[0] == this.data && this.data.itemCount > 0)
        {
            SetData(this.data);
        }
    }
}
