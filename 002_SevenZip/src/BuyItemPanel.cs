/*
 * Shows a purchase dialog for one shop good and sends the buy request. OnOpen looks the good up
 * through GoodsDataStore and ItemDataStore, keeps both metadata records in fields, and fills the
 * name, price, owned count and description from them. OnBuyButton later reads those same fields
 * and mUIData, so it needs OnOpen to have run first. A scale tween plays forward on open, and
 * CloseButton plays it in reverse with CloseWindow hooked to its finish, so the window closes only
 * after the shrink animation.
 */
using UnityEngine;


/// <summary>
/// Carries the shop type and the chosen good into the panel as its first open argument.
/// </summary>
public class BuyItemUIData
{
    public ShopType mShopType;
    public GoodsData mGoodsData;

    public BuyItemUIData(ShopType pShopType, GoodsData pGoodsData)
    {
        this.mShopType = pShopType;
        this.mGoodsData = pGoodsData;
    }
}


public class BuyItemPanel : UIWindow
{

    public UILabel NameLabel;
    public UILabel OwnPieces;

    public GameObject EquipmentGroup;
    public UILabel AttributeLabel;
    public UILabel DescribleLabel;

    public GameObject ItemGroup;
    public UILabel ItemDescribleLabel;

    public UILabel MoneyLabel;
    public UISprite MoneySprite;
    public ItemIconNormal ItemIcon;

    public TweenScale tweenScale;


    //Local Cache
    private GoodsData m_goodsData;
    private GoodsMetadata m_goodsMetadata;
    private ItemMetadata m_itemMetadata;

    private BuyItemUIData mUIData;

    /// <summary>
    /// args[0] must be a BuyItemUIData, otherwise the cast throws.
    /// </summary>
    protected override void OnOpen(params object[] args)
    {
        // Clearing first drops the CloseWindow callback that an earlier CloseButton added;
        // otherwise this opening tween would close the window as soon as it finished.
        tweenScale.onFinished.Clear();
        tweenScale.PlayForward();

        mUIData = (BuyItemUIData)args[0];

        m_goodsData = mUIData.mGoodsData;
        m_goodsMetadata = GoodsDataStore.getDataByGoodsID(m_goodsData.goodId);
        m_itemMetadata = ItemDataStore.getItemData(m_goodsMetadata.itemID);

        ItemIcon.InitItemIcon(m_itemMetadata.itemID);
        NameLabel.text = Localization.Get(m_itemMetadata.itemNameID.ToString());

        // The owned count is shown green when at least one is held and red at zero.
        int owenedCount = BagData.GetItemCount(m_itemMetadata.itemID);

        if (owenedCount > 0)
        {
            OwnPieces.text = string.Format(Localization.Get("OwnPieces"), Tools.ChangeColor(owenedCount.ToString(), TextColor.Green));
        }
        else
        {
            OwnPieces.text = string.Format(Localization.Get("OwnPieces"), Tools.ChangeColor(owenedCount.ToString(), TextColor.Red));
        }

        DescribleLabel.text = Localization.Get(m_goodsMetadata.goodsDescriptionID.ToString());
        ItemDescribleLabel.text = Localization.Get(m_goodsMetadata.goodsDescriptionID.ToString());

        // Only the first currency entry is displayed, although bEnoughMoney checks all of them.
        MoneySprite.spriteName = NounMapper.GetMoneyTypeName((ResourceType)m_goodsMetadata.moneyType[0]);
        MoneySprite.MakePixelPerfect();

        // The price is green when the matching balance covers it and red otherwise: type 3 is
        // compared with gold, 4 with diamonds, 6 with honour and 7 with contribution. Any other
        // type leaves MoneyLabel with its previous text.
        if (m_goodsMetadata.moneyType[0] == 3)
        {
            MoneyLabel.text = PlayerDetailData.getCurrent().gold >= m_goodsMetadata.moneyNumber[0]? Tools.ChangeColor(m_goodsMetadata.moneyNumber[0].ToString(),TextColor.Green):Tools.ChangeColor(m_goodsMetadata.moneyNumber[0].ToString(),TextColor.Red);
        }
        else if (m_goodsMetadata.moneyType[0] == 4)
        {
            MoneyLabel.text = PlayerDetailData.getCurrent().diamond >= m_goodsMetadata.moneyNumber[0]? Tools.ChangeColor(m_goodsMetadata.moneyNumber[0].ToString(),TextColor.Green):Tools.ChangeColor(m_goodsMetadata.moneyNumber[0].ToString(),TextColor.Red);
        }
        else if (m_goodsMetadata.moneyType[0] == 6)
        {
            MoneyLabel.text = PlayerDetailData.getCurrent().honour >= m_goodsMetadata.moneyNumber[0]? Tools.ChangeColor(m_goodsMetadata.moneyNumber[0].ToString(),TextColor.Green):Tools.ChangeColor(m_goodsMetadata.moneyNumber[0].ToString(),TextColor.Red);
        }
        else if (m_goodsMetadata.moneyType[0] == 7)
        {
            // When no sociality data is loaded, the price is shown green without any balance
            // check.
            SocialityInfoData socialityInfoData = Singleton<DataManager>.Instance.getData<SocialityInfoData>();
            if (socialityInfoData != null)
                MoneyLabel.text = socialityInfoData.contribute >= m_goodsMetadata.moneyNumber[0] ? Tools.ChangeColor(m_goodsMetadata.moneyNumber[0].ToString(), TextColor.Green) : Tools.ChangeColor(m_goodsMetadata.moneyNumber[0].ToString(), TextColor.Red);
            else
                MoneyLabel.text = Tools.ChangeColor(m_goodsMetadata.moneyNumber[0].ToString(), TextColor.Green);
        }
        

        string attributeString = string.Empty;
        // upAttributeID and upAttributeNumber are paired by index. Each pair adds the attribute
        // name, its formatted value and a newline.
        for (int i = 0; i < m_itemMetadata.upAttributeID.Length; i++)
        {
            attributeString += NounMapper.GetAttributeName((HeroAttributeType)m_itemMetadata.upAttributeID[i])
                + Tools.getStringOfValue(m_itemMetadata.upAttributeNumber[i])
                + "\n";
        }
        AttributeLabel.text = attributeString;

        // Item type 1 shows the equipment group with its attributes; every other type shows the
        // plain description group.
        if (m_itemMetadata.type == 1)//equipment
        {
            this.EquipmentGroup.SetActive(true);
            this.ItemGroup.SetActive(false);

        }
        else //prop or debris
        {
            this.EquipmentGroup.SetActive(false);
            this.ItemGroup.SetActive(true);
        }

    }

