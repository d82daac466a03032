/*
 * Drives the arena and ranking windows end to end inside a GameHost: each test opens its own host
 * in a using block, reaches the world map, sends the same messages the UI's buttons send to
 * objects found by name, waits with RunUntil for replies to land in labels, and checks both the
 * labels and the data the DataManager, HeroManager and GameCore singletons hold. The helpers are
 * meant to run in order. OpenArena comes first and leaves the arena window open, BuyChallenges
 * must come before a challenge can start, and Fight takes over once a challenge or revenge button
 * has opened the attack formation. Rows reads a grid's visible rows for counting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The arena and the rankings: the arena window (function 6) with its defence team, competitors, challenges and
/// revenges fought to their result, fight log, ranking and rewards; RankPanel's boards (function 21) and a player's team
/// seen from them; the endless and relic rankings.
/// </summary>
public class ArenaJobTests
{
    /// <summary>Opens the arena from the world map (function 6) and waits for the player's arena data.</summary>
    static void OpenArena()
    {
        // The world map must be up before WorldUI exists to take the function message.
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 6);
        // The rank label reaching 42 is the sign that the arena data reply has been applied, so
        // every check after OpenArena can read the arena's labels without waiting again.
        Assert.True(GameHost.RunUntil(() => GameHost.Text("mRankGroup/RankLabel") == "42"));
    }

    /// <summary>Buys challenges with the arena's add button and the purchase dialog.</summary>
    static void BuyChallenges()
    {
        // The add button opens the purchase dialog, and the dialog is looked up by its clone name
        // straight after, so it has to be open by then.
        GameHost.Find("mPlayersGroup").SendMessage("OnAddChallengeCardButton");
        GameHost.Find("BuyChallengePanel(Clone)").SendMessage("OnBuyButton");
        // The challenge count goes from 0, as the first test shows, to 5 only once the purchase
        // reply is handled, hence the wait.
        Assert.True(GameHost.RunUntil(() => GameHost.Text("CompetePanel(Clone)/ChallengeNum") == "5"));
    }

    /// <summary>Picks the heroes of these cells in the attack formation, confirms the fewer than five, and waits for the result panel.</summary>
    static GameObject Fight(params int[] cells)
    {
        // The formation panel opens only after the challenge or revenge reply, so the wait allows
        // up to 30 where other waits use the default.
        Assert.True(GameHost.RunUntil(() => GameHost.Find("FormationPanel_ArenaAttack(Clone)") != null, 30));
        // A frame of settling lets the panel build its cells before they are read.
        GameHost.Settle(1);
        GameObject formation = GameHost.Find("FormationPanel_ArenaAttack(Clone)");
        // Cells are indexed in GetComponentsInChildren order, so the numbers callers pass are
        // positions in that order; for example, Fight(0, 1) picks the first two heroes.
        FormationCell[] all = formation.GetComponentsInChildren<FormationCell>();
        foreach (int i in cells) all[i].choose();
        formation.SendMessage("sure");
        // The yes/no dialog is found by name right after sure, so it must be open by then; if Find
        // returned null, SendMessage would throw here.
        GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
        // A whole fight is played out, hence the long limit of 90, and either outcome ends the
        // wait.
        Assert.True(GameHost.RunUntil(() => GameHost.Find("WinPanel(Clone)") != null || GameHost.Find("LosePanel(Clone)") != null, 90));
        // Whichever panel exists is returned, so callers tell a win from a loss by the object's
        // name.
        return GameHost.Find("WinPanel(Clone)") ?? GameHost.Find("LosePanel(Clone)");
    }

    static GameObject[] Rows(string grid)
    {
        GameObject g = GameHost.Find(grid);
        // Enumerating a Transform walks only its direct children, and inactive rows are dropped,
        // so hidden rows in the grid don't count; the fight log's grid yields 2 rows this way.
        return g.transform.Cast<Transform>().Select(t => t.gameObject).Where(o => o.activeSelf).ToArray();
    }

    [Fact]
    public void TheArenaShowsThePlayersRankDefenceTeamAndCompetitors()
    {
        using (new GameHost())
        {
            OpenArena();
            Assert.Equal("1180", GameHost.Text("mRankGroup/ScoreLabel"));
            // the defence team (1002, 1001) is shown in hero order: Ragnar (level 25), then Lyra (12)
            Assert.Equal("3600", GameHost.Text("mDefendGroup/FightingLabel"));
            Assert.Equal("25", GameHost.Text("mDefendGroup/HeroIconList0/labelLevel"));
            Assert.Equal("12", GameHost.Text("mDefendGroup/HeroIconList1/labelLevel"));
            // Only two defenders exist, so no third icon is made.
            Assert.Null(GameHost.Find("mDefendGroup/HeroIconList2"));
            // The first three competitor rows are read by index, so their order on screen is part
            // of what is checked.
            Assert.Equal(new[] { "Borin", "Edda", "Halvar" }, Enumerable.Range(0, 3).Select(i => GameHost.Text("CompetitorList" + i + "/NameLabel")));
            Assert.Equal("LV.14", GameHost.Text("CompetitorList0/LevleLabel"));
            Assert.Equal("20", GameHost.Text("mPlayersGroup/RefreshGolden"));
            // no challenge items in the bag yet
            Assert.Equal("0", GameHost.Text("CompetePanel(Clone)/ChallengeNum"));
        }
    }

    [Fact]
    public void TheDefenceTeamIsSavedFromItsFormation()
    {
        using (new GameHost())
        {
            OpenArena();
            // The defence formation is a different panel from the attack one used by Fight, with
            // six cells.
            GameHost.Find("mDefendGroup").SendMessage("SelectHeroButton");
            GameObject formation = GameHost.Find("FormationPanel_ArenaDefence(Clone)");
            FormationCell[] cells = formation.GetComponentsInChildren<FormationCell>();
            Assert.Equal(6, cells.Length);
            // Cells 3, 4 and 5 become heroes 1004, 1005 and 1006, as the saved list below shows,
            // so the list keeps cell order.
            foreach (int i in new[] { 3, 4, 5 }) cells[i].choose();
            formation.SendMessage("sure");
            // The formation root is gone as soon as sure returns, but the new fighting power
            // arrives only with the reply, hence the wait on the next line.
            Assert.Null(GameHost.Find("FormationPanelRoot(Clone)"));
            Assert.True(GameHost.RunUntil(() => GameHost.Text("mDefendGroup/FightingLabel") == "2700"));
            Assert.Equal(new System.Collections.Generic.List<int> { 1004, 1005, 1006 }, Singleton<DataManager>.Instance.getData<PlayerCompeteData>().DefendHeroList);
            Assert.Equal("5", GameHost.Text("mDefendGroup/HeroIconList0/labelLevel"));
            Assert.NotNull(GameHost.Find("mDefendGroup/HeroIconList2"));
            // the next change opens the formation afresh
            GameHost.Find("mDefendGroup").SendMessage("SelectHeroButton");
            // Find can only return the new panel because the earlier one was destroyed, as the
            // check on the formation root above shows.
            Assert.Equal(6, GameHost.Find("FormationPanel_ArenaDefence(Clone)").GetComponentsInChildren<FormationCell>().Length);
        }
    }

    [Fact]
    public void ACompetitorsCardShowsTheirArenaDataAndDefenders()
    {
        using (new GameHost())
        {
            OpenArena();
            GameHost.Find("CompetitorList0").SendMessage("OnIconButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("CompetitorInfoPanel(Clone)/NameLable") == "Borin"));
            // The wait tip shown during the request must have closed once the card is filled.
            Assert.Null(GameHost.Find("DlgTipWait(Clone)"));
            Assert.Equal("37", GameHost.Text("CompetitorInfoPanel(Clone)/RankLabel"));
            Assert.Equal("Iron Wolves", GameHost.Text("CompetitorInfoPanel(Clone)/GroupLabel"));
            // defenders in hero order: Ragnar (22) before Torvin (20)
            Assert.Equal("22", GameHost.Text("CompetitorInfoPanel(Clone)/HeroList0/labelLevel"));
            Assert.Equal("20", GameHost.Text("CompetitorInfoPanel(Clone)/HeroList1/labelLevel"));
            Assert.Null(GameHost.Find("CompetitorInfoPanel(Clone)/HeroList2"));
        }
    }

    [Fact]
    public void AChallengeIsFoughtFromTheArenaToItsResultAndTheArenaComesBackWithIt()
    {
        using (new GameHost())
        {
            OpenArena();
            // without a challenge item no fight starts
            GameHost.Find("mPlayersGroup/CompetitorList1").SendMessage("ChallengeButton");
            // Without challenges the button only shows a tip; the state check on the next line
            // confirms no fight state was entered.
            Assert.Equal("No challenges left. Buy more to fight on.", GameHost.Tip());
            Assert.Equal(GameStateType.WorldMapState, Singleton<GameStateManager>.Instance.currentState);
            BuyChallenges();
            GameHost.Find("mPlayersGroup/CompetitorList1").SendMessage("ChallengeButton");
            // Ragnar and Lyra against Edda's Torvin and Lyra
            GameObject result = Fight(0, 1);
            Assert.Equal("WinPanel(Clone)", result.name);
            // an arena fight's damage chart counts the kills from its first tab
            result.SendMessage("showDamage");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("HurtStatisticsPanel(Clone)/FriendCells0/KillCount") != null));
            // Enemy ids are sorted so the check doesn't depend on the order in which the fight
            // spawns them.
            Assert.Equal(new[] { 1002, 1003 }, Singleton<HeroManager>.Instance.getEnemies().Select(h => h.property.heroID).OrderBy(i => i));
            Assert.Equal(4, BagData.GetItemCount(20000148));
            // The challenge records the chosen competitor's player id as the fight's target.
            Assert.Equal(31002L, GameCore.singleTon().targetPlayerID);

            // Exit goes back to the world map with the arena reopened and the result shown there;
            // the dialog can take up to 30 to appear.
            result.SendMessage("exit");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgTipYesNo(Clone)/ContentLabel") != null, 30));
            Assert.Equal("Challenge won! Score [00FF00]+15[-]\nNew rank 38: 20 diamonds earned", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Assert.Equal(GameStateType.WorldMapState, Singleton<GameStateManager>.Instance.currentState);
            Assert.NotNull(GameHost.Find("CompetePanel(Clone)"));
            // The result data is cleared once shown, so reopening the arena later does not show it
            // again; the last test puts one back to make it show.
            Assert.Null(Singleton<DataManager>.Instance.getData<ChallengeResultData>());
        }
    }

    [Fact]
    public void ARevengeFromTheFightLogIsFoughtAndTheLogComesBackWithItsResult()
    {
        using (new GameHost())
        {
            OpenArena();
            GameHost.Find("mRankGroup").SendMessage("OnFightLogButton");
            // Rows are named by their log entry, 100 and 101, which the lookups below use as
            // paths.
            Assert.True(GameHost.RunUntil(() => Rows("FightLogPanel(Clone)/mGrid").Length == 2));
            // newest first; only the lost fight not yet avenged has the revenge button
            Assert.Equal("Asta", GameHost.Text("mGrid/100/PlayerNameLabel"));
            Assert.Equal("[00FF00]Victory[-]", GameHost.Text("mGrid/100/Result"));
            Assert.Null(GameHost.Find("mGrid/100/RevengeButton"));
            Assert.Equal("[FF0000]-12[-]", GameHost.Text("mGrid/101/ScoreChangeLabel"));
            Assert.NotNull(GameHost.Find("mGrid/101/RevengeButton"));

            // The revenge row's message starts the same attack formation as a challenge, so Fight
            // serves both.
            GameHost.Find("mGrid/101").SendMessage("OnRevengeButton");
            GameObject result = Fight(0, 1);
            Assert.Equal("WinPanel(Clone)", result.name);
            Assert.Equal(31006L, GameCore.singleTon().targetPlayerID);
            // A revenge sets both the target player and the revenge id of the log entry.
            Assert.Equal(31101L, GameCore.singleTon().revengeID);
            Assert.Equal(new[] { 1005, 1006 }, Singleton<HeroManager>.Instance.getEnemies().Select(h => h.property.heroID).OrderBy(i => i));

            result.SendMessage("exit");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgTipYesNo(Clone)/ContentLabel") != null, 30));
            // no diamonds earned: the rank line is left out
            Assert.Equal("Revenge taken! Score [00FF00]+10[-]", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            // A revenge comes back to the fight log, while a challenge comes back to the arena
            // panel.
            Assert.NotNull(GameHost.Find("FightLogPanel(Clone)"));
        }
    }

    [Fact]
    public void TheArenaRankingListsTheTopPlayersAndTheRewardsFollowTheScore()
    {
        using (new GameHost())
        {
            OpenArena();
            GameHost.Find("mRankGroup").SendMessage("OnRankButton");
            // Ranking rows are named rankItem plus an index starting at 100.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("mGrid/rankItem100/NameLabel") == "Sigrun"));
            Assert.Equal("2310", GameHost.Text("mGrid/rankItem101/ScoreLabel"));
            Assert.Equal("tujian_background_kapai_tong", GameHost.Find("mGrid/rankItem102/FrameSprite").GetComponent<UISprite>().spriteName);
            // a row opens that player's card
            GameHost.Find("mGrid/rankItem100").SendMessage("OnItemClick");
            // The card is ready only once it exists and the wait tip has closed; checking only the
            // panel would pass before its data arrived.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("CompetitorInfoPanel(Clone)") != null && GameHost.Find("DlgTipWait(Clone)") == null));

            // score 1180 with the base rewards 500 gold, 2 diamonds, 1 debris
            GameHost.Find("mRankGroup").SendMessage("OnViewRewardButton");
            Assert.Equal("42", GameHost.Text("ViewRewardPanel(Clone)/RankLabel"));
            // The reward labels show the amounts for the player's score, not the base rewards in
            // the comment above.
            Assert.Equal("x9000", GameHost.Text("ViewRewardPanel(Clone)/GainCoin"));
            Assert.Equal("x46", GameHost.Text("ViewRewardPanel(Clone)/GainDiamond"));
            Assert.Equal("x11", GameHost.Text("ViewRewardPanel(Clone)/GainDebris"));
            Assert.Equal("x1", GameHost.Text("ViewRewardPanel(Clone)/GainItem"));
        }
    }

    [Fact]
    public void RankPanelShowsEachBoardAndAPlayersTeam()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 21);
            // The full path is used because later tabs reuse the same row names in other grids.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RankPanel(Clone)/mNormalRankObj/mScrollPanel/mGrid/RankBase0/NameLabel") == "Sigrun"));
            Assert.Equal(3, Rows("RankPanel(Clone)/mNormalRankObj/mScrollPanel/mGrid").Length);
            Assert.Equal("2010", GameHost.Text("RankBase2/ScoreLabel"));
            // The third row carries no rank icon, while its score label is still filled.
            Assert.Null(GameHost.Find("RankBase2/RankIcon"));

            // Tabs are clicked through UICamera, unlike the arena's buttons, which are driven with
            // SendMessage.
            UICamera.Click(GameHost.Find("mTableView/tabs1"));
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RankBase0/NameLabel") == "Ylva"));
            Assert.Equal("Lv.35", GameHost.Text("RankBase0/LevelLabel"));
            Assert.Equal(2, Rows("RankPanel(Clone)/mNormalRankObj/mScrollPanel/mGrid").Length);
            // the combat board comes sorted by rank
            UICamera.Click(GameHost.Find("mTableView/tabs2"));
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RankBase0/CombatLabel") == "21000"));
            Assert.Equal("Torald", GameHost.Text("RankBase1/NameLabel"));
            UICamera.Click(GameHost.Find("mTableView/tabs4"));
            Assert.True(GameHost.RunUntil(() => GameHost.Text("mSocialityGroup/mGrid/RankBase0/NameLabel") == "Iron Wolves"));
            // Switching to the fourth tab removes the normal board, so its rows cannot be confused
            // with the ones checked next.
            Assert.Null(GameHost.Find("mNormalRankObj"));
            Assert.Equal("9800", GameHost.Text("mSocialityGroup/mGrid/RankBase0/ScoreLabel"));

            // a row of the arena board shows that player's team in place of the board
            UICamera.Click(GameHost.Find("mTableView/tabs0"));
            // RankBase2 is the third row of the arena board, the one whose score was checked as
            // 2010 above.
            GameHost.Find("RankPanel(Clone)/mNormalRankObj/mScrollPanel/mGrid/RankBase2").SendMessage("OnClickItem");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerFormationPanel(Clone)/nameLabel") == "Borin"));
            Assert.Null(GameHost.Find("RankPanel(Clone)"));
            Assert.Equal("Ragnar", GameHost.Text("PlayerFormationPanel(Clone)/heroList0/labelName"));
            Assert.Equal("Torvin", GameHost.Text("PlayerFormationPanel(Clone)/heroList1/labelName"));
            Assert.Null(GameHost.Find("PlayerFormationPanel(Clone)/heroList2"));
            // Challenging from the team view is enabled, while asking for friendship is not.
            Assert.True(GameHost.Find("PlayerFormationPanel(Clone)/FightBtn").GetComponent<UIButton>().isEnabled);
            Assert.False(GameHost.Find("PlayerFormationPanel(Clone)/ApplyFriendBtn").GetComponent<UIButton>().isEnabled);
            // his Chat opens the world map's chat on a private talk with him
            GameHost.Find("PlayerFormationPanel(Clone)").SendMessage("OnChatBtn");
            Assert.Equal("To:Borin", GameHost.Text("mPrivateChatGroup/TargetNameLabel"));
            GameHost.Find("PlayerFormationPanel(Clone)").SendMessage("OnCloseButton");
            // Closing the team view brings the ranking window back, as the checks that follow
            // show.
            Assert.Null(GameHost.Find("PlayerFormationPanel(Clone)"));
            Assert.NotNull(GameHost.Find("RankPanel(Clone)"));

            // the player is on none of the boards
            GameHost.Find("RankPanel(Clone)").SendMessage("OnMyPositonButton");
            // With the player on no board, the position button gives only a tip.
            Assert.Equal("You are not on this ranking yet.", GameHost.Tip());
        }
    }

    [Fact]
    public void TheEndlessAndRelicRankingsOpenWhenTheirListsArrive()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // what the time crack's and the relic entrance's rank buttons do: ask, then open the window on the reply
            NotifyManager.AddEventHandler(RankDataEvent.RankEndlessResponse.ToString(), a => Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RankEndlessPanel));
            NotifyManager.AddEventHandler(RankDataEvent.RankRelicResponse.ToString(), a => Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicRankPanel));
            // Both requests go out directly, and each window opens only when its response event
            // reaches the handlers registered above.
            RankEndlessData.RequesetData();
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RankEndlessPanel(Clone)/mGrid/Rank0/NameLabel") == "Ylva"));
            Assert.Equal("41", GameHost.Text("RankEndlessPanel(Clone)/mGrid/Rank1/MaxWaveLabel"));
            Assert.Null(GameHost.Find("RankEndlessPanel(Clone)/mGrid/Rank2"));
            RankRelicData.RequestData();
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RankRelicPanel(Clone)/mGrid/Rank0/HonourLabel") == "3150"));
            Assert.Equal("Hilde", GameHost.Text("RankRelicPanel(Clone)/mGrid/Rank1/NameLabel"));
            // three entries make no full page: the list can't be paged on
            GameHost.Find("RankRelicPanel(Clone)/mScrollPanel").transform.localPosition = new Vector3(0, 600, 0);
            GameHost.Find("RankRelicPanel(Clone)").SendMessage("OnScrollDragOver");
            Assert.Equal("This is the last page.", GameHost.Tip());
        }
    }

    [Fact]
    public void TheRelicRankingsShortLastPageIsPagedTo()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // fifteen ranks: ten on the first page, five on the last
            Singleton<DataManager>.Instance.setData(new RankRelicData { rankList = Enumerable.Range(1, 15)
                .Select(r => new BaseRankRelicData { rank = r, playerId = 20000 + r, name = "Player " + r, Icon = "hero1002", TotalHonor = 4000 - r * 100 }).ToList() });
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicRankPanel);
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RankRelicPanel(Clone)/mGrid/Rank0/NameLabel") == "Player 1"));
            GameHost.Find("RankRelicPanel(Clone)/mScrollPanel").transform.localPosition = new Vector3(0, 600, 0);
            GameHost.Find("RankRelicPanel(Clone)").SendMessage("OnScrollDragOver");
            // After paging, the first row holds rank 11, and with five entries left the sixth row,
            // Rank5, is absent.
            Assert.Equal("Player 11", GameHost.Text("RankRelicPanel(Clone)/mGrid/Rank0/NameLabel"));
            Assert.Null(GameHost.Find("RankRelicPanel(Clone)/mGrid/Rank5"));
        }
    }

    [Fact]
    public void WithoutADefenceTeamTheArenaAsksForOneFirst()
    {
        using (new GameHost())
        {
            OpenArena();
            // the arena reply of a player with no defence team (code 99) opens the defence formation
            new PlayerCompeteDataHandle().handleData("{\"cmd\":10000,\"codeState\":99,\"errorInfo\":\"no defence team\"}");
            GameObject formation = GameHost.Find("FormationPanel_ArenaDefence(Clone)");
            Assert.NotNull(formation);
            // Cell 2 gives hero 1003, the only entry in the created team.
            formation.GetComponentsInChildren<FormationCell>()[2].choose();
            formation.SendMessage("sure");
            // the team is created (cmd 10001) and the arena asks for its data again
            Assert.True(GameHost.RunUntil(() => Singleton<DataManager>.Instance.getData<CreateDefendTeamData>() != null));
            Assert.Equal(new System.Collections.Generic.List<int> { 1003 }, Singleton<DataManager>.Instance.getData<CreateDefendTeamData>().DefendHeroList);
            // The power of 3600 shows again only after the arena's data has been asked for again
            // and its reply handled.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("mDefendGroup/FightingLabel") == "3600"));
        }
        // A fresh host is used so the exit path starts from the same state as the first part.
        using (new GameHost())
        {
            // leaving that formation leaves the arena too
            OpenArena();
            new PlayerCompeteDataHandle().handleData("{\"cmd\":10000,\"codeState\":99,\"errorInfo\":\"no defence team\"}");
            GameHost.Find("FormationPanel_ArenaDefence(Clone)").SendMessage("exit");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("CompetePanel(Clone)") == null));
            // Leaving also clears the arena's mark, so nothing treats the arena as left open.
            Assert.False(CompeteMark.GetInstance().BMark);
        }
    }

    [Fact]
    public void NewCompetitorsReplaceTheListAndAFightsResultIsALossUnlessTheScoreRises()
    {
        using (new GameHost())
        {
            OpenArena();
            // Changing competitors replaces all three rows with the two the reply sends, and the
            // gold label updates with it.
            GameHost.Find("mPlayersGroup").SendMessage("OnChangePlayerButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("CompetitorList0/NameLabel") == "Ketil"));
            Assert.Equal("Runa", GameHost.Text("CompetitorList1/NameLabel"));
            Assert.Null(GameHost.Find("mPlayersGroup/CompetitorList2"));
            Assert.Equal("15780", GameHost.Text("PlayerInformation/labelGold"));
            Assert.Null(GameHost.Find("DlgTipWait(Clone)"));

            // back from a fight (the arena left open), an unchanged score reads as a loss, with no rank line
            GameHost.Find("CompetePanel(Clone)").SendMessage("OnCloseButton");
            // Setting the mark and putting a result in DataManager by hand copies the state a
            // fight leaves behind, so reopening the arena shows the result dialog; with a score
            // change of 0 it reads as a lost challenge.
            CompeteMark.GetInstance().BMark = true;
            Singleton<DataManager>.Instance.setData(new ChallengeResultData { ScoreChange = 0, EarnDiamond = 0, Rank = 42 });
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 6);
            Assert.Equal("Challenge lost. Score [FF0000]0[-]", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
        }
    }
}
