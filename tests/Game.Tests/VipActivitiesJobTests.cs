/*
 * End-to-end tests drive the VIP page, the recharge and welfare lists, the activities window and
 * the world-map adverts, each in its own GameHost session started in the world map. A test opens a
 * window by function ID or by message, waits with RunUntil for clones to appear, then reads label
 * text by hierarchy path or sends UI messages. Tests that check server traffic keep the host and
 * read its command log. The helpers below build those paths and find activity tabs by their shown
 * name.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The VIP, recharge, welfare and activities jobs, run from the world map against the server stand-in.</summary>
public class VipActivitiesJobTests
{
    /// <summary>
    /// Root of the VIP window clone; the recharge and welfare tabs and the welfare button are found
    /// under it too.
    /// </summary>
    const string Vip = "VIPSystem(Clone)";
    /// <summary>
    /// Prefix for activity panels created under mPanelParent; the trailing slash lets a panel name
    /// be appended straight on.
    /// </summary>
    const string Activities = "RechargeActivitiesPanel(Clone)/mPanelParent/";

    /// <summary>
    /// Path of the i-th recharge or welfare card clone, using the bracketed index the paths use to
    /// tell same-named clones apart.
    /// </summary>
    static string Cell(int i) { return "RechargeItemPrefab(Clone)[" + i + "]"; }

    /// <summary>
    /// Path of the i-th reward row in the grid of the named activity panel.
    /// </summary>
    static string Item(string panel, int i) { return Activities + panel + "/mGrid/RechargeActivitiesItem(Clone)[" + i + "]"; }

    /// <summary>The activities window (function 54) and the tab of the activity named so.</summary>
    static void OpenActivity(string name)
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 54);
        // After the icon shows, the test waits for the wait dialog to close and settles half a
        // second, so the tab list is filled before a tab is clicked.
        Assert.True(GameHost.RunUntil(() => GameHost.Find("RActivitiesIcon(Clone)") != null));
        Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgTipWait(Clone)") == null));
        GameHost.Settle(0.5);
        UICamera.Click(Tab(name).transform.Find("mToggle").gameObject);
    }

    static GameObject Tab(string name)
    {
        Transform tabs = GameHost.Find("RechargeActivitiesPanel(Clone)/mTableView").transform;
        // Walks the tab list's children in order and returns the first whose ActivitiesName label
        // equals the name; First throws when none matches, which fails the test.
        return Enumerable.Range(0, tabs.childCount).Select(i => tabs.GetChild(i).gameObject).First(g => GameHost.Text(g.name + "/ActivitiesName") == name);
    }

    [Fact]
    public void TheVipPageShowsTheLevelItsProgressAndEachLevelsPrivileges()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 24);
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Vip) != null));
            // The player is VIP 2 with 50 of the 500 needed: 50/500 is the bar's 0.1, and 500 - 50
            // is the 450 in the note.
            Assert.Equal("VIP2", GameHost.Text(Vip + "/currentVIPLevelLable"));
            Assert.Equal("50/500", GameHost.Text(Vip + "/upgradeLabel"));
            Assert.Equal(0.1f, GameHost.Find(Vip + "/upgradeProgressBar").GetComponent<UIProgressBar>().value, 3);
            Assert.Equal("Recharge 450 more to reach VIP 3", GameHost.Text(Vip + "/noteLabel"));
            Assert.Equal("VIP 2 privileges", GameHost.Text("VIPPrivilegeItem(Clone)/TitleLabel"));
            Assert.Equal("3 free sweeps a day; reset levels twice.", GameHost.Text("VIPPrivilegeItem(Clone)/ContentLabel"));
            Assert.Null(GameHost.Find("VIPPrivilegeItem(Clone)/pActivitesItem"));

            // the next page is the highest level, where the right arrow goes
            GameHost.Settle(0.5);
            // A left swipe turns to the next privilege page; on VIP 3 the right arrow is gone and
            // the left one stays, which marks it as the last page.
            FingerGestures.RaiseSwipe(Vector2.zero, FingerGestures.SwipeDirection.Left, 1000f);
            Assert.True(GameHost.RunUntil(() => GameHost.Text("VIPPrivilegeItem(Clone)/TitleLabel") == "VIP 3 privileges" && GameHost.Find("vipGameObject/arrowRight") == null));
            Assert.NotNull(GameHost.Find("vipGameObject/arrowLeft"));
        }
    }

    [Fact]
    public void TheRechargeListStartsAPurchaseThatThisBuildDoesNotOpen()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 52);
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Cell(1)) != null));
            // Only the first card has a first-purchase description, and only the second shows the
            // double sign.
            Assert.Equal(new[] { "60 gems", "300 gems" }, new[] { 0, 1 }.Select(i => GameHost.Text(Cell(i) + "/title")));
            Assert.Equal("First purchase: 60 bonus gems", GameHost.Text(Cell(0) + "/description"));
            Assert.Null(GameHost.Find(Cell(1) + "/description"));
            Assert.Null(GameHost.Find(Cell(0) + "/extraLabel"));
            Assert.Equal("Double", GameHost.Text(Cell(1) + "/doubleSign/extraLabel"));
            Assert.Equal(new[] { "$0.99", "$4.99" }, new[] { 0, 1 }.Select(i => GameHost.Text(Cell(i) + "/price")));
            // tabs1 is the toggle that is on while the recharge list is shown.
            Assert.True(GameHost.Find(Vip + "/mTabView/tabs1").GetComponent<UIToggle>().value);

            GameHost.Find(Cell(1)).SendMessage("OnBuy");
            Assert.Equal("Purchases are not open in this version.", GameHost.Tip());
        }
    }

    [Fact]
    public void AnOrderTheStoreLeavesUnpaidRunsOutAndOnlyAPaidCheckAddsTheGems()
    {
        // The host is kept so its server log can be read.
        using (GameHost host = new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 52);
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Cell(0)) != null));
            // the test's own call opens purchases, which no setting of this build does
            Singleton<Payment>.Instance.rechargeEnable = true;

            // no SDK account: the order is shown and the player confirms it to the server, which leaves it unpaid
            GameHost.Find(Cell(0)).SendMessage("OnBuy");
            // The order dialog shows the order number and the card's price, and the order is in
            // Payment.Orders before the player confirms.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgTipYesNo(Clone)") != null));
            Assert.Contains("SO37001", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Assert.Contains("$0.99", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Assert.Contains("SO37001", Singleton<Payment>.Instance.Orders);
            GameHost.Find(Cell(1)).SendMessage("OnBuy");
            // While that order is pending, a second buy is turned down with a tip.
            Assert.Equal("Another purchase is in progress.", GameHost.Tip());
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            // Confirming puts 7004 into the server log.
            Assert.True(GameHost.RunUntil(() => host.Server.Log.Contains("7004")));

            // ten unpaid checks, one a rechageCheckTime, and the player is told
            for (int i = 0; i < 400 && GameHost.Tip() != "The order was not paid in time."; i++) { Engine.Frame(1f); Thread.Sleep(5); }
            // Each loop pass moves the engine on one second and sleeps 5 ms, for at most 400
            // passes. When the checks run out, the server log holds at least ten 7003 requests,
            // the gem count is still 320, and the order is still listed.
            Assert.Equal("The order was not paid in time.", GameHost.Tip());
            Assert.True(host.Server.Log.Count(c => c == "7003") >= 10);
            Assert.Equal(320, PlayerDetailData.getCurrent().diamond);
            Assert.Contains("SO37001", Singleton<Payment>.Instance.Orders);

            // a check the test itself answers paid adds the gems and VIP exp and drops the order
            new CheckOrderDataHandle().handleData("{\"cmd\":7003,\"codeState\":0,\"orderId\":\"SO37001\",\"rechargeState\":1,\"diamond\":60,\"firstPresent\":60,\"presentDiamond\":0,\"vipExp\":60}");
            // The paid reply takes the order off Payment.Orders within handleData itself.
            Assert.DoesNotContain("SO37001", Singleton<Payment>.Instance.Orders);
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgGetReward(Clone)/container/JumpItem(Clone)[1]") != null));
            // The first reward shows 120, the reply's diamond 60 plus firstPresent 60;
            // presentDiamond 0 adds nothing.
            Assert.Equal("120", GameHost.Text("DlgGetReward(Clone)/container/JumpItem(Clone)[0]/container/mRewardItemPref(Clone)/CountLabel"));
        }
    }

    [Fact]
    public void TheWelfarePageListsTheCardsWeeklyFirstWithTheDaysLeft()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 24);
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Vip + "/welfareButton") != null));
            // Settling lets the VIP window's tabs take the click.
            GameHost.Settle(0.5);
            UICamera.Click(GameHost.Find(Vip + "/mTabView/tabs2"));
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Cell(2)) != null));
            // On the welfare tab the VIP page object is gone.
            Assert.Null(GameHost.Find(Vip + "/vipGameObject"));
            // Three cards come in fixed order, weekly first; the weekly card shows its days left,
            // and the others show their daily gems and term.
            Assert.Equal(new[] { "Weekly card", "Monthly card", "Lifetime card" }, new[] { 0, 1, 2 }.Select(i => GameHost.Text(Cell(i) + "/title")));
            Assert.Equal(new[] { "5 days left", "100 gems a day for 30 days", "30 gems a day, forever" }, new[] { 0, 1, 2 }.Select(i => GameHost.Text(Cell(i) + "/description")));
        }
    }

    [Fact]
    public void AVipGiftIsTakenAndItsPackageShowsWhatItHolds()
    {
        using (new GameHost())
        {
            OpenActivity("VIP rewards");
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Item("VipRewardPanel(Clone)", 2)) != null));
            Assert.Equal(new[] { "VIP 1 pack", "VIP 2 pack", "VIP 3 pack" }, new[] { 0, 1, 2 }.Select(i => GameHost.Text(Item("VipRewardPanel(Clone)", i) + "/mTips")));
            // The VIP 1 pack is marked as gained, and the VIP 3 pack, above the player's VIP 2,
            // shows the VIP button.
            Assert.NotNull(GameHost.Find(Item("VipRewardPanel(Clone)", 0) + "/mGainedObj"));
            Assert.NotNull(GameHost.Find(Item("VipRewardPanel(Clone)", 2) + "/mVIPBtn"));

            // the VIP 1 pack holds a package, whose contents open on a click
            GameHost.Find(Item("VipRewardPanel(Clone)", 0) + "/mItemGrid/ModelGiftItem(Clone)[0]/mIcon").SendMessage("OnItemClick");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgPkgInfo(Clone)") != null));
            Assert.Equal("Soul stone chest", GameHost.Text("DlgPkgInfo(Clone)/mTitle"));
            // The package lists two contents, counted 3 and 2, and has no third row.
            Assert.Equal(new[] { "3", "2" }, new[] { 0, 1 }.Select(i => GameHost.Text("DlgPkgInfo(Clone)/mItemCount" + i)));
            Assert.Null(GameHost.Find("DlgPkgInfo(Clone)/mItemList2"));
            GameHost.Find("DlgPkgInfo(Clone)").SendMessage("OnCloseButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgPkgInfo(Clone)") == null));

            // The VIP 2 pack can be claimed and gives two rewards, in order: gold, then a soul
            // stone.
            GameHost.Find(Item("VipRewardPanel(Clone)", 1)).SendMessage("OnCompeteButtonClick");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgGetReward(Clone)/container/JumpItem(Clone)[1]") != null));
            Assert.Equal(new[] { "gold", "Lyra's soul stone" }, new[] { 0, 1 }.Select(i => GameHost.Text("DlgGetReward(Clone)/container/JumpItem(Clone)[" + i + "]/container/mRewardItemPref(Clone)/NameLabel")));
        }
    }

    [Fact]
    public void EachActivityOpensItsOwnPanelWithItsRewards()
    {
        using (new GameHost())
        {
            OpenActivity("First recharge");
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Activities + "FirstRechargePanel(Clone)/mChargeButton") != null));
            // Each entry holds the tab name, the panel clone it opens, a label path inside that
            // panel and the text the label must reach.
            var panels = new[]
            {
                ("Level rewards", "LevelPanel(Clone)", "mActivitiesItem/mTips", "Level 10 pack"),
                ("Recharge rewards", "RechargeLimitPanel(Clone)", "mConsumeText", "$ 5"),
                ("Spending rewards", "ConsumeLimitPanel(Clone)", "mConsumeText", "120"),
                ("Lucky wheel", "LotteryPanel(Clone)", "MyRecordLabel", "You drew 100 gems"),
                ("Limited offers", "LimitAmountPanel(Clone)", "mGrid/item_1[0]/mLeftCountText", "[00FF00]2[-] left"),
                ("Staff thanks", "ArthasPanel(Clone)", "currentVIPLabel", "2"),
                ("VIP packs", "VipBuyPanel(Clone)", "mGrid/RechargeActivitiesItem(Clone)[0]/mBuyPriceText", "500"),
                ("Level race", "LevelUpdatePanel(Clone)", "mActivitiesItem/mTips", "Reach level 11"),
                ("Daily recharge", "DailyRecharge(Clone)", "mActivitiesItem/mTips", "Recharge any amount today"),
                ("Invite friends", "InviteCodePanel(Clone)", "InviteCodeLabel", "ALICE37"),
                ("Daily login", "CommonLoginPanel(Clone)", "mActivitiesItem/mTips", "Day 1"),
                ("Total recharge", "CommonRechargePanel(Clone)", "mActivitiesItem/mTips", "Recharge $5 in all"),
                ("Total spending", "CommonConsumePanel(Clone)", "mActivitiesItem/mTips", "Spend 100 gems in all"),
                ("Recharge today", "CommonDailyRechargePanel(Clone)", "mTodayRechargeLabel", "$5"),
                ("First recharge today", "CommonFirstDailyRechargePanel(Clone)", "mActivitiesItem/mTips", "First recharge today"),
                ("Recharge every day", "CommonTotalDailyRechargePanel(Clone)", "mActivitiesItem/mTips", "Recharge 1 day"),
            };
            foreach (var (tab, panel, label, text) in panels)
            {
                UICamera.Click(Tab(tab).transform.Find("mToggle").gameObject);
                // RunUntil's result is not checked; the Assert after it puts the tab name on both
                // sides, so a failure names the panel.
                GameHost.RunUntil(() => GameHost.Text(Activities + panel + "/" + label) == text);
                Assert.Equal(tab + ": " + text, tab + ": " + GameHost.Text(Activities + panel + "/" + label));
            }

            // the staff-thanks gift is taken, as the common ones are
            UICamera.Click(Tab("Staff thanks").transform.Find("mToggle").gameObject);
            // The staff-thanks panel has a compete button, and OnGainButton on the panel brings up
            // a reward dialog with a second item.
            Assert.NotNull(GameHost.Find(Activities + "ArthasPanel(Clone)/CompeteButton"));
            GameHost.Find(Activities + "ArthasPanel(Clone)").SendMessage("OnGainButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgGetReward(Clone)/container/JumpItem(Clone)[1]") != null));
        }
    }

    [Fact]
    public void TheAdvertsShownAgainStartFromTheFirst()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("showActivitesTipsPanel");
            // Three closes step through the adverts, and the panel goes after the third.
            for (int i = 0; i < 3; i++) GameHost.Find("ActivitiesTipPanel(Clone)").SendMessage("OnCloseButton");
            Assert.Null(GameHost.Find("ActivitiesTipPanel(Clone)"));

            // the second showing closes, as the first, only after its third advert
            GameHost.Find("WorldUI").SendMessage("showActivitesTipsPanel");
            // One close on the new showing leaves the panel up, so the count starts again from the
            // first advert.
            GameHost.Find("ActivitiesTipPanel(Clone)").SendMessage("OnCloseButton");
            Assert.NotNull(GameHost.Find("ActivitiesTipPanel(Clone)"));
        }
    }

    [Fact]
    public void TheWheelThatAnAdvertLeadsToStopsOnTheDrawnSlotAndAddsItsRecord()
    {
        using (new GameHost())
        {
            // the third advert opens the activities on the wheel
            GameHost.EnterWorldMap();
            // Two closes bring up the third advert, and its item button opens the activities
            // window on the wheel.
            GameHost.Find("WorldUI").SendMessage("showActivitesTipsPanel");
            GameHost.Find("ActivitiesTipPanel(Clone)").SendMessage("OnCloseButton");
            GameHost.Find("ActivitiesTipPanel(Clone)").SendMessage("OnCloseButton");
            GameHost.Find("ActivitiesTipPanel(Clone)/mADItem").SendMessage("OnButtonClick");
            const string Wheel = Activities + "LotteryPanel(Clone)";
            // The sixth slot's gift shows the wheel is filled; slot 2 holds a count of 3.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Wheel + "/items5/RechargeActivitiesGift(Clone)") != null));
            Assert.Equal("3", GameHost.Text(Wheel + "/items2/RechargeActivitiesGift(Clone)/CountLabel"));
            Assert.True(GameHost.Find(Wheel + "/mLotteryBtn").GetComponent<UIButton>().isEnabled);

            GameHost.Find(Wheel).SendMessage("OnStartLotteryButton");
            // Once the Lotteried object is gone the draw button must be off. Within 30 s the
            // Lotterying object goes too; the selector must then sit on slot 2 and the button be
            // on again.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Wheel + "/Lotteried") == null));
            Assert.False(GameHost.Find(Wheel + "/mLotteryBtn").GetComponent<UIButton>().isEnabled);
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Wheel + "/Lotterying") == null, 30));
            Assert.Equal(GameHost.Find(Wheel + "/items2").transform.localPosition, GameHost.Find(Wheel + "/mItemSelectObj").transform.localPosition);
            // The new draw's line comes first, and the earlier 100-gem record follows on the next
            // line.
            Assert.Equal("You drew 3 Lyra's soul stones\nYou drew 100 gems", GameHost.Text(Wheel + "/MyRecordLabel"));
            Assert.True(GameHost.Find(Wheel + "/mLotteryBtn").GetComponent<UIButton>().isEnabled);
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgGetReward(Clone)/container/JumpItem(Clone)") != null));
        }
    }

    [Fact]
    public void TheInviteCodePageShowsTheCodeAndItsRewardIsTaken()
    {
        using (new GameHost())
        {
            OpenActivity("Invite friends");
            const string Page = Activities + "InviteCodePanel(Clone)";
            // The page shows the code and 2 invited friends; the first reward row can be claimed,
            // and the second is not yet reached.
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Page + "/InviteCodeLabel") == "ALICE37"));
            Assert.Equal("2", GameHost.Text(Page + "/InviteFriendsLabel"));
            Assert.NotNull(GameHost.Find(Item("InviteCodePanel(Clone)", 0) + "/mCompeteBtn"));
            Assert.NotNull(GameHost.Find(Item("InviteCodePanel(Clone)", 1) + "/mUnCompeteObj"));
            Assert.True(GameHost.Find(Page + "/InviteButton").GetComponent<UIButton>().isEnabled);

            // The invite button opens a reward dialog, and its gain button gives a third reward
            // item.
            GameHost.Find(Page).SendMessage("OnInviteButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgInviteRewardPanel(Clone)") != null));
            GameHost.Find("DlgInviteRewardPanel(Clone)").SendMessage("OnGainButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgGetReward(Clone)/container/JumpItem(Clone)[2]") != null));
        }
    }

    [Fact]
    public void APackTooDearOrSoldOutIsNotBoughtAndOneWithinReachIsConfirmedFirst()
    {
        // The host is kept so the buy request can be looked for in its log.
        using (GameHost host = new GameHost())
        {
            OpenActivity("VIP packs");
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Item("VipBuyPanel(Clone)", 0) + "/mBuyBtn") != null));
            Assert.NotNull(GameHost.Find(Item("VipBuyPanel(Clone)", 1) + "/mVIPBtn"));
            // Pack 0 costs more gems than the player has: the tip shows at once and no
            // confirmation opens. Pack 1 shows a VIP button.
            GameHost.Find(Item("VipBuyPanel(Clone)", 0)).SendMessage("OnBuyButtonClick");
            Assert.Equal("Not enough gems", GameHost.Tip());
            Assert.Null(GameHost.Find("DlgTipYesNo(Clone)"));

            UICamera.Click(Tab("Limited offers").transform.Find("mToggle").gameObject);
            const string Offers = Activities + "LimitAmountPanel(Clone)/mGrid/";
            // Offer 1 is sold out: a count-over marker stands in place of its buy button, and its
            // count is a red 0.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Offers + "item_1[1]/mCountOverObj") != null));
            Assert.Null(GameHost.Find(Offers + "item_1[1]/mBuyBtn"));
            Assert.Equal("[FF0000]0[-] left", GameHost.Text(Offers + "item_1[1]/mLeftCountText"));

            GameHost.Find(Offers + "item_1[0]").SendMessage("OnBuyButtonClick");
            // Offer 0 is affordable, so a confirmation with its 50-gem price comes first.
            Assert.Equal("Buy this pack for 50 gems?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickCancelButton");
            GameHost.Settle(0.5);
            // After cancelling and waiting half a second, 17001 is not in the server log; it shows
            // up only once OK is pressed.
            Assert.DoesNotContain("17001", host.Server.Log);
            GameHost.Find(Offers + "item_1[0]").SendMessage("OnBuyButtonClick");
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => host.Server.Log.Contains("17001")));
        }
    }
}
