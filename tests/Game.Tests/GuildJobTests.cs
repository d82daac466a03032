/*
 * Drives the guild screens end to end through GameHost. Each test builds a GameHost in a using
 * block and reaches a window by sending UI messages to scene objects found by path. It then waits
 * with RunUntil for a label's text, or for codes to appear in host.Server.Log. Shared constants
 * and the path helpers build those paths, with an index in square brackets picking the n-th cloned
 * sibling. OpenList must run before CreateGuild, and OpenLobby chains the two, so most tests start
 * in a freshly created guild's lobby. Results are also read from, or planted in, data singletons
 * such as PlayerDetailData, SocialityInfoData, BagData and DataManager.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The guild jobs (finding, creating, joining and running a guild), run from the world map against the server stand-in.</summary>
public class GuildJobTests
{
    /// <summary>
    /// Object names of the guild list window and the guild lobby window, used as the root of the
    /// paths built below.
    /// </summary>
    const string List = "SocialityList(Clone)", Lobby = "SocialityPanel(Clone)";

    /// <summary>
    /// Builds the path of a guild row with a zero-based index. For example, Guild(2) gives
    /// "SocialityList(Clone)/mTab/mItemPhototype(Clone)[2]", the third guild listed.
    /// </summary>
    static string Guild(int i) { return List + "/mTab/mItemPhototype(Clone)[" + i + "]"; }

    /// <summary>
    /// Presses OK or Cancel on the yes/no dialog, so call it only after an action that raises that
    /// dialog.
    /// </summary>
    static void Answer(bool yes)
    {
        GameHost.Find("DlgTipYesNo(Clone)").SendMessage(yes ? "OnClickOKButton" : "OnClickCancelButton");
    }

    /// <summary>The guild building (function 7) of a player in no guild opens the guild list.</summary>
    static void OpenList()
    {
        // Function 7 only opens the list when the player is in no guild, so this needs a fresh
        // host rather than one that has already joined or created a guild.
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 7);
        // Waits for the third row's name label so that all three rows the tests read are filled
        // before any assertion runs.
        Assert.True(GameHost.RunUntil(() => GameHost.Text(Guild(2) + "/name") != null));
    }

    /// <summary>From the list, a new guild: its lobby opens on the member tab.</summary>
    static void OpenLobby()
    {
        // CreateGuild starts from the list window, so the list has to be open first.
        OpenList();
        CreateGuild();
    }

    static void CreateGuild()
    {
        // The list's create button opens the create panel, and the panel's own create button
        // confirms the new name.
        GameHost.Find(List).SendMessage("OnClickCreate");
        GameHost.Type(List + "/mCreateObj/mName", "Iron Wolves");
        GameHost.Find(List + "/mCreateObj").SendMessage("OnClickCreate");
        // Waits for both the lobby's gold label and the third member row, because the member list
        // fills after the lobby and the tests read it straight away.
        Assert.True(GameHost.RunUntil(() => GameHost.Text(Lobby + "/mGoldObj") == "5000" && GameHost.Find("mMemberListGroup/mTab/mItemPhototype(Clone)[2]") != null));
    }

    [Fact]
    public void GuildsAreListedFoundAppliedToAndAGuildIsCreated()
    {
        using (GameHost host = new GameHost())
        {
            OpenList();
            // Rows keep the server's order.
            Assert.Equal(new[] { "Storm Riders", "Ash Crows", "Free Hearth" }, Enumerable.Range(0, 3).Select(i => GameHost.Text(Guild(i) + "/name")));
            // Each row's button follows that guild's application state, so the labels differ
            // across the three rows.
            Assert.Equal(new[] { "Apply", "Cancel", "Join" }, Enumerable.Range(0, 3).Select(i => GameHost.Text(Guild(i) + "/btnName")));
            Assert.Equal("9/25", GameHost.Text(Guild(1) + "/member"));

            // a search with no id asks for one; the guild searched for is marked in its page
            GameHost.Find(List).SendMessage("OnClickFind");
            // Confirming the search with an empty field is stopped by a tip, and no 15023 entry
            // reaches the log.
            GameHost.Find(List + "/mFindObj").SendMessage("OnClickFind");
            Assert.Equal("Enter a guild ID.", GameHost.Tip());
            Assert.DoesNotContain("15023", host.Server.Log);
            GameHost.Type(List + "/mFindObj/mName", "36003");
            GameHost.Find(List + "/mFindObj").SendMessage("OnClickFind");
            // Searching id 36003 swaps the Back sprite of row 1. Row 0 keeps the other sprite,
            // which shows that only the found guild is marked.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Guild(1) + "/Back").GetComponent<UISprite>().spriteName == "tongyong_touminghui02"));
            Assert.Equal("tujian_background_kapai02", GameHost.Find(Guild(0) + "/Back").GetComponent<UISprite>().spriteName);

            // applying and cancelling turn the buttons over
            GameHost.Find(Guild(0)).SendMessage("OnClickApply");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Guild(0) + "/btnName") == "Cancel"));
            GameHost.Find(Guild(1)).SendMessage("OnClickApply");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Guild(1) + "/btnName") == "Apply"));

            // creating costs 100 gems and opens the new guild's lobby
            GameHost.Find(List).SendMessage("OnClickCreate");
            // The create panel shows its cost before anything is sent.
            Assert.Equal("100", GameHost.Text(List + "/mCreateObj/mConsume"));
            GameHost.Type(List + "/mCreateObj/mName", "Iron Wolves");
            GameHost.Find(List + "/mCreateObj").SendMessage("OnClickCreate");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Lobby + "/mNameObj") == "Iron Wolves"));
            // Creating closes the list window once the lobby is up.
            Assert.Null(GameHost.Find(List));
            // 320 gems less the 100 for creating leaves 220.
            Assert.Equal("220", GameHost.Text("PlayerInformation/labelGem"));
            Assert.Equal(36001, PlayerDetailData.getCurrent().guildID);
            Assert.Equal("alice", GameHost.Text(Lobby + "/mChiefObj"));
            // The member rows arrive after the lobby's name, so they get a wait of their own.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("mMemberListGroup/mTab/mItemPhototype(Clone)[2]/mName") == "Ulf"));
        }
    }

    /// <summary>
    /// Member rows are addressed without a window root, and the index is zero-based.
    /// </summary>
    static string Member(int i) { return "mMemberListGroup/mTab/mItemPhototype(Clone)[" + i + "]"; }

    [Fact]
    public void TheChiefAppointsAndExpelsMembersAndAnswersApplications()
    {
        using (GameHost host = new GameHost())
        {
            OpenLobby();
            // Borin is the only elder, so the promote label below offers to raise Astrid.
            Assert.Equal(new[] { "Borin", "Astrid", "Ulf" }, Enumerable.Range(0, 3).Select(i => GameHost.Text(Member(i) + "/mName")));
            Assert.Equal(new[] { "Elder", "Member", "Member" }, Enumerable.Range(0, 3).Select(i => GameHost.Text(Member(i) + "/mCareer")));
            Assert.Equal("1 h ago", GameHost.Text(Member(1) + "/mTime"));

            // the chief makes a member an elder, then expels another
            GameHost.Find(Member(1)).SendMessage("OnClick");
            // Opening a member's card waits for its fight value, which is the sign that the card
            // is filled.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("SocialityMemberTips(Clone)/FightLabel") == "5400"));
            Assert.Equal("Make Elder", GameHost.Text("SocialityMemberTips(Clone)/mPromoteLabel"));
            GameHost.Find("SocialityMemberTips(Clone)").SendMessage("OnClickPromote");
            // Promoting both changes the row's career and closes the card, and the wait requires
            // both.
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Member(1) + "/mCareer") == "Elder" && GameHost.Find("SocialityMemberTips(Clone)") == null));
            GameHost.Find(Member(2)).SendMessage("OnClick");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("SocialityMemberTips(Clone)/FightLabel") != null));
            GameHost.Find("SocialityMemberTips(Clone)").SendMessage("OnClickKick");
            Answer(true);
            // Expelling needs the yes answer. Afterwards row [2] is gone while row [1] stays, so
            // exactly one member was removed.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Member(2)) == null));
            Assert.NotNull(GameHost.Find(Member(1)));

            // the applications: one accepted, one refused; each asks for the list again
            GameHost.Find(Lobby).SendMessage("OnClickManage");
            // Applicant rows live in the settings group's grid.
            const string Apply = "mSettingGroup/mGrid/mItemPhototype(Clone)";
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Apply + "[1]/mName") == "Egil"));
            Assert.Equal("Sigrun", GameHost.Text(Apply + "[0]/mName"));
            Assert.Equal("10 min ago", GameHost.Text(Apply + "[0]/mTime"));
            // Settling first lets earlier requests land, so the 15003 count taken here is a
            // baseline that only a later request can raise.
            GameHost.Settle(0.5);
            int asked = host.Server.Log.Count(c => c == "15003");
            GameHost.Find(Apply + "[0]").SendMessage("OnClickBtn");
            // Accepting goes through a yes/no dialog that names the applicant.
            Assert.Equal("Sigrun asks to join the guild.", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(true);
            // Passes only when 15006 is logged and the 15003 count has risen above the baseline.
            Assert.True(GameHost.RunUntil(() => host.Server.Log.Contains("15006") && host.Server.Log.Count(c => c == "15003") > asked));
            GameHost.Settle(0.5);
            asked = host.Server.Log.Count(c => c == "15003");
            // Refusing sends 15007 with no dialog, and the wait again expects the list to be asked
            // for once more.
            GameHost.Find(Apply + "[1]").SendMessage("OnRefuseBtn");
            Assert.True(GameHost.RunUntil(() => host.Server.Log.Contains("15007") && host.Server.Log.Count(c => c == "15003") > asked));
        }
    }

    [Fact]
    public void GoldAndGoodsAreDonatedToTheGuild()
    {
        using (GameHost host = new GameHost())
        {
            OpenLobby();
            GameHost.Find(Lobby).SendMessage("OnClickAssets");
            // Waits on the iron ore count of 30 before reading the other asset cells, since they
            // fill together.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("item_2/CountLabel") == "30"));
            Assert.Equal("5000", GameHost.Text("item_0/CountLabel"));
            Assert.Equal("Moon Crystal", GameHost.Text("item_3/NameLable"));

            // 1000 gold a step: three steps give 3000 gold
            GameHost.Find("item_0").SendMessage("OnDonateButton");
            Assert.Equal("Every 1000 gold gives 10 contribution.", GameHost.Text("mGoldDonate/mRatioLabel"));
            // The input opens at 1000, so two presses of Add make 1000 + 1000 + 1000 = 3000.
            GameHost.Find("mGoldDonate").SendMessage("OnClickAdd");
            GameHost.Find("mGoldDonate").SendMessage("OnClickAdd");
            Assert.Equal("3000", GameHost.Find("mGoldDonate/mInput").GetComponent<UIInput>().value);
            GameHost.Find("mGoldDonate").SendMessage("OnClickOk");
            // The reward dialog names Contribution as what the donation earned.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgGetReward(Clone)/container/JumpItem(Clone)/container/mRewardItemPref(Clone)/NameLabel") == "Contribution"));
            Assert.Equal("7000", GameHost.Text(Lobby + "/mGoldObj"));
            Assert.Equal("170", GameHost.Text(Lobby + "/mContributeObj"));

            // goods: from one up to the 25 iron ore in the bag
            GameHost.Find("item_2").SendMessage("OnDonateButton");
            // The goods count starts at one.
            Assert.Equal("1", GameHost.Text("mGoodsDonate/mGoodsNumLabel"));
            // Max stops at 25, the bag's iron ore, not at the 30 the guild's assets showed.
            GameHost.Find("mGoodsDonate").SendMessage("OnClickMax");
            Assert.Equal("25", GameHost.Text("mGoodsDonate/mGoodsNumLabel"));
            GameHost.Find("mGoodsDonate").SendMessage("OnClickOk");
            // 15009 must appear exactly twice, so an extra send fails the test, while 15027 only
            // needs at least three entries.
            Assert.True(GameHost.RunUntil(() => host.Server.Log.Count(c => c == "15009") == 2 && host.Server.Log.Count(c => c == "15027") >= 3));
            GameHost.Settle(0.5);
        }
    }

    /// <summary>
    /// Shop goods are addressed by zero-based index under the shop's page control.
    /// </summary>
    static string Goods(int i) { return "SocialityShop(Clone)/stagePageControll/Middle/SHopItem(Clone)[" + i + "]"; }

    [Fact]
    public void TheGuildShopSellsForContributionAndIsResetForGems()
    {
        using (GameHost host = new GameHost())
        {
            OpenLobby();
            GameHost.Find(Lobby).SendMessage("OnClickFacilities");
            GameHost.Find("mFacilitiesGroup").SendMessage("OnClickShop");
            // Waits for the fourth good before reading the first three names.
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Goods(3) + "/NameLabel") == "Ascension Stone"));
            Assert.Equal(new[] { "Iron Ore", "Moon Crystal", "Steel Ingot" }, Enumerable.Range(0, 3).Select(i => GameHost.Text(Goods(i) + "/NameLabel")));
            Assert.Equal("150", GameHost.Text("SocialityShop(Clone)/mContributeLabel"));

            // 200 contribution for the stone, 150 earned: not bought
            GameHost.Find(Goods(3)).SendMessage("OnButton");
            // The price is shown in red because 200 is more than the 150 contribution held.
            Assert.Equal("[FF0000]200[-]", GameHost.Text("BuyItemPanle(Clone)/MoneyLabel"));
            // The purchase is refused locally with a tip, so no 15017 entry is logged.
            GameHost.Find("BuyItemPanle(Clone)").SendMessage("OnBuyButton");
            Assert.Equal("You cannot afford this item.", GameHost.Tip());
            Assert.DoesNotContain("15017", host.Server.Log);
            GameHost.Find("BuyItemPanle(Clone)").SendMessage("CloseButton");
            // The buy panel is closed and the host settled before the next good is opened.
            GameHost.Settle(0.5);

            // five iron ore for 40: sold out, and in the bag
            GameHost.Find(Goods(0)).SendMessage("OnButton");
            GameHost.Find("BuyItemPanle(Clone)").SendMessage("OnBuyButton");
            // A bought good is marked by a NoSell child appearing on its cell.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Goods(0) + "/NoSell") != null));
            // The bag held 25 of item 6005, so buying five makes 30.
            Assert.Equal(30, BagData.GetItemCount(6005));
            Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgGetReward(Clone)/container/JumpItem(Clone)/container/mRewardItemPref(Clone)/NameLabel") == "Iron Ore"));

            // a reset for 20 gems brings other goods (the buy asked for the player's 320 gems again)
            GameHost.Find("SocialityShop(Clone)").SendMessage("OnRefreshButton");
            // A reset always asks first and states the gem price.
            Assert.Equal("Refresh the goods for 20 gems?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(true);
            // After the reset, Steel Ingot is first and there is no third cell, so the shop shows
            // fewer goods than before.
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Goods(0) + "/NameLabel") == "Steel Ingot" && GameHost.Find(Goods(2)) == null));
            // 320 gems less the 20 for the reset leaves 300.
            Assert.Equal("300", GameHost.Text("SocialityShop(Clone)/mDiamondLabel"));
        }
    }

    /// <summary>
    /// The guild technology window's name, the root of the paths in the technology test.
    /// </summary>
    const string Tech = "SocialityTechnology(Clone)";

    [Fact]
    public void ATechnologyIsResearchedAndAnotherLearned()
    {
        using (GameHost host = new GameHost())
        {
            OpenLobby();
            GameHost.Find(Lobby).SendMessage("OnClickFacilities");
            GameHost.Find("mFacilitiesGroup").SendMessage("OnClickTech");
            // The single learned technology row is addressed without an index and starts at Lv.1.
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Tech + "/mLearnGrid/mPrefab(Clone)/Level") == "Lv.1"));
            // The buff summary ends each line with a newline, so the expected text keeps the
            // trailing one.
            Assert.Equal("Shield Wall: damage taken -2%\n", GameHost.Text(Tech + "/mBuffDetailLabel"));
            // the chief can raise Shield Wall and learn War Drums; Swift Oars wants guild level 3
            Assert.NotNull(GameHost.Find(Tech + "/mLearnGrid/mPrefab(Clone)/RedPoint"));
            Assert.NotNull(GameHost.Find(Tech + "/mUnLearnGrid/mPrefab(Clone)[0]/RedPoint"));
            Assert.Null(GameHost.Find(Tech + "/mUnLearnGrid/mPrefab(Clone)[1]/RedPoint"));

            GameHost.Find(Tech + "/mLearnGrid/mPrefab(Clone)").SendMessage("OnClickItem");
            Assert.Equal("Heroes take 4% less damage.", GameHost.Text("mSocialityTechUprade/NextEffect"));
            // The cost is shown in green because the guild's 5000 gold covers 1000, and the
            // upgrade button is enabled to match.
            Assert.Equal("[00FF00]1000[-]", GameHost.Text("mSocialityTechUprade/needGuildGold"));
            Assert.True(GameHost.Find("mSocialityTechUprade/UpgradeBtn").GetComponent<UIButton>().isEnabled);
            GameHost.Find("mSocialityTechUprade").SendMessage("OnClickUpgrade");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Tech + "/mLearnGrid/mPrefab(Clone)/Level") == "Lv.2"));
            // After the upgrade, mAllianceTechList holds a single id.
            Assert.Equal(new List<int> { 36102 }, DataManager.Instance.getData<SocialityTechnologyData>().mAllianceTechList);

            GameHost.Settle(0.5);
            // The technology that needs guild level 3 shows that level in red, and its Learn
            // button is disabled.
            GameHost.Find(Tech + "/mUnLearnGrid/mPrefab(Clone)[1]").SendMessage("OnClickItem");
            Assert.Equal("[FF0000]3[-]", GameHost.Text("mSocialityTechLearn/Level"));
            Assert.False(GameHost.Find("mSocialityTechLearn/Learn").GetComponent<UIButton>().isEnabled);
            // The learn panel is closed and the host settled before the other technology is
            // opened.
            GameHost.Find("mSocialityTechLearn").SendMessage("OnCloseBtn");
            GameHost.Settle(0.5);
            GameHost.Find(Tech + "/mUnLearnGrid/mPrefab(Clone)[0]").SendMessage("OnClickItem");
            Assert.Equal("War Drums", GameHost.Text("mSocialityTechLearn/Name"));
            GameHost.Find("mSocialityTechLearn").SendMessage("OnClickLearn");
            // The learned grid now has two rows, so the new one is read at [1]. The unlearned grid
            // no longer answers to [0], and the list gains a second id after the first.
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Tech + "/mLearnGrid/mPrefab(Clone)[1]/Level") == "Lv.1"));
            Assert.Null(GameHost.Find(Tech + "/mUnLearnGrid/mPrefab(Clone)[0]"));
            Assert.Equal(new List<int> { 36102, 36201 }, DataManager.Instance.getData<SocialityTechnologyData>().mAllianceTechList);
        }
    }

    [Fact]
    public void TheGuildLotteryIsDrawnUntilNoDrawIsLeft()
    {
        using (GameHost host = new GameHost())
        {
            OpenLobby();
            GameHost.Find(Lobby).SendMessage("OnClickFacilities");
            GameHost.Find("mFacilitiesGroup").SendMessage("OnClickLottery");
            const string Lottery = "SocialityLottery(Clone)";
            // Shows the counts of the first four prizes on the wheel.
            Assert.Equal(new[] { "10", "5000", "1", "50" }, Enumerable.Range(0, 4).Select(i => GameHost.Text(Lottery + "/items" + i + "/RechargeActivitiesGift(Clone)/CountLabel")));
            Assert.Equal("Attempts today: 1/3", GameHost.Text(Lottery + "/mLeftTimes"));
            // Shows contribution held against the cost of one draw, 150 against 50.
            Assert.Equal("Contribution: 150/50", GameHost.Text(Lottery + "/mComsume"));

            // the wheel stops on the third prize, a moon crystal, for 50 contribution; the bag is asked for again
            GameHost.Find(Lottery).SendMessage("OnStartLotteryButton");
            // The wheel runs before the reward dialog opens, so this wait is given the extra
            // argument 20.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgGetReward(Clone)/container/JumpItem(Clone)/container/mRewardItemPref(Clone)/NameLabel") == "Moon Crystal", 20));
            // The selector ends on items2, the third prize, the same cell as the moon crystal
            // reward.
            Assert.Equal(GameHost.Find(Lottery + "/items2").transform.localPosition, GameHost.Find(Lottery + "/mItemSelectObj").transform.localPosition);
            // One 3000 entry comes from loading and one from the draw's request for the bag.
            Assert.Equal(2, host.Server.Log.Count(c => c == "3000"));
            Assert.Equal("Attempts today: 0/3", GameHost.Text(Lottery + "/mLeftTimes"));
            // 150 contribution less the 50 draw cost leaves 100.
            Assert.Equal("100", GameHost.Text(Lottery + "/mContributeValue"));

            GameHost.Find(Lottery).SendMessage("OnStartLotteryButton");
            // With no attempts left the draw is refused locally, so 15026 stays at the single
            // entry from the first draw.
            Assert.Equal("No draws left today.", GameHost.Tip());
            Assert.Equal(1, host.Server.Log.Count(c => c == "15026"));
        }
    }

    [Fact]
    public void TheGuildIsUpgradedWhenItsExperienceFundsAndGoodsSuffice()
    {
        using (GameHost host = new GameHost())
        {
            OpenLobby();
            // Experience of 3200 already passes the 3000 needed, so the upgrade panel can allow
            // the upgrade.
            Assert.Equal("3200/3000", GameHost.Text(Lobby + "/mExpLabel"));
            GameHost.Find(Lobby).SendMessage("OnUpdateButton");
            // Needed goods (5 of 3) and gold (5000 of 4000) are both shown in green, and the
            // button is enabled only when every requirement is met.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("mUpdateGroup/UpdateNeedItemCountLabel") == "[00FF00]5/3[-]"));
            Assert.Equal("[00FF00]5000/4000[-]", GameHost.Text("mUpdateGroup/mGold"));
            Assert.True(GameHost.Find("mUpdateGroup/UpdateButton").GetComponent<UIButton>().isEnabled);

            // the upgrade asks for the guild info again, which shows the result
            GameHost.Find("mUpdateGroup").SendMessage("ClickUpgrade");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("SocialityUpgradeResultPanel(Clone)/mLev2") == "Lv. 2"));
            Assert.Equal("Lv. 1", GameHost.Text("SocialityUpgradeResultPanel(Clone)/mLev1"));
            Assert.Equal("Level 2: 25 members, the guild lottery.", GameHost.Text("SocialityUpgradeResultPanel(Clone)/mContent"));
            // The upgrade panel closes after the result panel opens.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("mUpdateGroup") == null));
            Assert.Contains("15019", host.Server.Log);
        }
    }

    [Fact]
    public void TheChiefChangesTheNoticeTheConditionsAndTheName()
    {
        using (GameHost host = new GameHost())
        {
            OpenLobby();
            GameHost.Find(Lobby).SendMessage("OnSetNoticeButton");
            // The notice field opens holding the current notice.
            Assert.Equal("Hunt together, feast together.", GameHost.Find("mSetNoticeGroup/mInput").GetComponent<UIInput>().value);
            // Clearing the field makes the confirm stop with a tip, and no 15014 entry is logged.
            GameHost.Type("mSetNoticeGroup/mInput", "");
            GameHost.Find("mSetNoticeGroup").SendMessage("OnClickConfirm");
            Assert.Equal("Write a notice first.", GameHost.Tip());
            Assert.DoesNotContain("15014", host.Server.Log);
            GameHost.Type("mSetNoticeGroup/mInput", "Raid at dusk.");
            GameHost.Settle(0.5);
            // Takes a baseline of the 15000 count so the wait below can see the guild info
            // requested after saving.
            int asked = host.Server.Log.Count(c => c == "15000");
            GameHost.Find("mSetNoticeGroup").SendMessage("OnClickConfirm");
            // the guild info is asked for again once the notice is saved
            Assert.True(GameHost.RunUntil(() => host.Server.Log.Contains("15014") && host.Server.Log.Count(c => c == "15000") > asked));
            GameHost.Settle(0.5);

            // joining without approval from level 15
            GameHost.Find(Lobby).SendMessage("OnClickManage");
            // The level condition starts at 10. The check image shows that approval is currently
            // required, and clicking the check turns it off.
            Assert.Equal("10", GameHost.Find("mSettingGroup/mLevCondition").GetComponent<UIInput>().value);
            Assert.NotNull(GameHost.Find("mSettingGroup/mCheckImg"));
            GameHost.Find("mSettingGroup").SendMessage("OnClickCheck");
            GameHost.Type("mSettingGroup/mLevCondition", "15");
            GameHost.Find("mSettingGroup").SendMessage("OnClickOk");
            Assert.True(GameHost.RunUntil(() => GameHost.Tip() == "Saved."));
            Assert.False(SocialityInfoData.getCurrent().needApproval);
            // Saving writes both settings into SocialityInfoData.
            Assert.Equal(15, SocialityInfoData.getCurrent().minApprovalLevel);

            // a new name for the guild's steel ingot
            Assert.Equal("[00FF00]1/1[-]", GameHost.Text("mSettingGroup/RenameTakeItemCount"));
            GameHost.Type("mSettingGroup/SocilityNameInput", "Grey Wolves");
            GameHost.Find("mSettingGroup").SendMessage("OnRenameBtn");
            Assert.Equal("Sure Take 1 Steel Ingot Reanme Sociality Name?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(true);
            Assert.True(GameHost.RunUntil(() => SocialityInfoData.getCurrent().guildName == "Grey Wolves"));
            // the guild pays the ingot, not the player's bag
            Assert.Equal(2, BagData.GetItemCount(6007));
            // The bag keeps its 2 of item 6007, while the guild's assets go from 1 to 0.
            Assert.Equal(0, SocialityAssetsData.GetAssetCount(6007));
        }
    }

    [Fact]
    public void TheDailyLogIsReadAndTheGuildIsLeft()
    {
        using (GameHost host = new GameHost())
        {
            OpenLobby();
            GameHost.Find(Lobby).SendMessage("OnClickLog");
            // The label can be null before the log loads, hence the empty-string fallback. The
            // wait ends once the last entry, which names Ulf, is there.
            Assert.True(GameHost.RunUntil(() => (GameHost.Text("mDailyLogGroup/mLabel") ?? "").Contains("Ulf")));
            Assert.Equal(new[] { "09:12 Astrid donated 2000 gold.", "10:40 Borin was appointed elder.", "11:05 Ulf joined the guild.", "" },
                GameHost.Text("mDailyLogGroup/mLabel").Split(System.Environment.NewLine));
            // The member list is hidden while the daily log is shown.
            Assert.Null(GameHost.Find("mMemberListGroup"));

            GameHost.Find(Lobby).SendMessage("OnClickQuit");
            Assert.Equal("Leave the guild? You cannot join another for a while.", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(true);
            // Leaving closes the lobby and clears the player's guild id to 0.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Lobby) == null));
            Assert.Equal(0, PlayerDetailData.getCurrent().guildID);
        }
    }

    [Fact]
    public void AnotherGuildsCardIsViewedAndAppliedTo()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.EnterWorldMap();
            // as the guild tab of the ranks opens it, with the guild's id
            UIWindowManager.Instance.OpenWindow(WindowID.SocialityViewInfoPanel, 36002L);
            const string Card = "SocialityViewInfoPanel(Clone)";
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Card + "/SocialityNameLable") == "Storm Riders"));
            Assert.Equal(new[] { "Lv.3", "18/30", "Halvard", "VIP5", "Only the brave." }, new[] { "SocialityLevelLabel", "SocialityMemberCountLabel", "MasterNameLabel", "MasterVIPLabel", "AnnounceLabel" }.Select(l => GameHost.Text(Card + "/" + l)));
            Assert.NotNull(GameHost.Find(Card + "/ApplyBtn"));
            // The player has not applied to this guild, so only the apply button exists.
            Assert.Null(GameHost.Find(Card + "/CancelApplyBtn"));

            GameHost.Find(Card).SendMessage("OnApplyBtn");
            // Applying stores an apply result in DataManager and closes the card, and the wait
            // needs both.
            Assert.True(GameHost.RunUntil(() => DataManager.Instance.getData<SocialityApplyResultData>() != null && GameHost.Find(Card) == null));
            Assert.Equal(36002, DataManager.Instance.getData<SocialityApplyResultData>().allianceId);
        }
    }

    [Fact]
    public void RankGuildLevelAndTheQuitPunishmentLimitWhatAPlayerMayDo()
    {
        using (new GameHost())
        {
            // a player who left a guild lately sees the time before he may join again, counting down
            OpenList();
            // Replaces the list data with an empty guild list and a punishment of 3725 seconds.
            // Raising the list event makes the open window redraw from that data.
            Singleton<DataManager>.Instance.setData<SocialityListData>(new SocialityListData { punishTime = 3725, memberList = new List<SocialityListItem>() });
            NotifyManager.RaiseEvent(SocialityEvent.SocialityListRequest.ToString());
            // 3725 seconds is 1 hour, 2 minutes and 5 seconds, shown as 1:02:05.
            Assert.Equal("1:02:05", GameHost.Text(List + "/mPunishTimeLabel"));
            // 25 frames of 0.05 s make 1.25 s, so the whole-second countdown drops by one to
            // 1:02:04.
            for (int i = 0; i < 25; i++) Engine.Frame(0.05f);
            Assert.Equal("1:02:04", GameHost.Text(List + "/mPunishTimeLabel"));

            // the lottery opens at guild level 2
            CreateGuild();
            GameHost.Settle(0.5);
            // Setting the guild level to 1 after creation puts the lottery below its opening
            // level.
            SocialityInfoData.getCurrent().level = 1;
            GameHost.Find(Lobby).SendMessage("OnClickFacilities");
            GameHost.Find("mFacilitiesGroup").SendMessage("OnClickLottery");
            Assert.Equal("Opens at guild level 2.", GameHost.Tip());
            Assert.Null(GameHost.Find("SocialityLottery(Clone)"));

            // a member's card: the chief may do all to an elder, an elder only expel a member, and no one touch his betters
            const string Tips = "SocialityMemberTips(Clone)";
            // Lists which of the three action buttons the open member card shows, in a fixed
            // order.
            string[] Actions() { return new[] { "mChiefBtn", "mPromoteBtn", "mKickBtn" }.Where(b => GameHost.Find(Tips + "/" + b) != null).ToArray(); }
            // As chief, the player viewing the elder card passed with 1 gets all three buttons,
            // and the promote label offers demotion.
            UIWindowManager.Instance.OpenWindow(WindowID.SocialityMemberTipsWnd, 36011L, 1);
            Assert.Equal(new[] { "mChiefBtn", "mPromoteBtn", "mKickBtn" }, Actions());
            Assert.Equal("Make Member", GameHost.Text(Tips + "/mPromoteLabel"));
            UIWindowManager.Instance.CloseWindow(WindowID.SocialityMemberTipsWnd);
            // Setting the player's own career to 1, the value passed for the elder card, makes the
            // player an elder for the cards that follow.
            SocialityInfoData.getCurrent().career = 1;
            UIWindowManager.Instance.OpenWindow(WindowID.SocialityMemberTipsWnd, 36012L, 0);
            Assert.Equal(new[] { "mKickBtn" }, Actions());
            UIWindowManager.Instance.CloseWindow(WindowID.SocialityMemberTipsWnd);
            UIWindowManager.Instance.OpenWindow(WindowID.SocialityMemberTipsWnd, 36011L, 1);
            // An elder opening another elder's card gets no buttons at all. The name label still
            // fills, so the card itself does open.
            Assert.Empty(Actions());
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Tips + "/NameLable") == "Borin"));
        }
    }
}
