using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The shops and buying jobs, run from the world map against the server stand-in.</summary>
public class ShopJobTests
{
    const string Shop = "NormalShopPanel(Clone)";

    static string Goods(int i) { return "Middle/SHopItem(Clone)[" + i + "]"; }

    static string[] Names(int count) { return Enumerable.Range(0, count).Select(i => GameHost.Text(Goods(i) + "/NameLabel")).ToArray(); }

    static void OpenShop()
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 4);
        Assert.True(GameHost.RunUntil(() => GameHost.Find(Goods(0)) != null));
    }

    static void Answer(bool yes)
    {
        GameHost.Find("DlgTipYesNo(Clone)").SendMessage(yes ? "OnClickOKButton" : "OnClickCancelButton");
    }

    [Fact]
    public void TheShopShowsItsGoodsOverTwoPagesSellsOneIsResetAndSellsAll()
    {
        using (new GameHost())
        {
            OpenShop();
            Assert.Equal(new[] { "Iron Helm", "Iron Mail", "Iron Sword", "Knight Shield", "Knight Boots", "Knight Ring" }, Names(6));
            Assert.Equal("Next refresh today at 21:00", GameHost.Text(Shop + "/NextRefreshTime"));
            Assert.Contains(GameHost.Text(Shop + "/TipLabel"), new[] { "Fresh goods from the capital, traveller!", "Buy now, the caravan leaves at dusk." });
            Assert.NotNull(GameHost.Find(Shop + "/RightButton"));

            GameHost.Find(Goods(0)).SendMessage("OnButton");
            Assert.Equal("[00FF00]1000[-]", GameHost.Text("BuyItemPanle(Clone)/MoneyLabel"));
            GameHost.Find("BuyItemPanle(Clone)").SendMessage("OnBuyButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Goods(0) + "/NoSell") != null));
            Assert.Equal(1, BagData.GetItemCount(2001));
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelGold") == "14800"));

            GameHost.Settle(0.5);
            FingerGestures.RaiseSwipe(Vector2.zero, FingerGestures.SwipeDirection.Left, 1000f);
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Shop + "/LeftButton") != null && GameHost.Text("Middle/SHopItem(Clone)/NameLabel") == "Knight Shield"));
            Assert.Null(GameHost.Find(Shop + "/RightButton"));

            // a reset for gems brings other goods, which are all bought at once; a bought-out shop asks for new goods
            GameHost.Find(Shop).SendMessage("OnRefreshButton");
            Assert.Equal("Refresh the goods for 20 gems?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(true);
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Goods(0) + "/NameLabel") == "Knight Ring"));
            GameHost.Find(Shop).SendMessage("OnBayAllButton");
            Assert.Equal("Buy all the goods for 3000gold+80gems?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(true);
            Assert.True(GameHost.RunUntil(() => BagData.GetItemCount(2006) == 1));
            Assert.Equal(new[] { 1, 1, 2 }, new[] { 2006, 2005, 2001 }.Select(BagData.GetItemCount));
            Assert.True(GameHost.RunUntil(() => Names(1)[0] == "Iron Helm" && GameHost.Find(Goods(0) + "/NoSell") == null));
        }
    }

    [Fact]
    public void GoodsThatAreSoldOutOrTooDearAreNotBought()
    {
        using (GameHost host = new GameHost())
        {
            OpenShop();
            GameHost.Find(Goods(0)).SendMessage("OnButton");
            GameHost.Find("BuyItemPanle(Clone)").SendMessage("OnBuyButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Goods(0) + "/NoSell") != null && GameHost.Text("PlayerInformation/labelGem") == "270"));
            GameHost.Find(Goods(0)).SendMessage("OnButton");
            Assert.Equal("This item is sold out.", GameHost.Text("DlgTipNormal(Clone)/tipContentLabel"));

            // 300 gems for the shield on page two, 270 owned
            GameHost.Settle(0.5);
            FingerGestures.RaiseSwipe(Vector2.zero, FingerGestures.SwipeDirection.Left, 1000f);
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Shop + "/LeftButton") != null && GameHost.Find("Middle/SHopItem(Clone)") != null));
            GameHost.Find("Middle/SHopItem(Clone)").SendMessage("OnButton");
            Assert.Equal("[FF0000]300[-]", GameHost.Text("BuyItemPanle(Clone)/MoneyLabel"));
            GameHost.Find("BuyItemPanle(Clone)").SendMessage("OnBuyButton");
            Assert.Equal("You cannot afford this item.", GameHost.Text("DlgTipNormal(Clone)/tipContentLabel"));

            // buying all needs 430 gems: the gem prompt opens instead
            GameHost.Find(Shop).SendMessage("OnBayAllButton");
            Answer(true);
            Assert.Equal("You do not have enough gems. Recharge now?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(false);
            GameHost.Settle(0.5);
            Assert.DoesNotContain("3014", host.Server.Log);
            Assert.Equal(1, BagData.GetItemCount(2001));
        }
    }
}