    public void CloseButton()
    {
        tweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        tweenScale.PlayReverse();
    }

    public void OnBuyButton()
    {
        // Affordability is checked before any request is sent; a short balance only shows a tip.
        if (!bEnoughMoney())
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("NotEnoughBuyShopItem") });
            return;
        }

        // Random and honour shops go through BuyItemData, with the shop type sent as an int. Shop
        // type values 3 through 12 inclusive go to the sociality shop, which takes only the good
        // id. Any other type is only logged.
        if (mUIData.mShopType == ShopType.RandomShop || mUIData.mShopType == ShopType.HonourShop)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait, new object[] { });

            BuyItemData.requestBuyItem((int)mUIData.mShopType, m_goodsData.goodId);
            this.CloseButton();
        }
        else if ((int)mUIData.mShopType >= 3 && (int)mUIData.mShopType <= 12)
        {
            SocialityShopData.RequestBuyGoods(m_goodsData.goodId);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait, new object[] { });
            this.CloseButton();
        }
        else
        {
            Debug.LogWarning("ShopType Error!");
        }
    }

    /// <summary>
    /// Checks every currency entry of the good. Each flag starts true, so a currency the good does
    /// not charge never blocks the purchase. Example: types {3,4} with prices {100,20}, gold 150
    /// and diamonds 10 give EnoughMoney true and EnoughDiamond false, so the result is false.
    /// </summary>
    bool bEnoughMoney()
    {
        PlayerDetailData playerData = DataManager.Instance.getData<PlayerDetailData>();
        bool EnoughMoney = true;
        bool EnoughDiamond = true;
        bool EnoughHonor = true;
        for (int i = 0; i < m_goodsMetadata.moneyType.Length; i++)
        {
            if (m_goodsMetadata.moneyType[i] == 3)
            {
                EnoughMoney = playerData.gold >= m_goodsMetadata.moneyNumber[i];
            }
            if (m_goodsMetadata.moneyType[i] == 4)
            {
                EnoughDiamond = playerData.diamond >= m_goodsMetadata.moneyNumber[i];
            }
            if (m_goodsMetadata.moneyType[i] == 6)
            {
                EnoughHonor = playerData.honour >= m_goodsMetadata.moneyNumber[i];
            }
            // Contribution writes the same flag as honour, so when both appear the later entry
            // decides. With no sociality data the flag keeps its earlier value.
            if (m_goodsMetadata.moneyType[i] == 7)
            {
                if (SocialityInfoData.getCurrent() != null)
                {
                    long contribute = SocialityInfoData.getCurrent().contribute;
                    EnoughHonor = contribute >= m_goodsMetadata.moneyNumber[i];
                }
            }
        }

        return (EnoughMoney && EnoughDiamond && EnoughHonor);
    }
}
