/*
 * Fills one shop grid cell from a good and opens the purchase dialog for it. Init looks the good
 * up to its metadata and item, then shows the first price entry, the stack size and the sold-out
 * overlay. OnButton passes the same good and shop type on to BuyItemPanel.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public UILabel NameLabel;
    public ItemIconNormal Icon;
    public UITexture PriceSrpite;
    public UILabel PriceLabel;
    public UILabel CountLabel;
    public GameObject NoSell;
    public UISprite Point;


    //Local Cache
    private GoodsData m_goodsData;
    private GoodsMetadata m_goodsMetaData;
    private ItemMetadata m_itemMetadata;

    private ShopType mShopType;

    public void Init(GoodsData goodsData,ShopType pShopType)
    {
        mShopType = pShopType;

        m_goodsData = goodsData;
        m_goodsMetaData = GoodsDataStore.getDataByGoodsID(m_goodsData.goodId);

        // An unknown good id is logged, and the cell keeps its prefab contents.
        if (m_goodsMetaData == null)
        {
            Debug.LogError("GoodMetaData Can't Find! :" + m_goodsData.goodId);
            return;
        }
        m_itemMetadata = ItemDataStore.getItemData(m_goodsMetaData.itemID);

        NameLabel.text = Localization.Get(m_itemMetadata.itemNameID.ToString());
        Icon.InitItemIcon(m_itemMetadata.itemID);

        PriceSrpite.mainTexture = ResourceLoader.loadRewardIcon((ResourceType)m_goodsMetaData.moneyType[0]);

        PriceSrpite.MakePixelPerfect();
        PriceLabel.text = m_goodsMetaData.moneyNumber[0].ToString();

        CountLabel.text = m_goodsMetaData.pileNumber.ToString();


        NoSell.SetActive(m_goodsData.isBuy == 1);
        Point.gameObject.SetActive(HeroCardData.BCanEquip(m_itemMetadata.itemID));
    }

    //Event
    public void OnButton()
    {
        // Sold-out goods (isBuy 1) only show a tip; all other goods open the purchase panel.
        if (m_goodsData.isBuy == 1)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("GoodsSellsOver") });
            return;
        }

        // BuyItemPanel reads this object as its first open argument.
        BuyItemUIData mData = new BuyItemUIData(mShopType, m_goodsData);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyItemPanel, new object[] { mData });

    }
}
