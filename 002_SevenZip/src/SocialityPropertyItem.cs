/*
 * One item row in the sociality asset views, filled by one of four setters: a donation entry by
 * ID, an asset item, a purchase item, or a coin amount. Only SetDonateItem shows the donate
 * button, and SetSocialityAssetResource hides it; the other two leave it as it was. OnDonateButton
 * passes the stored donation ID to OnDonateClick.
 */
using System;
using UnityEngine;

public class SocialityPropertyItem : MonoBehaviour
{
    public UILabel NameLable;
    public UILabel CountLabel;
    public UILabel DescribleLabel;
    public ItemIconNormal ItemIconNormal;
    public UISprite CoinSprite;

    /// <summary>
    /// Receives mDonateID when the donate button is pressed; if nothing is subscribed, the click
    /// does nothing.
    /// </summary>
    public EventWithOneArg<int> OnDonateClick;

    /// <summary>
    /// Only the first contribution entry is read. Gold shows the sociality's current gold as funds,
    /// and Item shows the item's name, icon and asset count. Other types or missing metadata leave
    /// the texts unchanged, yet the donate button is still shown and the ID is still stored.
    /// </summary>
    public void SetDonateItem(int pDonateId)
    {
        mDonateID = pDonateId;
        SocialityDonateMetadata metadata = SocialityDonateDataStore.getDataById(pDonateId);
        if (metadata != null && metadata.contributionList.Length > 0)
        {
            String contribution = metadata.contributionList[0];
            ResourceData bindingData = ResourceData.FromString(contribution);
            if (bindingData.Type == ResourceType.Gold)
            {
                ItemIconNormal.gameObject.SetActive(false);
                CoinSprite.gameObject.SetActive(true);
                CountLabel.text = String.Format("{0}", SocialityInfoData.getCurrent().gold);
                NameLable.text = Localization.Get("SociatyFunds");
                DescribleLabel.text = Localization.Get("SociatyFundsDescribe");
            }
            else if (bindingData.Type == ResourceType.Item)
            {
                ItemMetadata itemMetadata = ItemDataStore.getItemData(bindingData.Value1);
                if (itemMetadata != null)
                {
                    NameLable.text = Localization.Get(itemMetadata.itemNameID.ToString());
                    DescribleLabel.text = Localization.Get(itemMetadata.itemDescriptionID.ToString());
                }

                ItemIconNormal.gameObject.SetActive(true);
                CoinSprite.gameObject.SetActive(false);
                ItemIconNormal.InitItemIcon(bindingData.Value1);
                CountLabel.text = String.Format("{0}", SocialityAssetsData.GetAssetCount(bindingData.Value1));
            }
        }
        mDonateBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 资产提升
    /// </summary>
    public void SetSocialityAssetResource(ResourceData tResourceData)
    {
            // Value1 is treated as an item ID without checking the resource type, and the donate
            // button is hidden for this view.
            ItemMetadata itemMetadata = ItemDataStore.getItemData(tResourceData.Value1);
            if (itemMetadata != null)
            {
                NameLable.text = Localization.Get(itemMetadata.itemNameID.ToString());
                DescribleLabel.text = Localization.Get(itemMetadata.itemDescriptionID.ToString());
            }
            ItemIconNormal.gameObject.SetActive(true);
            CoinSprite.gameObject.SetActive(false);
            ItemIconNormal.InitItemIcon(tResourceData.Value1);
            CountLabel.text = String.Format("{0}", SocialityAssetsData.GetAssetCount(tResourceData.Value1));
            mDonateBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 买入界面
    /// </summary>
    public void SetPropertyItem(ResourceData resData)
    {
        // Any type other than Item leaves the row unchanged; for items, Value2 is shown as the
        // count instead of the asset count.
        if (resData.Type == ResourceType.Item)
        {
            ItemMetadata itemMetadata = ItemDataStore.getItemData(resData.Value1);
            if (itemMetadata != null)
            {
                NameLable.text = Localization.Get(itemMetadata.itemNameID.ToString());
                DescribleLabel.text = Localization.Get(itemMetadata.itemDescriptionID.ToString());
            }
            ItemIconNormal.gameObject.SetActive(true);
            CoinSprite.gameObject.SetActive(false);
            ItemIconNormal.InitItemIcon(resData.Value1);
            CountLabel.text = String.Format("{0}", resData.Value2);
        }
    }

    /// <summary>
    /// Shows the passed amount, whereas SetDonateItem reads the sociality's gold itself.
    /// </summary>
    public void SetPropertyCoin(long coinValue)
    {
        ItemIconNormal.gameObject.SetActive(false);
        CoinSprite.gameObject.SetActive(true);
        CountLabel.text = String.Format("{0}", coinValue);
        NameLable.text = Localization.Get("SociatyFunds");
        DescribleLabel.text = Localization.Get("SociatyFundsDescribe");
    }

    /// <summary>
    /// Set only by SetDonateItem; until then it is 0, which is what OnDonateButton would pass.
    /// </summary>
    private int mDonateID;
    public UIButton mDonateBtn;
    public void OnDonateButton()
    {
        if (OnDonateClick != null)
        {
            OnDonateClick(mDonateID);
        }
    }
}
