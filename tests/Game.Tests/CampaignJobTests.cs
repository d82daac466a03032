/*
 * Drives the campaign screens (stage map, level windows, sweeps, chapter star chests, resource and
 * equipment instances, the shop's hidden reward, challenge purchases and chapter downloads) by
 * sending UI messages to objects found by their hierarchy path, then checking labels, sprites and
 * stored data. Each test opens a GameHost in a using block and enters the world map first. It lets
 * frames and replies pass with Settle or RunUntil before it asserts. The helpers build on one
 * another: OpenFirstChapter shows chapter 1's page, OpenLevel opens a point on the shown page, and
 * Level only resolves while a level window is open.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The campaign jobs, run from the world map against the server stand-in.</summary>
public class CampaignJobTests
{
    /// <summary>
    /// Name of the instantiated stage map cell; paths under it reach the page's star count, star
    /// thresholds, level points and chest boxes.
    /// </summary>
    const string Cell = "stageMapCell(Clone)";

    /// <summary>
    /// A fast swipe from the screen origin, then 0.2 s of settling so the page change ends before
    /// the next Find. In these tests a right swipe pages back from chapter 2 to chapter 1 and a
    /// left swipe pages forward.
    /// </summary>
    static void Swipe(FingerGestures.SwipeDirection way)
    {
        FingerGestures.RaiseSwipe(Vector2.zero, way, 1000f);
        GameHost.Settle(0.2);
    }

    /// <summary>Opens the stage map from the world map and pages back to chapter 1.</summary>
    static void OpenFirstChapter()
    {
        // Every opening of the stage map in this file calls FreshMapPages first.
        GameHost.FreshMapPages();
        // Function id 2 opens the stage map; the instance tests below use 3 for the resource map
        // and 13 for the equipment map.
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 2);
        GameHost.Settle();
        Swipe(FingerGestures.SwipeDirection.Right);
        // The map opens on the player's chapter 2, which shows 0 stars, so a count of 8 proves the
        // page is chapter 1.
        Assert.Equal("8", GameHost.Text(Cell + "/GainStarLable"));
    }

    /// <summary>
    /// point is the index of a level point on the shown page, so 0 on chapter 1 is level 1-1 and 2
    /// is level 1-3.
    /// </summary>
    static void OpenLevel(int point)
    {
        GameHost.Find(Cell + "/LevelsList" + point).SendMessage("OnDetail");
        Assert.NotNull(GameHost.Find("StageLevel(Clone)"));
    }

    /// <summary>
    /// Looked up on every use, so it fails if no level window is open; the sweep calls go through
    /// it.
    /// </summary>
    static UIStageLevel Level { get { return GameHost.Find("StageLevel(Clone)").GetComponent<UIStageLevel>(); } }

    [Fact]
    public void TheStageMapOpensOnThePlayersChapterAndPagesBetweenChapters()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.FreshMapPages();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 2);
            GameHost.Settle();
            // The current normal fight (3011) is in chapter 2: its first level is open, the second locked.
            Assert.Equal("0", GameHost.Text(Cell + "/GainStarLable"));
            // The plain sprite marks an open level point and the _off sprite a locked one, the
            // same pair the test at the end of the file checks.
            Assert.Equal("guanqiadituyangshi_background_touxiang", GameHost.Find(Cell + "/LevelsList0/FrameSprite").GetComponent<UISprite>().spriteName);
            Assert.Equal("guanqiadituyangshi_background_touxiang_off", GameHost.Find(Cell + "/LevelsList1/FrameSprite").GetComponent<UISprite>().spriteName);
            // Chapter 2 is the last open normal chapter, so no right arrow exists; on chapter 1
            // the left arrow is missing likewise.
            Assert.Null(GameHost.Find("StageMap(Clone)/arrowRight"));

            Swipe(FingerGestures.SwipeDirection.Right);
            Assert.Equal("8", GameHost.Text(Cell + "/GainStarLable"));
            // The thresholds 3, 6 and 9 are set against the page's 8 stars: the two reached ones
            // are green and 9 is red.
            Assert.Equal(new[] { "[00FF00]3[-]", "[00FF00]6[-]", "[FF0000]9[-]" },
                new[] { 0, 1, 2 }.Select(i => GameHost.Text(Cell + "/awardStar" + i)));
            // A point's attempts show green while any remain and red at 0, as level 1-3's 0 / 3
            // shows.
            Assert.Equal("[00FF00]3 / 3[-]", GameHost.Text(Cell + "/LevelsList0/fightCount"));
            Assert.Equal("[FF0000]0 / 3[-]", GameHost.Text(Cell + "/LevelsList2/fightCount"));
            Assert.Null(GameHost.Find("StageMap(Clone)/arrowLeft"));

            Swipe(FingerGestures.SwipeDirection.Left);
            Assert.Equal("0", GameHost.Text(Cell + "/GainStarLable"));

            // The elite tab needs function 28, which is not open.
            UICamera.Click(GameHost.Find("StageMap(Clone)/tab/tabs1"));
            // GameHost.Tip returns the text of the tip shown, so the click was refused rather than
            // switching the tab.
            Assert.Equal("This function is not open yet.", GameHost.Tip());
        }
    }

    [Fact]
    public void ALevelShowsItsEnemiesStarsAndDrops()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            OpenFirstChapter();
            OpenLevel(0);
            Assert.Equal("1-1  The Forest Road", GameHost.Text("StageLevel(Clone)/title"));
            Assert.Equal("[00FF00]Attempts today: 3/3[-]", GameHost.Text("StageLevel(Clone)/fightCount"));
            // Two ordinary monsters and the boss, read in the window's slot order.
            Assert.Equal(new[] { "8", "9", "10" }, new[] { "Monster_0", "Monster_1", "Z_Boss" }.Select(m => GameHost.Text("StageLevel(Clone)/heros/" + m + "/MonsterLevel")));
            Assert.NotNull(GameHost.Find("StageLevel(Clone)/drops/DropItem_1"));
            Assert.NotNull(GameHost.Find("StageLevel(Clone)/rating2"));
            Assert.NotNull(GameHost.Find("StageLevel(Clone)/SweptObject"));
            Assert.NotNull(GameHost.Find("StageLevel(Clone)/FightButton"));
            Assert.Equal("[FFFF00]Free sweeps[-] [00FF00]3/3[-]", GameHost.Text("StageLevel(Clone)/FreeSweptLabel"));
        }
    }

    [Fact]
    public void SweepingAClearedLevelOnceAndForAllItsAttemptsAndWithTooLittleEnergy()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            OpenFirstChapter();
            OpenLevel(0);
            // One sweep: its result gives +30 exp and +300 gold and takes one of the three
            // attempts.
            Level.swept();
            Assert.True(GameHost.RunUntil(() => GameHost.Find("SweptResultPanel(Clone)/expLabel") != null));
            Assert.Equal("+30", GameHost.Text("SweptResultPanel(Clone)/expLabel"));
            Assert.Equal("+300", GameHost.Text("SweptResultPanel(Clone)/goldLabel"));
            Assert.Equal("[00FF00]Attempts today: 2/3[-]", GameHost.Text("StageLevel(Clone)/fightCount"));
            Assert.Equal("80/140", GameHost.Text("PlayerInformation/labelEnergy"));
            GameHost.Find("SweptResultPanel(Clone)").SendMessage("OnCloseButton");
            // Waiting for the result panel to be removed keeps the RunUntil on the following sweep
            // from matching this old panel.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("SweptResultPanel(Clone)") == null));

            // The two attempts left go in one request; equal item ids are summed in the grids.
            Level.sweptAll();
            // The wait also covers a second item in the level rewards grid, so the count checks
            // below read the filled grid.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("SweptResultPanel(Clone)/expLabel") == "+30"
                && GameHost.Find("SweptResultPanel(Clone)/levelRewardsGrid/itemPref(Clone)[1]") != null, 5));
            // A count of 5 on one grid item shows equal ids from both sweeps added together.
            Assert.Equal("5", GameHost.Text("SweptResultPanel(Clone)/levelRewardsGrid/itemPref(Clone)[0]/countLabel"));
            Assert.Equal("3", GameHost.Text("SweptResultPanel(Clone)/otherRewardsGrid/itemPref(Clone)/countLabel"));
            Assert.Equal("16500", GameHost.Text("PlayerInformation/labelGold"));
            // With all three attempts used, the window offers a reset button.
            Assert.NotNull(GameHost.Find("StageLevel(Clone)/ResetButton"));
            // The map point under the window updates to 0 of 3 in red.
            Assert.Equal("[FF0000]0 / 3[-]", GameHost.Text(Cell + "/LevelsList0/fightCount"));
            GameHost.Find("SweptResultPanel(Clone)").SendMessage("OnCloseButton");
            // Both windows are closed so OpenLevel finds the level point on the stage map.
            GameHost.Find("StageLevel(Clone)").SendMessage("OnCloseButton");

            // Level 1-2 has ten attempts at 12 energy: 120 is more than the 74 left.
            OpenLevel(1);
            Level.sweptAll();
            // Without enough energy the sweep is not sent; the energy purchase panel opens
            // instead.
            Assert.NotNull(GameHost.Find("BuyEnergyPanel(Clone)"));
        }
    }

    [Fact]
    public void TakingAChaptersStarChestAndBuyingALevelsAttemptsBack()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            OpenFirstChapter();
            // The silver chest waits for the iron one: only the close button shows.
            GameHost.Find(Cell).SendMessage("GetSliverAward");
            Assert.Equal("x1000", GameHost.Text("DlgMapRewardPanel(Clone)/GainCoin"));
            Assert.Null(GameHost.Find("DlgMapRewardPanel(Clone)/GainButton"));
            Assert.NotNull(GameHost.Find("DlgMapRewardPanel(Clone)/CloseButton"));
            GameHost.Find("DlgMapRewardPanel(Clone)").SendMessage("OnCloseButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgMapRewardPanel(Clone)") == null));

            // The iron chest comes first, so its dialog offers a gain button.
            GameHost.Find(Cell).SendMessage("GetIronAward");
            Assert.Equal("x5", GameHost.Text("DlgMapRewardPanel(Clone)/GainItem1Count"));
            GameHost.Find("DlgMapRewardPanel(Clone)").SendMessage("OnGainButton");
            // Waits for the fourth item in the reward dialog, by which point the gains are in the
            // player's data.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgGetReward(Clone)/container/JumpItem(Clone)[3]") != null));
            Assert.Equal("16300", GameHost.Text("PlayerInformation/labelGold"));
            // Once taken, the first award box shows its opened sprite.
            Assert.Equal("chest_tie_kai", GameHost.Find(Cell + "/AwardBox0").GetComponent<UISprite>().spriteName);
            // Taking the first chest moves chapter 1's reward phase to 1, which the silver chest
            // waits for.
            Assert.Equal(1, Singleton<DataManager>.Instance.getData<StageData>().getChapterDataWithMapId(1).rewardPhase);
            GameHost.Find("DlgGetReward(Clone)").SendMessage("OnCloseButton");

            // Level 1-3 has used its three attempts: a reset buys them back for 20 diamonds.
            OpenLevel(2);
            // A level with no attempts left shows no fight button until it is reset.
            Assert.Null(GameHost.Find("StageLevel(Clone)/FightButton"));
            GameHost.Find("StageLevel(Clone)").SendMessage("OnResetButtonClick");
            Assert.Equal("Reset today's attempts for 20 diamonds?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("StageLevel(Clone)/FightButton") != null));
            // 300 diamonds after the 20 diamond reset fits the challenge test, where 50 diamonds
            // leave 270: both start from 320.
            Assert.Equal("300", GameHost.Text("PlayerInformation/labelGem"));
            Assert.Equal("[00FF00]3 / 3[-]", GameHost.Text(Cell + "/LevelsList2/fightCount"));
        }
    }

    [Fact]
    public void TheResourceAndEquipmentInstancesOpenTheirDifficultiesAndLevels()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 3);
            GameHost.Find("InstanceMap(Clone)/ResourceMapPanel").SendMessage("OnExpCheckPoint");
            // Two attempts at the first difficulty; the second is locked by the player's level.
            Assert.Equal("[00FF00]Attempts: 2/2[-]", GameHost.Text("mDifficultyItemList0/EnergyLabel"));
            Assert.Equal("[CC0033]Opens at level 20[-]", GameHost.Text("mDifficultyItemList1/EnergyLabel"));
            GameHost.Find("mDifficultyItemList0").SendMessage("OnClickLevel");
            Assert.Equal("Wisdom I", GameHost.Text("InstanceLevel(Clone)/title"));
            Assert.Equal("9", GameHost.Text("InstanceLevel(Clone)/heros/Z_Boss/MonsterLevel"));
            GameHost.Find("InstanceLevel(Clone)").SendMessage("OnCloseButton");
            // Two close messages are sent, and the wait for removal keeps Find from seeing this
            // map when function 13 opens another of the same name.
            GameHost.Find("InstanceMap(Clone)").SendMessage("OnCloseButton");
            GameHost.Find("InstanceMap(Clone)").SendMessage("OnCloseButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("InstanceMap(Clone)") == null));

            GameHost.Find("WorldUI").SendMessage("openFunctionID", 13);
            GameHost.Find("InstanceMap(Clone)/EquipMapPanel").SendMessage("OnLowerButton");
            // The equipment instance's first difficulty has used one of its two attempts.
            Assert.Equal("[00FF00]Attempts: 1/2[-]", GameHost.Text("mDifficultyItemList0/EnergyLabel"));
            // The second difficulty has no record yet: the previous one is not cleared.
            GameHost.Find("mDifficultyItemList1").SendMessage("OnClickLevel");
            Assert.Equal("Clear the previous difficulty first.", GameHost.Tip());
            Assert.Null(GameHost.Find("InstanceLevel(Clone)"));
            GameHost.Find("mDifficultyItemList0").SendMessage("OnClickLevel");
            Assert.Equal("Iron I", GameHost.Text("InstanceLevel(Clone)/title"));
            Assert.NotNull(GameHost.Find("InstanceLevel(Clone)/drops/DropItem_1"));
        }
    }
    [Fact]
    public void TheShopSellersThirdClickBringsTheHiddenRewardOnce()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // The potion count before the clicks; only the hidden reward's x10 item should change
            // it.
            int potions = BagData.GetItemCount(5001);
            // What the shop's seller button counts (NormalShopPanel.OnSellerButton): the third click asks for it.
            Tools.ShopIconCount();
            Tools.ShopIconCount();
            GameHost.Settle();
            Assert.Null(GameHost.Find("DlgHiddenRewardPanel(Clone)"));
            Tools.ShopIconCount();
            Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgHiddenRewardPanel(Clone)/Item2Count") == "x5"));
            Assert.Equal("x10", GameHost.Text("DlgHiddenRewardPanel(Clone)/Item1Count"));
            // The reward holds two items only: no third icon exists.
            Assert.Null(GameHost.Find("DlgHiddenRewardPanel(Clone)/ItemIcon3"));
            Assert.Equal("The merchant likes a loyal customer and slips you a few extras.", GameHost.Text("DlgHiddenRewardPanel(Clone)/TipLabel"));
            Assert.Equal(potions + 10, BagData.GetItemCount(5001));
            GameHost.Find("DlgHiddenRewardPanel(Clone)").SendMessage("OnCloseButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgHiddenRewardPanel(Clone)") == null));
            // Closing the hidden reward dialog leads on to the general reward dialog.
            Assert.NotNull(GameHost.Find("DlgGetReward(Clone)/container"));

            // Past the third click nothing more is asked.
            Tools.ShopIconCount();
            GameHost.Settle();
            Assert.Null(GameHost.Find("DlgHiddenRewardPanel(Clone)"));
            Assert.Equal(potions + 10, BagData.GetItemCount(5001));
        }
    }

    [Fact]
    public void BuyingMoreChallengesNeedsTheVipAllowance()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // The arena's data as its info reply leaves it: nothing bought today.
            Singleton<DataManager>.Instance.setData(new PlayerCompeteData());
            // What the arena's add-challenge button does (PlayersGroup.OnAddChallengeCardButton).
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyChallengePanel);
            // VIP 2 allows two purchases a day: 0 bought leaves 2, and the first costs 50
            // diamonds.
            Assert.Equal("Buy 5 challenges for 50 diamonds? Bought 0 times, 2 left today.", GameHost.Text("BuyChallengePanel(Clone)/ContentLabel"));
            GameHost.Find("BuyChallengePanel(Clone)").SendMessage("OnBuyButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("BuyChallengePanel(Clone)") == null));
            Assert.Equal(1, Singleton<DataManager>.Instance.getData<PlayerCompeteData>().buyChallengeTimes);
            // 320 diamonds less 50 leaves 270.
            Assert.Equal("270", GameHost.Text("PlayerInformation/labelGem"));

            // Two bought already: VIP 2 allows no third, though the diamonds would do.
            Singleton<DataManager>.Instance.getData<PlayerCompeteData>().buyChallengeTimes = 2;
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyChallengePanel);
            // After two purchases the price shown is 200 and none are left.
            Assert.Equal("Buy 5 challenges for 200 diamonds? Bought 2 times, 0 left today.", GameHost.Text("BuyChallengePanel(Clone)/ContentLabel"));
            GameHost.Find("BuyChallengePanel(Clone)").SendMessage("OnBuyButton");
            // The refusal comes as a yes/no dialog titled with the limit, and the count stays at
            // 2.
            Assert.Equal("No purchases left", GameHost.Text("DlgTipYesNo(Clone)/TitleLabel"));
            Assert.Equal(2, Singleton<DataManager>.Instance.getData<PlayerCompeteData>().buyChallengeTimes);
        }
    }

    [Fact]
    public void LevelsOpenUpToTheCurrentFightOfTheirTrackAndUsedUpLevelsCannotBeSwept()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            StageData stage = Singleton<DataManager>.Instance.getData<StageData>();
            // Two normal chapters and one elite chapter are open, and level 103 (1-3) has a
            // record.
            Assert.Equal(2, stage.openNormalChapterCount);
            Assert.Equal(1, stage.openEliteChapterCount);
            Assert.NotNull(stage.getLevelDataWithSplit(103));
            // A fight of the other track moves neither pointer.
            stage.UpdateStageData(2011, 3011);
            Assert.Equal(3011, stage.currentNormalFightId);
            Assert.Equal(2011, stage.currentEliteFightId);

            GameHost.FreshMapPages();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 2);
            GameHost.Settle();
            Assert.Equal("guanqiadituyangshi_background_touxiang_off", GameHost.Find(Cell + "/LevelsList1/FrameSprite").GetComponent<UISprite>().spriteName);
            // Winning 2-1 opens 2-2: its level gets a record and the map point opens.
            stage.OpenNewFight(3021);
            Assert.Equal(3021, stage.currentNormalFightId);
            // A newly opened level starts with rating 0.
            Assert.Equal(0, stage.getLevelDataWithSplit(302).rating);
            // Settling lets the open map redraw the point without reopening it.
            GameHost.Settle();
            Assert.Equal("guanqiadituyangshi_background_touxiang", GameHost.Find(Cell + "/LevelsList1/FrameSprite").GetComponent<UISprite>().spriteName);

            // Level 1-3 has no attempts left: sweeping it only shows the tip.
            Swipe(FingerGestures.SwipeDirection.Right);
            OpenLevel(2);
            Level.swept();
            // The refusal is only a tip; no wait dialog appears, so no request was sent.
            Assert.Equal("No attempts left today for this level.", GameHost.Tip());
            Assert.Null(GameHost.Find("DlgTipWait(Clone)"));
        }
    }
    [Fact]
    public void InAPackageWithoutTheChapterTheMapOffersItsDownloadInsteadOfPaging()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameCore core = GameCore.singleTon();
            // Marks the package as not full with updates on, so chapter 2 counts as not
            // downloaded.
            core.isFullPackage = false;
            core.updateEnabled = true;
            try
            {
                // The player's chapter is not downloaded: the map falls back to the first chapter.
                GameHost.FreshMapPages();
                GameHost.Find("WorldUI").SendMessage("openFunctionID", 2);
                GameHost.Settle();
                // The map falls back to chapter 1, showing its 8 stars.
                Assert.Equal("8", GameHost.Text(Cell + "/GainStarLable"));
                // Paging forward to chapter 2 opens the download window instead, and the page
                // stays on chapter 1.
                Swipe(FingerGestures.SwipeDirection.Left);
                Assert.NotNull(GameHost.Find("DownloadChapter(Clone)/mTipsRoot"));
                Assert.Equal("8", GameHost.Text(Cell + "/GainStarLable"));
                GameHost.Settle();
                Assert.True(UIDownloadChapterPanel.IsShow());
                // closed as the player closes it, so the next map opens the window again
                GameHost.Find("DownloadChapter(Clone)").SendMessage("OnClickClose");
                Assert.True(GameHost.RunUntil(() => !UIDownloadChapterPanel.IsShow()));
            }
            finally
            {
                // Restored even if an assertion fails, so the tests after this one see a full
                // package again.
                core.isFullPackage = true;
                core.updateEnabled = false;
            }
        }
    }
}
