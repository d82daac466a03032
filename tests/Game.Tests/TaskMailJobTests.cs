using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Tasks, sign-in, mail, announcements and the marquee, run from the world map against the server stand-in.</summary>
public class TaskMailJobTests
{
    /// <summary>
    /// Builds the path of the i-th task row in a panel's grid.
    /// </summary>
    static string Task(string panel, int i) { return panel + "/m_grid/TaskItem(Clone)[" + i + "]"; }

    static string[] TaskNames(string panel, int count)
    {
        // Reads the name of each of the first count rows in grid order; a row that is missing
        // gives whatever Text returns for it.
        return Enumerable.Range(0, count).Select(i => GameHost.Text(Task(panel, i) + "/TaskName")).ToArray();
    }

    static bool Rewarded(params string[] names)
    {
        // A single reward has no index suffix in its path, so [i] is added only when more than one
        // name is expected, and the names must match in order.
        return names.Select((n, i) => GameHost.Text("DlgGetReward(Clone)/container/JumpItem(Clone)" + (names.Length > 1 ? "[" + i + "]" : "") + "/container/mRewardItemPref(Clone)/NameLabel")).SequenceEqual(names);
    }

    static void OpenSignPanel()
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 26);
        // Settle gives the sign-in panel time to fill before the tests read it.
        GameHost.Settle(0.2);
    }

    [Fact]
    public void MainAndDailyTasksAreListedAndAFinishedTasksRewardIsTaken()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            const string Main = "MainTaskPanel(Clone)", Daily = "DailyTaskPanel(Clone)";
            GameHost.Find("WorldUI").SendMessage("openUIBarPanel", "3");
            // Waiting for the second row makes sure the whole two-row list has been built.
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Task(Main, 1) + "/TaskName") != null));
            // the finished task comes first, with its reward group; the other shows its progress
            Assert.Equal(new[] { "Gather Heroes", "Grow Stronger" }, TaskNames(Main, 2));
            Assert.NotNull(GameHost.Find(Task(Main, 0) + "/GetRewardGroup"));
            Assert.Equal("12/15", GameHost.Text(Task(Main, 1) + "/ProgressLabel"));
            // Both counts come from the finished task's reward table.
            Assert.Equal(new[] { "x10", "x5" }, new[] { 0, 1 }.Select(i => GameHost.Text(Task(Main, 0) + "/RewardTable/RewardIcon(Clone)[" + i + "]/CountLabel")));

            GameHost.Find(Task(Main, 0)).SendMessage("OnGetButton");
            Assert.True(GameHost.RunUntil(() => Rewarded("Mira's soul stone", "Ragnar's soul stone")));
            // After the reward is taken, the finished task leaves the list and the remaining task
            // moves up to row 0.
            Assert.Equal("Grow Stronger", GameHost.Text(Task(Main, 0) + "/TaskName"));
            Assert.Null(GameHost.Find(Task(Main, 1)));

            GameHost.Find(Main).SendMessage("CloseButton");
            GameHost.Find("WorldUI").SendMessage("openUIBarPanel", "2");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Task(Daily, 2) + "/TaskName") != null));
            Assert.Equal(new[] { "Enchanter", "Stage Runner", "Summoner" }, TaskNames(Daily, 3));
            GameHost.Find(Task(Daily, 0)).SendMessage("OnGetButton");
            // The daily list also drops the task whose reward was taken, so three rows become two.
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Task(Daily, 0) + "/TaskName") == "Stage Runner"));
            Assert.Null(GameHost.Find(Task(Daily, 2)));
        }
    }

    [Fact]
    public void AnUnfinishedTaskGivesNoRewardAndClaimableMainTasksAreWeightedFirst()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 18);
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Task("MainTaskPanel(Clone)", 1) + "/TaskName") != null));
            GameHost.Find(Task("MainTaskPanel(Clone)", 1)).SendMessage("OnGetButton");
            // The tip is raised on the client as soon as the button is pressed.
            Assert.Equal("This task is not finished yet.", GameHost.Tip());
            GameHost.Settle(1);
            // A second of settling gives a reward reply time to arrive, and none does.
            Assert.Null(GameHost.Find("DlgGetReward(Clone)"));

            // finished tasks first, the weighted ones ahead of the rest, then by id
            Singleton<DataManager>.Instance.getData<MainTaskData>().TaskDataList = new[] { 90100002, 90200022, 90200168, 90100001 }
                .Select(id => new TaskData { TaskId = id, Complete = id == 90100001 ? 0 : 1 }).ToList();
            // Sorts the data's task list in place, so the next line reads the same list object.
            MainTaskData.MainTaskDataSort();
            // The unfinished task 90100001 goes last, and in the expected list the two weighted
            // ids run from larger to smaller.
            Assert.Equal(new[] { 90200168, 90200022, 90100002, 90100001 }, Singleton<DataManager>.Instance.getData<MainTaskData>().TaskDataList.Select(t => t.TaskId));
        }
    }

    [Fact]
    public void TodayIsSignedInAndAMissedDayIsMadeUpForGems()
    {
        using (new GameHost())
        {
            OpenSignPanel();
            // Three days have been signed before the test acts.
            Assert.Equal("3", GameHost.Text("SignPanel(Clone)/SignNums"));
            Assert.NotNull(GameHost.Find("SignItem102/GainedSprite"));
            Assert.Null(GameHost.Find("SignItem103/GainedSprite"));

            // Clicking day 103 signs today, which raises the count to 4 and shows its reward.
            GameHost.Find("SignItem103").SendMessage("OnClickItem");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("SignPanel(Clone)/SignNums") == "4"));
            Assert.True(GameHost.RunUntil(() => Rewarded("Ragnar's soul stone")));
            // Once today is signed, the next day turns into a make-up day.
            Assert.Equal("Make up", GameHost.Text("SignItem104/DayNumLabel"));

            GameHost.Find("SignItem104").SendMessage("OnClickItem");
            Assert.Equal("Make up this day for 50 gems?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("SignPanel(Clone)/SignNums") == "5"));
            // The single make-up day allowed is now used up.
            Assert.Equal("0", GameHost.Text("SignPanel(Clone)/LeftRetroactiveNum"));
            // The gem total drops by the 50 the make-up cost.
            Assert.Equal("270", GameHost.Text("PlayerInformation/labelGem"));
        }
    }

    [Fact]
    public void AMakeUpDayNeedsVipTwoFiftyGemsAndADayLeft()
    {
        using (new GameHost())
        {
            OpenSignPanel();
            OpenSignData sign = Singleton<DataManager>.Instance.getData<OpenSignData>();
            PlayerDetailData player = PlayerDetailData.getCurrent();
            // With CanSign at 0, clicking the day after the last signed one goes through the
            // make-up checks instead of signing today.
            sign.CanSign = 0;

            // only the day after the last signed one answers
            GameHost.Find("SignItem105").SendMessage("OnClickItem");
            // Day 105 is not the day after the last signed one, so the click opens no dialog.
            Assert.Null(GameHost.Find("DlgTipYesNo(Clone)"));

            player.vipLevel = 1;
            GameHost.Find("SignItem103").SendMessage("OnClickItem");
            // VIP level 1 is refused, while the next step shows that level 2 passes.
            Assert.Equal("VIP level too low", GameHost.Text("DlgTipYesNo(Clone)/TitleLabel"));
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickCancelButton");
            GameHost.Settle(1);

            player.vipLevel = 2;
            player.diamond = 49;
            GameHost.Find("SignItem103").SendMessage("OnClickItem");
            // 49 gems are one short of the 50 the make-up costs.
            Assert.Equal("Not enough gems", GameHost.Text("DlgTipYesNo(Clone)/TitleLabel"));
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickCancelButton");
            GameHost.Settle(1);

            player.diamond = 50;
            sign.RetroactiveDays = 0;
            GameHost.Find("SignItem103").SendMessage("OnClickItem");
            // With enough gems but no make-up days left, the click opens no dialog.
            Assert.Null(GameHost.Find("DlgTipYesNo(Clone)"));
        }
    }

    [Fact]
    public void MailIsListedReadAndItsRewardsAreTaken()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 27);
            // Waiting for the third mail's name makes sure the whole list has been built.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("MailItem(Clone)[2]/NameLabel") == "Thanks"));
            // The read state is shown in color-tagged text.
            Assert.Equal("[00FF00]Unread[-]", GameHost.Text("MailItem(Clone)[0]/UnReadLabel"));
            Assert.NotNull(GameHost.Find("MailItem(Clone)[0]/AttachmentSprite"));
            Assert.Null(GameHost.Find("MailItem(Clone)[2]/AttachmentSprite"));

            // a mail with nothing attached has nothing to take
            GameHost.Find("MailItem(Clone)[1]").SendMessage("OnItemButton");
            Assert.Equal("The arena opens this weekend.", GameHost.Text("mMainInfoPanel/Content"));
            Assert.Null(GameHost.Find("mMainInfoPanel/GetRewardGroup"));
            // Opening a mail marks it as read once the reply arrives.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("MailItem(Clone)[1]/UnReadLabel") == "[FFCC33]Read[-]"));
            // Mail 0 is still unread, so the red dot stays.
            Assert.True(OpenMailData.bShowTips());

            GameHost.Find("mMainInfoPanel").SendMessage("OnCloseButton");
            GameHost.Find("MailItem(Clone)[0]").SendMessage("OnItemButton");
            Assert.Equal("Welcome gift", GameHost.Text("mMainInfoPanel/Title"));
            // The attachment table lists the welcome mail's items with their counts.
            Assert.Equal("x10", GameHost.Text("mMainInfoPanel/AttachTable/RewardIcon(Clone)[0]/CountLabel"));
            GameHost.Find("mMainInfoPanel").SendMessage("OnButtonClick");
            Assert.True(GameHost.RunUntil(() => Rewarded("Ragnar's soul stone", "Mira's soul stone")));
            // After its rewards are taken, the mail no longer shows the attachment sprite.
            Assert.Null(GameHost.Find("MailItem(Clone)[0]/AttachmentSprite"));
            // every mail is read now, so the mail button's red dot goes
            Assert.False(OpenMailData.bShowTips());
        }
    }

    [Fact]
    public void TheAnnouncementsAreReadFromThePlayerPanel()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 22);
            // function 61 is open: the panel shows the announcements' button
            Assert.NotNull(GameHost.Find("PlayerInfoPanel(Clone)/announceButton"));
            GameHost.Find("PlayerInfoPanel(Clone)").SendMessage("OnAnnounceButton");
            Assert.Equal(new[] { "Welcome", "Double drops" }, new[] { 0, 1 }.Select(i => GameHost.Text("AnnounceItem(Clone)[" + i + "]/TitleLabel")));
            // The second announcement's stage sprite is the hot marker.
            Assert.Equal("img_hot", GameHost.Find("AnnounceItem(Clone)[1]/StageSprite").GetComponent<UISprite>().spriteName);
            // The first announcement's content is shown before any item is clicked.
            Assert.Equal("Welcome to the new season.", GameHost.Text("AnnouncePanel(Clone)/Content"));

            GameHost.Find("AnnounceItem(Clone)[1]").SendMessage("OnItemButton");
            Assert.Equal("All stages drop twice the items.", GameHost.Text("AnnouncePanel(Clone)/Content"));
            // Selecting an item also changes the time prompt to that announcement's text.
            Assert.Equal("This weekend", GameHost.Text("AnnouncePanel(Clone)/TimePrompt"));
        }
    }

    [Fact]
    public void MarqueeMessagesArePolledAndScrollInByPriority()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // a battle map starts the marquee timer; the world map keeps it running
            Singleton<TimerManager>.Instance.StartMarqueeTimer();
            for (int i = 0; i < 59; i++) Engine.Frame(1f);
            // After 59 one-second frames the marquee has not yet shown a message.
            Assert.True(string.IsNullOrEmpty(GameHost.Text("DlgMarqueePanel(Clone)/mMarqueeMsg")));
            for (int i = 0; i < 2; i++) Engine.Frame(1f);
            // Two more seconds pass the first poll, and the first message scrolls in.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgMarqueePanel(Clone)/mMarqueeMsg") == "Server maintenance at midnight."));
            float x = GameHost.Find("DlgMarqueePanel(Clone)/mMarqueeMsg").transform.localPosition.x;
            Engine.Frame(1f);
            // One frame of one second moves the message 180 units to the left, so it scrolls at
            // 180 units per second.
            Assert.Equal(x - 180f, GameHost.Find("DlgMarqueePanel(Clone)/mMarqueeMsg").transform.localPosition.x, 1);
            // The next queued message follows once the first has finished scrolling.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgMarqueePanel(Clone)/mMarqueeMsg") == "Lyra summoned Oskar!"));
            // When the queue is empty, the marquee's root object is removed.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgMarqueePanel(Clone)/mRootObject") == null));
        }
    }

    [Fact]
    public void TheActivitiesTipShowsTheAdvertsAndOneLeadsToItsFunction()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("showActivitesTipsPanel");
            Assert.NotNull(GameHost.Find("ActivitiesTipPanel(Clone)/mADItem"));
            // Clicking the advert closes the tip panel and opens the function it points to.
            GameHost.Find("ActivitiesTipPanel(Clone)/mADItem").SendMessage("OnButtonClick");
            Assert.Null(GameHost.Find("ActivitiesTipPanel(Clone)"));
            // The sign-in panel opening with its signed count is the sign that the advert led to
            // its function.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("SignPanel(Clone)/SignNums") == "3"));
        }
    }
}
