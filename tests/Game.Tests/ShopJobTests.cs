using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The shops and buying jobs, run from the world map against the server stand-in.</summary>
public class ShopJobTests
{
    /// <summary>
    /// Root of the normal shop panel; its labels and buttons are reached by joining a child name
    /// with a slash.
    /// </summary>
    const string Shop = "NormalShopPanel(Clone)";

    /// <summary>
    /// Path of the i-th goods cell; the bracketed index picks among the same-named clones, so
    /// Goods(0) is the first cell.
    /// </summary>
    static string Goods(int i) { return "Middle/SHopItem(Clone)[" + i + "]"; }

    /// <summary>
    /// Reads the name labels of the first count goods cells in order; Names(6) gives all six goods
    /// of the first test's shop.
    /// </summary>
    static string[] Names(int count) { return Enumerable.Range(0, count).Select(i => GameHost.Text(Goods(i) + "/NameLabel")).ToArray(); }

    /// <summary>
    /// Opens function 4 and blocks until the first goods cell exists, because the goods arrive with
    /// a server reply; the assertion fails the test if they never come.
    /// </summary>
    static void OpenShop()
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 4);
        Assert.True(GameHost.RunUntil(() => GameHost.Find(Goods(0)) != null));
    }

    /// <summary>
    /// Clicks OK or Cancel on the yes/no dialog, so a dialog must already be open.
    /// </summary>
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
            // The tip may be either of two texts, so the test accepts both.
            Assert.Contains(GameHost.Text(Shop + "/TipLabel"), new[] { "Fresh goods from the capital, traveller!", "Buy now, the caravan leaves at dusk." });
            Assert.NotNull(GameHost.Find(Shop + "/RightButton"));

            GameHost.Find(Goods(0)).SendMessage("OnButton");
            // A green price is affordable; the second test shows the red 300 when only 270 gems
            // are owned.
            Assert.Equal("[00FF00]1000[-]", GameHost.Text("BuyItemPanle(Clone)/MoneyLabel"));
            GameHost.Find("BuyItemPanle(Clone)").SendMessage("OnBuyButton");
            // The NoSell child marks a bought cell, so waiting for it waits for the buy reply.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Goods(0) + "/NoSell") != null));
            Assert.Equal(1, BagData.GetItemCount(2001));
            // The 1000 price comes off the gold: 15800 before, 14800 after. The gold buy test adds
            // 10000 to the same 15800 start.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelGold") == "14800"));

            GameHost.Settle(0.5);
            // A fast left swipe turns to the second page, where only the left arrow is left.
            FingerGestures.RaiseSwipe(Vector2.zero, FingerGestures.SwipeDirection.Left, 1000f);
            // Knight Shield is the fourth of the six goods.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Shop + "/LeftButton") != null && GameHost.Text("Middle/SHopItem(Clone)/NameLabel") == "Knight Shield"));
            Assert.Null(GameHost.Find(Shop + "/RightButton"));

            // a reset for gems brings other goods, which are all bought at once; a bought-out shop asks for new goods
            GameHost.Find(Shop).SendMessage("OnRefreshButton");
            // The gem reset asks first, quoting its price of 20.
            Assert.Equal("Refresh the goods for 20 gems?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(true);
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Goods(0) + "/NameLabel") == "Knight Ring"));
            // the server's gem total after the reset is what stays
            Assert.Equal(280, PlayerDetailData.getCurrent().diamond);
            Assert.Equal("280", GameHost.Text("PlayerInformation/labelGem"));
            GameHost.Find(Shop).SendMessage("OnBayAllButton");
            Assert.Equal("Buy all the goods for 3000gold+80gems?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(true);
            Assert.True(GameHost.RunUntil(() => BagData.GetItemCount(2006) == 1));
            // Item 2001 was bought once before the reset and once more here, so it counts 2, while
            // the new 2005 and 2006 count 1.
            Assert.Equal(new[] { 1, 1, 2 }, new[] { 2006, 2005, 2001 }.Select(BagData.GetItemCount));
            // With every cell bought, the shop fetches new goods, which start again at Iron Helm
            // and carry no sold mark.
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
            // Waits for both the sold mark and the gem label, so the next click meets a settled
            // shop.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Goods(0) + "/NoSell") != null && GameHost.Text("PlayerInformation/labelGem") == "270"));
            GameHost.Find(Goods(0)).SendMessage("OnButton");
            // Clicking a bought cell only gives the sold-out tip.
            Assert.Equal("This item is sold out.", GameHost.Tip());

            // 300 gems for the shield on page two, 270 owned
            GameHost.Settle(0.5);
            FingerGestures.RaiseSwipe(Vector2.zero, FingerGestures.SwipeDirection.Left, 1000f);
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Shop + "/LeftButton") != null && GameHost.Find("Middle/SHopItem(Clone)") != null));
            GameHost.Find("Middle/SHopItem(Clone)").SendMessage("OnButton");
            Assert.Equal("[FF0000]300[-]", GameHost.Text("BuyItemPanle(Clone)/MoneyLabel"));
            GameHost.Find("BuyItemPanle(Clone)").SendMessage("OnBuyButton");
            // The buy is refused on the client with a tip.
            Assert.Equal("You cannot afford this item.", GameHost.Tip());

            // buying all needs 430 gems: the gem prompt opens instead
            GameHost.Find(Shop).SendMessage("OnBayAllButton");
            Answer(true);
            // Confirming the buy-all leads to the recharge question instead of a purchase.
            Assert.Equal("You do not have enough gems. Recharge now?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(false);
            GameHost.Settle(0.5);
            Assert.DoesNotContain("3014", host.Server.Log);
            Assert.Equal(1, BagData.GetItemCount(2001));
        }
    }

    const string Treasury = "TreasuryShopPanel(Clone)";

    /// <summary>
    /// Count labels of the first four treasury cards. The tests treat a null as a card that is not
    /// there, both to wait for the deal and to see a card leave.
    /// </summary>
    static string[] Cards() { return Enumerable.Range(0, 4).Select(i => GameHost.Text("mCardShowGroup/mGrid/mCardPref(Clone)[" + i + "]/mCountLabel")).ToArray(); }

    [Fact]
    public void TheTreasuryIsEnteredWithAKeyDrawsOneCardAndIsDealtAnew()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 10);
            // One key is needed and one is owned.
            Assert.Equal("x1", GameHost.Text(Treasury + "/TakeCountLabel"));
            Assert.Equal("x1", GameHost.Text(Treasury + "/OwnCountLabel"));

            GameHost.Find(Treasury).SendMessage("OnMayEarnItemsBtn");
            // The fourth cell of the possible earnings list comes with a reply, so it is polled
            // for.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("mMayEarnGroup/mGrid/mItemPref(Clone)[3]") != null));
            Assert.Equal("10", GameHost.Text("mMayEarnGroup/mGrid/mItemPref(Clone)[3]/mCountLabel"));
            GameHost.Find("mMayEarnGroup").SendMessage("OnCloseBtn");

            GameHost.Find(Treasury).SendMessage("OnEnterTreasuryShopBtn");
            Assert.True(GameHost.RunUntil(() => Cards()[3] != null));
            Assert.Equal(new[] { "1", "1", "10", "1" }, Cards());
            // The main view is gone while the card table shows, and it comes back on quit.
            Assert.Null(GameHost.Find(Treasury + "/mMainObj"));
            Assert.Equal(0, BagData.GetItemCount(7001));

            // the server draws slot 2: that card leaves the table and its item goes to the bag
            GameHost.Find("mCardShowGroup").SendMessage("OnDrawBtn");
            // Slot 2 is index [1]; waiting for it to vanish waits for the draw reply.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("mCardShowGroup/mGrid/mCardPref(Clone)[1]") == null));
            Assert.True(GameHost.RunUntil(() => GameHost.Text("JumpItem(Clone)/container/mRewardItemPref(Clone)/NameLabel") == "Iron Mail"));
            Assert.Equal(1, BagData.GetItemCount(2002));
            Assert.Equal("300", GameHost.Text("PlayerInformation/labelGem"));

            GameHost.Find("mCardShowGroup").SendMessage("OnResetBtn");
            // The reset deals three cards, so the fourth index reads null.
            Assert.True(GameHost.RunUntil(() => Cards()[2] != null && Cards()[3] == null));
            Assert.Equal(new[] { "1", "1", "10", null }, Cards());

            GameHost.Find("mCardShowGroup").SendMessage("OnQuitBtn");
            Assert.NotNull(GameHost.Find(Treasury + "/mMainObj"));
            Assert.Null(GameHost.Find("mCardShowGroup"));
        }
    }

    [Fact]
    public void WithoutAKeyTheTreasuryAsksForGemsAndBelowItsVipLevelItStaysShut()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 10);
            // Takes away the one key, so entering must ask for gems.
            BagData.RemoveItem(new BagItemData { itemId = 7001, itemCount = 1 });

            GameHost.Find(Treasury).SendMessage("OnEnterTreasuryShopBtn");
            Assert.Equal("Lack 1 Elf Key,Take 50 Diamonds Replace?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(false);
            GameHost.Settle(0.5);
            // Declining sends nothing: command 4200 is not in the log.
            Assert.DoesNotContain("4200", host.Server.Log);
            GameHost.Find(Treasury).SendMessage("OnEnterTreasuryShopBtn");
            Answer(true);
            Assert.True(GameHost.RunUntil(() => GameHost.Find("mCardShowGroup") != null));

            GameHost.Find("mCardShowGroup").SendMessage("OnQuitBtn");
            // Only the local VIP level is changed before the next try.
            PlayerDetailData.getCurrent().vipLevel = 0;
            GameHost.Find(Treasury).SendMessage("OnEnterTreasuryShopBtn");
            Assert.Equal("Need VIP0 Enter!", GameHost.Tip());
        }
    }

    [Fact]
    public void GoldAndEnergyAreBoughtForGemsAtTheNextPriceOfTheirTables()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 23);
            // Both of today's two gold buys are left, shown in green.
            Assert.Equal("Buys left today: [00FF00]2/2[-]", GameHost.Text("BuyCoinPanel(Clone)/LeftTimes"));
            // The first price is 10 gems for 5000 gold.
            Assert.Equal(new[] { "10", "5000" }, new[] { "DiamondNum", "CoinNum" }.Select(l => GameHost.Text("BuyCoinPanel(Clone)/" + l)));
            GameHost.Find("BuyCoinPanel(Clone)").SendMessage("OnBuyCoinButton");
            // A double critical turns 5000 into 10000, taking 15800 to 25800.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelGold") == "25800"));
            Assert.Equal("Critical x2!You got 10000 gold.", GameHost.Tip());
            Assert.Equal("Buys left today: [00FF00]1/2[-]", GameHost.Text("BuyCoinPanel(Clone)/LeftTimes"));
            // The next price in the table is 20 gems.
            Assert.Equal("20", GameHost.Text("BuyCoinPanel(Clone)/DiamondNum"));
            Assert.StartsWith("Spent 10 gems for 10000 gold,Critical x2!", GameHost.Text("BuyCoinPanel(Clone)/ResultLabel"));

            GameHost.Find("WorldUI").SendMessage("openFunctionID", 25);
            Assert.Equal("Spend 50 gems for 120 energy?\nBought today: 0, left: 1", GameHost.Text("BuyEnergyPanel(Clone)/ContentLabel"));
            GameHost.Find("BuyEnergyPanel(Clone)").SendMessage("OnOkButton");
            // The 120 energy takes the label to 206, past the 140 shown after the slash.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelEnergy") == "206/140"));
            Assert.Equal("270", GameHost.Text("PlayerInformation/labelGem"));
        }
    }

    [Fact]
    public void PastTheVipLimitsThatTheServersCountsBringNoGoldOrEnergyIsBought()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 25);
            Assert.EndsWith("Bought today: 0, left: 1", GameHost.Text("BuyEnergyPanel(Clone)/ContentLabel"));
            NetworkManager.Instance.sendData(CMDs.OPEN_BUY_ENERGY, null);
            Assert.True(GameHost.RunUntil(() => GameHost.Text("BuyEnergyPanel(Clone)/ContentLabel") == "Spend 100 gems for 120 energy?\nBought today: 1, left: 0"));
            GameHost.Find("BuyEnergyPanel(Clone)").SendMessage("OnOkButton");
            // With none left, OK opens the no-buys dialog instead of buying.
            Assert.Equal("No energy buys left", GameHost.Text("DlgTipYesNo(Clone)/TitleLabel"));
            Answer(false);
            GameHost.Find("BuyEnergyPanel(Clone)").SendMessage("OnCancelButton");

            GameHost.Find("WorldUI").SendMessage("openFunctionID", 23);
            NetworkManager.Instance.sendData(CMDs.OPEN_BUY_COIN, null);
            // The gold counts arrive with the reply, now shown in red at 0 of 2.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("BuyCoinPanel(Clone)/LeftTimes") == "Buys left today: [FF0000]0/2[-]"));
            GameHost.Find("BuyCoinPanel(Clone)").SendMessage("OnBuyCoinButton");
            Assert.Equal("You have used all of today's gold buys. Raise your VIP level for more.", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            GameHost.Settle(0.5);
            Assert.DoesNotContain("6002", host.Server.Log);
            Assert.DoesNotContain("6004", host.Server.Log);
        }
    }

    [Fact]
    public void TheWeeklyPackComesWithTheLoadingAndIsShownAndLeftOnlyOnceConfirmed()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.EnterWorldMap();
            // Command 17003 is logged during the loading itself, before any panel is opened.
            Assert.Contains("17003", host.Server.Log);
            GameHost.Find("WorldUI").SendMessage("showWeekGoodsTipsPanel");
            Assert.Equal("$6", GameHost.Text("DlgWeekyGoodsPanel(Clone)/PriceLabel"));
            Assert.Equal(new[] { "300", "50000", "2" }, Enumerable.Range(0, 3).Select(i => GameHost.Text("mRewardItemPrefab(Clone)[" + i + "]/CountLabel")));
            // its deal is on the server's list, and buying stops at the purchase tip
            GameHost.Find("DlgWeekyGoodsPanel(Clone)").SendMessage("OnBuyButton");
            // Buying stops at the tip.
            Assert.Equal("Purchases are not open in this version.", GameHost.Tip());

            GameHost.Find("DlgWeekyGoodsPanel(Clone)").SendMessage("OnCloseButton");
            // Declining the close question keeps the panel open.
            Answer(false);
            GameHost.Settle(0.5);
            Assert.NotNull(GameHost.Find("DlgWeekyGoodsPanel(Clone)"));
            GameHost.Find("DlgWeekyGoodsPanel(Clone)").SendMessage("OnCloseButton");
            Answer(true);
            // Only a confirmed close removes the panel.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgWeekyGoodsPanel(Clone)") == null));
        }
    }

    [Fact]
    public void TheWeeklyPackShownAgainListsItsRewardsOnce()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("showWeekGoodsTipsPanel");
            GameHost.Find("DlgWeekyGoodsPanel(Clone)").SendMessage("OnCloseButton");
            Answer(true);
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgWeekyGoodsPanel(Clone)") == null));
            GameHost.Find("WorldUI").SendMessage("showWeekGoodsTipsPanel");
            Assert.Equal(new[] { "300", "50000", "2" }, Enumerable.Range(0, 3).Select(i => GameHost.Text("mRewardItemPrefab(Clone)[" + i + "]/CountLabel")));
            // Shown a second time, the panel has no fourth reward cell, so the first showing's
            // cells were not added to.
            Assert.Null(GameHost.Find("mRewardItemPrefab(Clone)[3]"));
        }
    }

    const string Wharfage = "WharfageShopPanel(Clone)";

    /// <summary>
    /// Name labels of the four tavern card slots; an empty slot reads null.
    /// </summary>
    static string[] Dealt() { return Enumerable.Range(0, 4).Select(i => GameHost.Text(Wharfage + "/mCardObj/mCards" + i + "/NameLabel")).ToArray(); }

    /// <summary>
    /// Picks a tavern card by its slot index.
    /// </summary>
    static void Pick(int card) { GameHost.Find(Wharfage + "/mCardObj/mCards" + card).SendMessage("OnSelectItem"); }

    [Fact]
    public void TheTavernDealsItsCardsPicksAsManyAsThePlaysBoughtAndPaysThePickedSlots()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 9);
            GameHost.Find(Wharfage).SendMessage("OnLuckTavernBtn");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Wharfage + "/mCardObj/TimesLabel") == "Plays left: 2"));
            Assert.Equal(new[] { "Iron Helm", "Knight Boots", "Iron Mail", "Knight Shield" }, Dealt());
            // Two tokens are taken off in the no-token test, and one is left here after entering.
            Assert.Equal(1, BagData.GetItemCount(7002));

            Pick(0);
            Pick(2);
            // A picked card leaves the table; waiting for slot 2 to vanish waits for the pick
            // reply.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Wharfage + "/mCardObj/mCards2") == null));
            Pick(1);
            // With both plays used, the third pick is refused and card 1 stays.
            Assert.Equal("No plays left. Buy more plays first.", GameHost.Tip());
            Assert.NotNull(GameHost.Find(Wharfage + "/mCardObj/mCards1"));

            GameHost.Find(Wharfage).SendMessage("OnBuyTimeBtn");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Wharfage + "/mCardObj/TimesLabel") == "Plays left: 1"));
            // Buying a play spends gems, leaving 300.
            Assert.Equal("300", GameHost.Text("PlayerInformation/labelGem"));
            Pick(1);
            GameHost.Find(Wharfage).SendMessage("OnRewardBtn");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("JumpItem(Clone)[2]") != null));
            // The rewards follow the pick order: slot 0 Iron Helm, slot 2 Iron Mail, slot 1 Knight
            // Boots.
            Assert.Equal(new[] { "Iron Helm", "Iron Mail", "Knight Boots" }, Enumerable.Range(0, 3).Select(i => GameHost.Text("JumpItem(Clone)[" + i + "]/container/mRewardItemPref(Clone)/NameLabel")));

            // the treasure bowl deals its three cards anew
            GameHost.Find(Wharfage).SendMessage("OnQuitBtn");
            GameHost.Find(Wharfage).SendMessage("OnTreasuresBtn");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Wharfage + "/mCardObj/mCards0/NameLabel") == "Iron Sword"));
            // The treasure bowl fills only three slots, so the fourth reads null, and the unused
            // play is kept.
            Assert.Equal(new[] { "Iron Sword", "Knight Shield", "Knight Boots", null }, Dealt());
            Assert.Equal("Plays left: 1", GameHost.Text(Wharfage + "/mCardObj/TimesLabel"));
        }
    }

    [Fact]
    public void WithoutATokenTheDockAsksForGemsAndWithTooFewItStaysShut()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 9);
            // Clears the tokens and leaves 10 gems, fewer than the 20 the prompt asks.
            BagData.RemoveItem(new BagItemData { itemId = 7002, itemCount = 2 });
            PlayerDetailData.getCurrent().diamond = 10;

            GameHost.Find(Wharfage).SendMessage("OnLuckTavernBtn");
            Assert.Equal("Lack 1 Harbour Token,Take 20 Diamonds Replace?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(true);
            // With too few gems, yes opens the VIP window rather than entering.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("VIPSystem(Clone)") != null));
            GameHost.Settle(0.5);
            Assert.DoesNotContain("4100", host.Server.Log);
            Assert.NotNull(GameHost.Find(Wharfage + "/mMainObj"));
        }
    }
}
