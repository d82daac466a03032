/*
 * Drives the friend panel, the chat panel and the friend fight through the UI as a player would,
 * against the GameHost's in-process server, whose canned replies fix the names, counts and items
 * asserted. Helpers reach UI objects by hierarchy path, where instantiated prefabs carry "(Clone)"
 * and an index suffix. They invoke the UI's handlers with SendMessage and then wait with RunUntil
 * for a label or value to change before reading it. Requests the game sent are checked through the
 * server's log of command codes. Each test ends with Finish, so replies still on their way are
 * read before the host disposes the server.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Friends (the friend panel, function 56), the chat panel of the battle map and the world map, and the friend fight, against the server stand-in.</summary>
public class FriendChatJobTests
{
    /// <summary>
    /// Path of the row at index i in the main friend grid; index 0 is the first friend listed.
    /// </summary>
    static string Friend(int i) { return "mMainGroup/mGrid/mFriendItemPref(Clone)[" + i + "]"; }

    static string[] Names(string grid, int count)
    {
        // A missing row gives null in the array, so a shorter list fails the caller's equality
        // check instead of throwing.
        return Enumerable.Range(0, count).Select(i => GameHost.Text(grid + "/mFriendItemPref(Clone)[" + i + "]/NameLabel")).ToArray();
    }

    static void OpenFriendPanel()
    {
        GameHost.EnterWorldMap();
        // Function 56 is the friend panel, opened the way the world map's buttons open functions.
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 56);
        // The third row's name appearing means the friend list reply has been handled.
        Assert.True(GameHost.RunUntil(() => GameHost.Text(Friend(2) + "/NameLabel") != null));
        // the application list is asked for after the friend list
        GameHost.Settle();
    }

    /// <summary>Borin's card: his view and his wish list come back one after the other.</summary>
    static void ViewBorin()
    {
        // Opens the first friend's card.
        GameHost.Find(Friend(0)).SendMessage("OnClickItem");
        // Waits for the third wish-list entry, since the wish list reply arrives after the view
        // reply.
        Assert.True(GameHost.RunUntil(() => GameHost.Text("mFriendInfoGroup/ItemNameList2") != null));
    }

    /// <summary>The row of this sender in a channel's group (a chat refresh may bring the same lines twice).</summary>
    static string Row(string group, string sender)
    {
        // When only one copy exists, its path has no index suffix, so the plain path is tried
        // first; after that, indexed copies are walked until Find returns null. The first match
        // wins, and null means no row has this sender.
        string row = group + "/mTable/mItemPrefab(Clone)";
        if (GameHost.Text(row + "/oName") == sender) return row;
        for (int i = 0; GameHost.Find(row + "[" + i + "]") != null; i++)
            if (GameHost.Text(row + "[" + i + "]/oName") == sender) return row + "[" + i + "]";
        return null;
    }

    /// <summary>Lets the requests still on their way come back before the stand-in stops (a connection it drops unread resets the game's socket).</summary>
    static void Finish() { GameHost.Settle(1); }

    /// <summary>
    /// Compares the exact tip text; when no tip is shown, Tip() is null and this is false.
    /// </summary>
    static bool Tip(string text) { return GameHost.Tip() == text; }

    /// <summary>From Borin's card to the friend fight's formation in the battle map, where the chat panel opens too.</summary>
    static GameObject OpenFriendFightFormation()
    {
        OpenFriendPanel();
        ViewBorin();
        GameHost.Find("mFriendInfoGroup").SendMessage("OnFighButton");
        // Up to 30 seconds, because entering the battle map takes longer than the default wait.
        Assert.True(GameHost.RunUntil(() => GameHost.Find("FormationPanel_FriendFight(Clone)") != null, 30));
        // Gives the battle map's chat panel time to come up before it is used.
        GameHost.Settle(2);
        return GameHost.Find("FormationPanel_FriendFight(Clone)");
    }

    /// <summary>Slides the chat panel in; the first slide asks for the chat lines.</summary>
    static void OpenChat()
    {
        GameHost.Find("ChatPanel(Clone)").SendMessage("OnClickChat");
        // Waits for the second world row, so the chat list reply has filled more than one line.
        Assert.True(GameHost.RunUntil(() => GameHost.Text("mWorldChatGroup/mTable/mItemPrefab(Clone)[1]/oName") != null));
    }

    [Fact]
    public void FriendsAndRecommendedPlayersAreListedAndASearchedPlayerIsAskedToBeAFriend()
    {
        using (new GameHost())
        {
            OpenFriendPanel();
            Assert.Equal(new[] { "Borin", "Edda", "Hakon" }, Names("mMainGroup/mGrid", 3));
            // Three friends of a capacity of 30.
            Assert.Equal("3/30", GameHost.Text("FriendCountLabel"));
            // The second friend is offline, and the label shows how long ago they were last seen.
            Assert.Equal("2 h ago", GameHost.Text(Friend(1) + "/OnlineLabel"));
            // the two applications waiting light the red dot
            Assert.NotNull(GameHost.Find("mMainGroup/ApplyRedSprite"));

            GameHost.Find("mMainGroup").SendMessage("OnLookAddButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("mLookAddGroup/mGrid/friendRecomitem0/NameLabel") != null));
            // Magnus (state 2) is left out; Liv, not yet asked, comes before Knut, already asked
            Assert.Equal("Liv", GameHost.Text("mLookAddGroup/mGrid/friendRecomitem0/NameLabel"));
            Assert.Equal("Knut", GameHost.Text("mLookAddGroup/mGrid/friendRecomitem1/NameLabel"));
            Assert.Null(GameHost.Find("mLookAddGroup/mGrid/friendRecomitem2"));
            // Once a player has been asked, their row swaps the apply button for the applied
            // label.
            Assert.Null(GameHost.Find("friendRecomitem1/ApplyButton"));
            Assert.NotNull(GameHost.Find("friendRecomitem1/AppliedLabel"));

            // The search result replaces the list with a single RecommentItem row, which is
            // handled the same way as a recommended row.
            GameHost.Type("mLookAddGroup/mInput", "Nora");
            GameHost.Find("mLookAddGroup").SendMessage("OnSerchButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RecommentItem/NameLabel") == "Nora"));
            GameHost.Find("RecommentItem").SendMessage("OnApplyButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("RecommentItem/AppliedLabel") != null));
            Assert.Null(GameHost.Find("RecommentItem/ApplyButton"));
            Finish();
        }
    }

    [Fact]
    public void ApplicationsAreAgreedToAndRefusedAndAFriendIsDeleted()
    {
        using (GameHost host = new GameHost())
        {
            OpenFriendPanel();
            GameHost.Find("mMainGroup").SendMessage("OnApplyListButton");
            // The two waiting applications, listed in order.
            Assert.Equal(new[] { "Ingrid", "Jarl" }, Names("mApplyGroup/mGrid", 2));

            GameHost.Find("mApplyGroup/mGrid/mFriendItemPref(Clone)[0]").SendMessage("OnAgreeButton");
            // Waits on the data count rather than the UI, because the count drops only when the
            // agree reply is handled.
            Assert.True(GameHost.RunUntil(() => FriendApplyListData.GetApplyCount() == 1));
            // Ingrid's row is hidden, Jarl's stays
            Assert.Null(GameHost.Find("mApplyGroup/mGrid/mFriendItemPref(Clone)[0]"));
            Assert.Equal("Jarl", GameHost.Text("mApplyGroup/mGrid/mFriendItemPref(Clone)[1]/NameLabel"));
            GameHost.Find("mApplyGroup/mGrid/mFriendItemPref(Clone)[1]").SendMessage("OnRefuseButton");
            Assert.True(GameHost.RunUntil(() => FriendApplyListData.GetApplyCount() == 0));
            Assert.Null(GameHost.Find("mApplyGroup/mGrid/mFriendItemPref(Clone)[1]"));
            // With no applications left, the red dot is removed.
            Assert.Null(GameHost.Find("mMainGroup/ApplyRedSprite"));

            ViewBorin();
            Assert.Equal("Iron Wolves", GameHost.Text("mFriendInfoGroup/SocietyNameLabel"));
            GameHost.Find("mFriendInfoGroup").SendMessage("OnDeleteButton");
            // Deleting asks for confirmation first, with the friend's name in colour tags.
            Assert.Equal("Remove [FFFF00]Borin[-] from your friends?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            // The count falls from 3 to 2, and the remaining friends move up.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("FriendCountLabel") == "2/30"));
            Assert.Equal(new[] { "Edda", "Hakon" }, Names("mMainGroup/mGrid", 2));
            // The server log shows request 18007 was sent.
            Assert.Contains("18007", host.Server.Log);
            Finish();
        }
    }

    [Fact]
    public void EnergyIsGivenAndTakenOneByOneAndThenForAllFriends()
    {
        using (new GameHost())
        {
            OpenFriendPanel();
            // one of twenty already sent today, none taken
            Assert.Equal("[00FF00]19/20[-]", GameHost.Text("SendEnergyLabel"));
            // The first friend's row is already marked as sent.
            Assert.Equal("Sent", GameHost.Text(Friend(0) + "/GiveEnergyLable"));

            GameHost.Find(Friend(1)).SendMessage("OnGiveButton");
            // Sending to the second friend uses up one of the day's sends (19 to 18) and shows 42
            // points.
            Assert.True(GameHost.RunUntil(() => Tip("Energy sent to [FFFF00]Edda[-].")));
            Assert.Equal("Sent", GameHost.Text(Friend(1) + "/GiveEnergyLable"));
            Assert.Equal("[00FF00]18/20[-]", GameHost.Text("SendEnergyLabel"));
            Assert.Equal("42", GameHost.Text("FriendNumLabel"));

            // Read before taking, so the next assertion can check a gain of exactly 2.
            int energy = PlayerDetailData.getCurrent().energy;
            GameHost.Find(Friend(2)).SendMessage("OnGetButton");
            Assert.True(GameHost.RunUntil(() => Tip("Energy taken.")));
            Assert.Equal(energy + 2, PlayerDetailData.getCurrent().energy);
            // The get button is disabled, not removed.
            Assert.False(GameHost.Find(Friend(2) + "/GetEnergyButton").GetComponent<UIButton>().isEnabled);
            Assert.Equal("[00FF00]19/20[-]", GameHost.Text("ReceiveEnergyLabel"));

            // Sending and taking for all friends needs confirmation.
            GameHost.Find("mMainGroup").SendMessage("OnAllGiveGetButton");
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => Tip("Energy sent and taken for all friends.")));
            // the stand-in names Edda and Hakon on both lists
            Assert.Equal(energy + 6, PlayerDetailData.getCurrent().energy);
            Assert.Equal("Sent", GameHost.Text(Friend(2) + "/GiveEnergyLable"));
            Assert.False(GameHost.Find(Friend(1) + "/GetEnergyButton").GetComponent<UIButton>().isEnabled);
            // Two more sends and two more takes: 18 - 2 = 16 and 19 - 2 = 17.
            Assert.Equal("[00FF00]16/20[-]", GameHost.Text("SendEnergyLabel"));
            Assert.Equal("[00FF00]17/20[-]", GameHost.Text("ReceiveEnergyLabel"));
            Finish();
        }
    }

    [Fact]
    public void ItemsAreAskedForAndOneOfAFriendsWishesIsSent()
    {
        using (new GameHost())
        {
            OpenFriendPanel();
            GameHost.Find("mMainGroup").SendMessage("OnAskButton");
            // the claim store's four items; Lyra's soul stone is the wish already made
            Assert.True(GameHost.RunUntil(() => !string.IsNullOrEmpty(GameHost.Text("mAskGroup/ReceiveCountLabel"))));
            // Two of three gifts received today.
            Assert.Equal("Gifts received today: [00FF00]2/3[-]", GameHost.Text("mAskGroup/ReceiveCountLabel"));
            Assert.Equal(new[] { "10", "10", "5", "5" }, Enumerable.Range(0, 4).Select(i => GameHost.Text("ClaimItemPrefab(Clone)[" + i + "]/mItemCount")));
            Assert.NotNull(GameHost.Find("ClaimItemPrefab(Clone)[1]/BeClaimedObj"));
            // Selecting the first item and confirming saves the wishes, which the reply reports in
            // a tip.
            GameHost.Find("ClaimItemPrefab(Clone)[0]").SendMessage("OnItemSelect");
            GameHost.Find("mAskGroup").SendMessage("OnOKButton");
            Assert.True(GameHost.RunUntil(() => Tip("Your wishes are saved.")));
            // the stand-in keeps the items the request named
            Assert.Equal(new[] { 5001, 5002 }, Singleton<DataManager>.Instance.getData<FriendViewClaimData>().ClaimList.OrderBy(i => i));

            ViewBorin();
            // The friend's card shows the gifts the player can still send today and the friend's
            // three wishes.
            Assert.Equal("Gifts left today: [00FF00]2/3[-]", GameHost.Text("mFriendInfoGroup/CountLabel"));
            Assert.Equal(new[] { "Ragnar's soul stone", "Arena Token", "Knight Shield" }, Enumerable.Range(0, 3).Select(i => GameHost.Text("mFriendInfoGroup/ItemNameList" + i)));
            // Sending the first wish item needs confirmation.
            GameHost.Find("mFriendInfoGroup/ItemList0").SendMessage("OnClickItem");
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => Tip("Gift sent.")));
            // The item count drops to 50 after the gift.
            Assert.Equal(50, BagData.GetItemCount(5001));
            // One gift used: 2/3 becomes 1/3.
            Assert.Equal("Gifts left today: [00FF00]1/3[-]", GameHost.Text("mFriendInfoGroup/CountLabel"));
            Finish();
        }
    }

    [Fact]
    public void AGiftNeedsAFullStackAndAGiftLeftAndAtMostThreeItemsAreAskedFor()
    {
        using (new GameHost())
        {
            OpenFriendPanel();
            ViewBorin();
            // one Knight Shield of the five asked
            GameHost.Find("mFriendInfoGroup/ItemList2").SendMessage("OnClickItem");
            // The gift is refused with a tip and no confirmation dialog.
            Assert.Equal("Not enough items.", GameHost.Tip());
            Assert.Null(GameHost.Find("DlgTipYesNo(Clone)"));

            // two gifts left: the third is refused before any request
            for (int sent = 1; sent <= 2; sent++)
            {
                GameHost.Find("mFriendInfoGroup/ItemList0").SendMessage("OnClickItem");
                GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
                // PresentCount starts at 1 here, so after each gift it is 1 + sent: 2, then 3.
                Assert.True(GameHost.RunUntil(() => Singleton<DataManager>.Instance.getData<FriendViewFriendClaimData>().PresentCount == 1 + sent));
            }
            // The label turns red at 0/3.
            Assert.Equal("Gifts left today: [FF0000]0/3[-]", GameHost.Text("mFriendInfoGroup/CountLabel"));
            GameHost.Find("mFriendInfoGroup/ItemList0").SendMessage("OnClickItem");
            Assert.Equal("No gifts left today.", GameHost.Tip());
            // 50 after one gift in the previous test and 40 after two here, so each gift of this
            // item takes 10.
            Assert.Equal(40, BagData.GetItemCount(5001));

            GameHost.Find("mMainGroup").SendMessage("OnAskButton");
            Assert.True(GameHost.RunUntil(() => !string.IsNullOrEmpty(GameHost.Text("mAskGroup/ReceiveCountLabel"))));
            // Item 1 is already wished for, so picking items 0 and 2 reaches three, and item 3
            // would be a fourth.
            foreach (int i in new[] { 0, 2, 3 }) GameHost.Find("ClaimItemPrefab(Clone)[" + i + "]").SendMessage("OnItemSelect");
            // The fourth pick is refused with a tip, and item 3 gets no selection mark.
            Assert.Equal("You can ask for up to 3 items.", GameHost.Tip());
            Assert.Null(GameHost.Find("ClaimItemPrefab(Clone)[3]/BeClaimedObj"));
            // choosing a chosen item again takes it back, and the fourth fits then
            GameHost.Find("ClaimItemPrefab(Clone)[0]").SendMessage("OnItemSelect");
            Assert.Null(GameHost.Find("ClaimItemPrefab(Clone)[0]/BeClaimedObj"));
            GameHost.Find("ClaimItemPrefab(Clone)[3]").SendMessage("OnItemSelect");
            Assert.NotNull(GameHost.Find("ClaimItemPrefab(Clone)[3]/BeClaimedObj"));
            Finish();
        }
    }

    [Fact]
    public void OnceTheFriendWindowIsOpenedAgainEachGiftAddsTwoFriendshipPoints()
    {
        using (new GameHost())
        {
            OpenFriendPanel();
            // Closes the panel and reopens it through function 56.
            GameHost.Find("FriendPanel(Clone)").SendMessage("OnCloseButton");
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 56);
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Friend(2)) != null));
            // Lets the application list reply come in, as OpenFriendPanel does.
            GameHost.Settle();
            ViewBorin();
            // Each gift after the reopen raises the points by 2: 42, then 44.
            foreach (string points in new[] { "42", "44" })
            {
                GameHost.Find("mFriendInfoGroup/ItemList0").SendMessage("OnClickItem");
                GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
                Assert.True(GameHost.RunUntil(() => GameHost.Text("FriendNumLabel") == points));
            }
            Finish();
        }
    }

    [Fact]
    public void AFriendsTeamIsFoughtFromTheFormationToTheWinPanel()
    {
        using (GameHost host = new GameHost())
        {
            GameObject formation = OpenFriendFightFormation();
            // the energy a friend fight costs at level 12
            Assert.Equal("[00FF00]6[-]", GameHost.Text("FormationPanel_FriendFight(Clone)/EnergyCountLabel"));
            // Picks three heroes, which is fewer than the formation holds.
            foreach (int i in new[] { 3, 4, 5 }) GameHost.Find("cellPrefab(Clone)[" + i + "]").SendMessage("choose");
            formation.SendMessage("sure");
            // Confirming with fewer heroes shows this question.
            Assert.Equal("Up to 5 heroes can fight. Fight with fewer?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");

            // Sela, Kade and Mira against Borin's two heroes from the reply
            Assert.True(GameHost.RunUntil(() => Singleton<HeroManager>.Instance.getEnemies().Count == 2));
            Assert.Equal(3, Singleton<HeroManager>.Instance.getFriends().Count);
            // Up to 90 seconds for the fight to run to the win panel.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("WinPanel(Clone)") != null, 90));
            // Every enemy is at 0 hp or below.
            Assert.Empty(Singleton<HeroManager>.Instance.getEnemies().FindAll(h => h.property.hp > 0));
            // The server log shows request 18301 was sent.
            Assert.Contains("18301", host.Server.Log);

            GameHost.Find("WinPanel(Clone)").SendMessage("exit");
            // Exiting returns to the world map, shown by EnterWorldMap's default account name.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelName") == "alice", 30));
            Finish();
        }
    }

    [Fact]
    public void AHornIsBoughtWhenNoneIsHeldAndAWorldMessageIsSent()
    {
        using (GameHost host = new GameHost())
        {
            OpenFriendFightFormation();
            OpenChat();
            // the system line is filed under the world channel, newest first
            Assert.Equal("System", GameHost.Text("mWorldChatGroup/mTable/mItemPrefab(Clone)[0]/oName"));
            Assert.Equal("Anyone for the arena?", GameHost.Text(Row("mWorldChatGroup", "Borin") + "/oContent"));
            // No horns held.
            Assert.Equal("0", GameHost.Text("HornCountLabel"));

            GameHost.Type("m_worldMsg", "Hello");
            // With no horn, sending offers a purchase instead of sending, and no 14001 request
            // appears.
            GameHost.Find("mWorldChatGroup").SendMessage("OnSendBtn");
            Assert.Equal("Buy 10 horns for 50 gems?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Assert.DoesNotContain("14001", host.Server.Log);
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("HornCountLabel") == "10"));
            // 50 gems paid for the horns, leaving 270.
            Assert.Equal(270, PlayerDetailData.getCurrent().diamond);

            // The typed text is still in the input, so the same message goes out now.
            GameHost.Find("mWorldChatGroup").SendMessage("OnSendBtn");
            // The reply's newest line is at the top.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("mWorldChatGroup/mTable/mItemPrefab(Clone)[0]/oContent") == "Same to you."));
            // Sending uses one horn (10 to 9) and clears the input.
            Assert.Equal("9", GameHost.Text("HornCountLabel"));
            Assert.Equal("", GameHost.Find("m_worldMsg").GetComponent<UIInput>().value);
            Finish();
        }
    }

    [Fact]
    public void AFullWorldChannelDropsItsOldestLinesForNewOnes()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            OpenChat();
            // 48 older lines fill the channel's history to its 50
            Singleton<DataManager>.Instance.worldChatList.AddRange(Enumerable.Range(0, 48).Select(i => new ChatInfo
                { channel = ChatChannel.WORLDMSG, chatMsg = "Line " + i, chatSendTime = "11:00", createTime = 900 - i, playerID = 32003, playerName = "Hakon" }));
            // One of item 20000302 goes into the bag before sending; unlike the horn test, no
            // purchase dialog is confirmed here.
            BagData.AddItem(new BagItemData { itemId = 20000302, itemCount = 1 });
            GameHost.Type("m_worldMsg", "Hello");
            GameHost.Find("mWorldChatGroup").SendMessage("OnSendBtn");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("mWorldChatGroup/mTable/mItemPrefab(Clone)[0]/oContent") == "Same to you."));
            Assert.Equal("Good luck, all!", GameHost.Text("mWorldChatGroup/mTable/mItemPrefab(Clone)[1]/oContent"));
            Assert.Equal("Anyone for the arena?", GameHost.Text("mWorldChatGroup/mTable/mItemPrefab(Clone)[3]/oContent"));
            Assert.Equal("Line 45", GameHost.Text("mWorldChatGroup/mTable/mItemPrefab(Clone)[49]/oContent"));
            Finish();
        }
    }

    [Fact]
    public void AFriendIsChosenFromTheWorldChannelAndAPrivateMessageIsSentToHim()
    {
        using (GameHost host = new GameHost())
        {
            OpenFriendFightFormation();
            OpenChat();
            // the private tab with nobody chosen yet
            GameHost.Find("mTabView").SendMessage("setChoosedTab", 3);
            Assert.Equal("Thanks for the energy!", GameHost.Text(Row("mPrivateChatGroup", "Edda") + "/oContent"));
            GameHost.Find("mPrivateChatGroup").SendMessage("OnSendBtn");
            // Sending with no chat partner chosen shows a tip and sends no 14001 request.
            Assert.Equal("Choose a player to chat with first.", GameHost.Tip());
            Assert.DoesNotContain("14001", host.Server.Log);

            GameHost.Find("mTabView").SendMessage("setChoosedTab", 0);
            // Clicking a sender's world row opens their role info panel.
            GameHost.Find(Row("mWorldChatGroup", "Borin")).SendMessage("OnClickBtn");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RoleInfoPanel(Clone)/NameLable") == "Borin"));
            // The chat button there switches to private chat with that player as the target.
            GameHost.Find("RoleInfoPanel(Clone)").SendMessage("OnChatBtn");
            Assert.Equal("To:Borin", GameHost.Text("mPrivateChatGroup/TargetNameLabel"));
            GameHost.Type("mPrivateMsg", "Thanks for the help");
            GameHost.Find("mPrivateChatGroup").SendMessage("OnSendBtn");
            Assert.True(GameHost.RunUntil(() => host.Server.Log.Contains("14001")));
            // The input is cleared once the message has been sent.
            Assert.Equal("", GameHost.Find("mPrivateMsg").GetComponent<UIInput>().value);
            Finish();
        }
    }

    [Fact]
    public void AFriendsCardOpensPrivateChatWithHimOnTheWorldMap()
    {
        using (GameHost host = new GameHost())
        {
            OpenFriendPanel();
            ViewBorin();
            // The card's chat button opens private chat with the friend as the target, straight
            // from the world map without a fight.
            GameHost.Find("mFriendInfoGroup").SendMessage("OnChatButton");
            Assert.Equal("To:Borin", GameHost.Text("mPrivateChatGroup/TargetNameLabel"));
            GameHost.Type("mPrivateMsg", "Thanks for the shield");
            GameHost.Find("mPrivateChatGroup").SendMessage("OnSendBtn");
            Assert.True(GameHost.RunUntil(() => host.Server.Log.Contains("14001")));
            Finish();
        }
    }
}
