using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The relic defend: its entrance, teams, attacks to their results, the castle, logs, ranks and shop.</summary>
public class RelicJobTests
{
    /// <summary>
    /// Clone names of the four panels the tests read most, used as prefixes for child paths such as
    /// Main + "/OwnHonourLabel".
    /// </summary>
    const string Entrance = "RelicDefendEntrancePanel(Clone)";
    const string Main = "RelicDefendMainPanel(Clone)";
    const string Account = "RelicAttackTowerAccountPanel(Clone)";
    const string Castle = "RelicBackCastlePanel(Clone)";

    /// <summary>
    /// Read again on every access, so it always returns the data manager's current relic object
    /// rather than a copy taken when the test started.
    /// </summary>
    static RelicDefendData Relic { get { return Singleton<DataManager>.Instance.mRelicDefendData; } }

    /// <summary>Opens the relic defend from the world map (function 5).</summary>
    static void OpenEntrance()
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 5);
        // The status label's text is the sign that the entrance has loaded its status reply.
        Assert.True(GameHost.RunUntil(() => GameHost.Text(Entrance + "/LeftTimeLabel") == "The battle is on"));
        // the teams the server keeps come after the status
        Assert.True(GameHost.RunUntil(() => Relic.mViewRelicTeamData != null && GameHost.Find("DlgTipWait(Clone)") == null));
    }

    /// <summary>The entrance's start joins with the teams the server keeps (Torvin; Sela, Kade and Mira) and opens the battle field.</summary>
    static void OpenBattleField()
    {
        OpenEntrance();
        // Calls the same handler the start button calls, and OpenBattleField relies on
        // OpenEntrance having already waited for the kept teams.
        GameHost.Find(Entrance).SendMessage("OnStartButton");
        // The honour label is the first field the battle field fills, so its text shows that the
        // panel is open and has loaded its data.
        Assert.True(GameHost.RunUntil(() => GameHost.Text(Main + "/OwnHonourLabel") == "120/600"));
    }

    /// <summary>
    /// Confirms whatever yes/no dialog is open, so it must only be called after a step that raises
    /// one.
    /// </summary>
    static void Answer() { GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton"); }

    /// <summary>Waits for the ready countdown, the battle and its result panel.</summary>
    static void FightToTheResult(string enemy)
    {
        Assert.True(GameHost.RunUntil(() => GameHost.Text("RelicReadyFightPanel(Clone)/PlayerNameLabel") == enemy));
        // The ready countdown and the battle together need up to 90 seconds, longer than
        // RunUntil's default wait.
        Assert.True(GameHost.RunUntil(() => GameHost.Find(Account) != null, 90));
        // The result panel opens over the battle map, so the game state has not yet left the
        // battle.
        Assert.Equal(GameStateType.RelicDefendBattleMapState, Singleton<GameStateManager>.Instance.currentState);
    }

    [Fact]
    public void ATowerIsAttackedFromTheBattleFieldToItsResultAndTheWorldMapComesBack()
    {
        using (new GameHost())
        {
            OpenBattleField();
            // Camp 0 is the side the test comments call the Sentinel.
            Assert.Equal(0, Relic.GetMyCamp());
            Assert.Equal("3600/5000", GameHost.Text(Main + "/SourgeTowers0/HPLabel"));
            Assert.Equal("450", GameHost.Text(Main + "/ScourgeScoreLabel"));
            // The third argument is the precision, so the slider must read 0.4 to three decimal
            // places.
            Assert.Equal(0.4f, GameHost.Find(Main + "/ScoreSlider").GetComponent<UISlider>().value, 3);

            // the Sentinel's top fight goes for the Scourge's top tower (2) with team 2
            GameHost.Find(Main).SendMessage("OnTopFight");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RelicReadyFightPanel(Clone)/PlayerNameLabel") == "Borin"));
            Assert.Equal(RelicBuildingType.ScourgeTopTower, Relic.AttackPoint);
            // Borin's Lyra fell in an earlier fight: only Torvin stands on the field; Mira comes with 60% HP
            Assert.True(GameHost.RunUntil(() => Singleton<GameStateManager>.Instance.currentState == GameStateType.RelicDefendBattleMapState && Singleton<HeroManager>.Instance.getEnemies().Count == 1, 20));
            Assert.Equal(3, Singleton<HeroManager>.Instance.getFriends().Count);
            // The search picks the friend whose hero level is 1, which is the hero the comment
            // above calls Mira.
            Hero mira = Singleton<HeroManager>.Instance.getFriends().Find(h => h.property.heroLevel == 1);
            // Health is compared to one decimal place, so with a maxHp of 1000 the expected hp is
            // 600.0.
            Assert.Equal(0.6f * mira.property.maxHp, mira.property.hp, 1);

            Assert.True(GameHost.RunUntil(() => GameHost.Find(Account) != null, 90));
            // The win label carries the streak count in brackets.
            Assert.Equal("You beat Borin.(2 wins in a row!)", GameHost.Text(Account + "/ContinuousWinLabel"));
            // The label shows the base honour and the bonus separately.
            Assert.Equal("Honour gained (120+30)", GameHost.Text(Account + "/WinHonorLabel"));
            Assert.Equal("2", GameHost.Text(Account + "/RewardGrid/itemPref(Clone)/labelCount"));
            // the heroes' states after the fight come back in the result
            Assert.Equal(0.24f, ViewRelicTeamData.GetHeroHPRatio(1006), 3);

            GameHost.Find(Account).SendMessage("OnCloseButton");
            // The player name in the world map's information bar is the sign that the world map
            // has come back.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelName") == "alice", 30));
            // the battle field is opened again over the world map
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Main + "/OwnHonourLabel") == "120/600", 30));

            // the bottom fight goes for the Scourge's bottom tower (6), fought to its result as well
            GameHost.Find(Main).SendMessage("OnBottomFight");
            FightToTheResult("Borin");
            // The attack point is recorded when the fight starts, and it still names the tower
            // after the result.
            Assert.Equal(RelicBuildingType.ScourgeDownTower, Relic.AttackPoint);
        }
    }

    [Fact]
    public void TheTeamsAreChosenAgainAndAnEmptyChoiceIsRefused()
    {
        using (new GameHost())
        {
            OpenBattleField();
            // Opens the team selection panel over the battle field.
            GameHost.Find(Main).SendMessage("OnJoinBattleBtn");
            // the kept teams are preloaded; no hero has the quality team 1 asks, so team 2 is the one edited
            Assert.Equal(new[] { "Sela", "Kade", "Mira" }, new[] { 0, 1, 2 }.Select(i => GameHost.Text("Team2HeroList" + i + "/labelName")).ToArray());
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RelicSelectTeamPanel(Clone)/UnConditionLabel") == "Team 1 takes heroes of quality 4 or higher; you have none yet."));
            // With no hero allowed, team 1's slots are not built at all.
            Assert.Null(GameHost.Find("Team1HeroRootObj"));

            // Torvin (team 1) and the three of team 2 taken out: nothing to save
            foreach (int i in new[] { 2, 3, 4, 5 }) GameHost.Find("mCellPrefab(Clone)[" + i + "]").SendMessage("choose");
            // With team 2 empty, its first slot object no longer exists.
            Assert.Null(GameHost.Find("Team2HeroList0"));
            GameHost.Find("RelicSelectTeamPanel(Clone)").SendMessage("OnSaveTeamButton");
            // The save is refused on the client with a tip and sends no request.
            Assert.Equal("Choose at least one hero.", GameHost.Tip());

            // The order of choosing decides the slot order, so cell 5, chosen first, fills slot 0.
            foreach (int i in new[] { 5, 3, 4 }) GameHost.Find("mCellPrefab(Clone)[" + i + "]").SendMessage("choose");
            Assert.Equal("Mira", GameHost.Text("Team2HeroList0/labelName"));
            GameHost.Find("RelicSelectTeamPanel(Clone)").SendMessage("OnSaveTeamButton");
            // Confirms the save, which starts the join countdown.
            Answer();
            // The camp dialog appears only after the join has finished.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgTipYesNo(Clone)/ContentLabel") == "You fight for the [00FF00]Sentinel[-].", 15));
            Assert.Null(GameHost.Find("RelicSelectTeamPanel(Clone)"));
            Assert.Equal(3, Relic.mViewRelicTeamData.Team2HeroList.Count);
        }
    }

    [Fact]
    public void ASecondJoinCountsDownAgainBeforeSaving()
    {
        using (new GameHost())
        {
            OpenBattleField();
            // The same join runs twice, and the check inside shows the countdown restarts on the
            // second save instead of carrying on from the first.
            foreach (int round in new[] { 1, 2 })
            {
                GameHost.Find(Main).SendMessage("OnJoinBattleBtn");
                GameHost.Find("RelicSelectTeamPanel(Clone)").SendMessage("OnSaveTeamButton");
                Answer();
                // Ten frames of 0.05 seconds advance the clock by half a second.
                for (int i = 0; i < 10; i++) Engine.Frame(0.05f);
                // half a second in, the window still counts down, each time
                Assert.Equal("Joining in 4s", GameHost.Text("RelicSelectTeamPanel(Clone)/CountDownLabel"));
                // Up to 15 seconds is allowed for the countdown to run out and the panel to close.
                Assert.True(GameHost.RunUntil(() => GameHost.Find("RelicSelectTeamPanel(Clone)") == null, 15));
            }
        }
    }

    [Fact]
    public void AMonsterGroupIsFoughtAndItsDroppedRuneIsShown()
    {
        using (new GameHost())
        {
            OpenBattleField();
            GameHost.Find(Main).SendMessage("OnMonsterButton");
            // the group's two monsters come from the monster-group store
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RelicReadyFightPanel(Clone)/CellList1/labelName") == "Lyra"));
            Assert.Equal("Lv.9", GameHost.Text("RelicReadyFightPanel(Clone)/LevelLabel"));
            FightToTheResult("Forest Bandits");
            // Both monsters of the group take the field as enemies.
            Assert.Equal(2, Singleton<HeroManager>.Instance.getEnemies().Count);
            // A monster fight gives its base honour with no bonus.
            Assert.Equal("Honour gained (60+0)", GameHost.Text(Account + "/WinHonorLabel"));
            // A monster win shows no streak text, so the label is empty.
            Assert.Equal("", GameHost.Text(Account + "/ContinuousWinLabel"));
            // After this fight, hero 1006's stored ratio is 0.
            Assert.Equal(0f, ViewRelicTeamData.GetHeroHPRatio(1006));

            // Opens the info dialog for the rune in the reward grid.
            GameHost.Find(Account + "/RewardGrid/runePref(Clone)").SendMessage("OnClickItem");
            Assert.Equal("Rune of Fire", GameHost.Text("DlgRuneInfo(Clone)/NameLabel"));
            Assert.Equal("Lv.7", GameHost.Text("DlgRuneInfo(Clone)/LevelLabel"));
            // a dropped rune is only shown: no lock
            Assert.Null(GameHost.Find("DlgRuneInfo(Clone)/LockButton"));
        }
    }

    [Fact]
    public void RoushanIsFoughtByTeamOneFromItsSavedHealth()
    {
        using (new GameHost())
        {
            OpenBattleField();
            GameHost.Find(Main).SendMessage("OnRoushanButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RelicReadyFightPanel(Clone)/PlayerNameLabel") == "Roushan"));
            // Roushan is the only enemy, and it enters with the health saved from earlier fights.
            Assert.True(GameHost.RunUntil(() => Singleton<HeroManager>.Instance.getEnemies().Count == 1, 20));
            Hero roushan = Singleton<HeroManager>.Instance.getEnemies()[0];
            // Health is compared to one decimal place, so with a maxHp of 2000 the expected hp is
            // 600.0.
            Assert.Equal(0.3f * roushan.property.maxHp, roushan.property.hp, 1);
            // Only team 1 fights Roushan, so a single friend is on the field.
            Assert.Equal(1, Singleton<HeroManager>.Instance.getFriends().Count);
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Account) != null, 90));
            // The Roushan win gives 200 base honour plus a 50 bonus.
            Assert.Equal("Honour gained (200+50)", GameHost.Text(Account + "/WinHonorLabel"));
            Assert.Equal(RelicBuildingType.RoushanPoint, Relic.AttackPoint);
        }
    }

    [Fact]
    public void TheShieldIsTakenAHeroHealedAndATeamSentBackToTheCastleAndRevived()
    {
        using (new GameHost())
        {
            OpenBattleField();
            // 120 Roushan points fill the first shield's 100
            Assert.Equal("120/100", GameHost.Text(Main + "/RoushanScoreLabel"));
            GameHost.Find(Main).SendMessage("OnGetShieldButton");
            // The reward dialog's second item names what the shield reward contains.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgGetReward(Clone)/container/JumpItem(Clone)[1]/container/mRewardItemPref(Clone)/NameLabel") == "Chess Piece"));
            // Taking the shield changes the stored total honour to 170.
            Assert.Equal(170, Relic.mViewRelicBattleInfoData.BattleTotalHonour);
            GameHost.Find("DlgGetReward(Clone)").SendMessage("OnCloseButton");

            // the bag's one shield (the crusade's feather) is used up elsewhere
            BagData.RemoveItem(new BagItemData { itemId = 20000093, itemCount = 1 });
            GameHost.Find(Main).SendMessage("OnRecoveryButton");
            // The castle panel shows its item counts once it has loaded.
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Castle + "/ChessCount") == "2"));
            // The shield count mirrors the bag, which the line above emptied.
            Assert.Equal("0", GameHost.Text(Castle + "/ShildCount"));
            // The chess sign marks a wounded hero in team 2's third slot.
            Assert.NotNull(GameHost.Find(Castle + "/mTeam2HeroList2/ChessSign"));
            // no shield in the bag: the fallen-hero revive is refused before any request
            GameHost.Find(Castle + "/mTeam2HeroList2").SendMessage("OnUseShieldButton");
            Answer();
            // The tip appears straight after the confirmation, so no request is made.
            Assert.Equal("You do not have the item.", GameHost.Tip());

            // a chess piece heals the wounded Mira
            GameHost.Find(Castle + "/mTeam2HeroList2").SendMessage("OnUseChessButton");
            // The chess-piece use asks for confirmation before healing.
            Assert.Equal("Use a chess piece to heal this hero?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer();
            // Hero 1006's stored ratio goes back to full once the heal reply arrives.
            Assert.True(GameHost.RunUntil(() => ViewRelicTeamData.GetHeroHPRatio(1006) == 1f));
            // Once the hero is at full health, its chess sign is removed.
            Assert.Null(GameHost.Find(Castle + "/mTeam2HeroList2/ChessSign"));

            // team 2 goes back for 20 honour and waits 60 seconds; reviving it at once costs 100 gold a 10 seconds left
            GameHost.Find(Castle).SendMessage("OnTeam2BackButton");
            Assert.Equal("Go back to the castle for 20 honour? Team 2 heals there.", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer();
            // The revive button appears once the team is back and waiting.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Castle + "/Team2RecoveryButton") != null));
            // While team 2 waits in the castle, hero 1004 reads as having no health.
            Assert.Equal(0f, ViewRelicTeamData.GetHeroHPRatio(1004));
            // Going back changes the stored total honour to 100.
            Assert.Equal(100, Relic.mViewRelicBattleInfoData.BattleTotalHonour);
            long left = Relic.mViewRelicBattleInfoData.Team2RebirthTime;
            // The rebirth time is read live after some frames have passed, so only its range is
            // fixed.
            Assert.InRange(left, 50, 60);
            GameHost.Find(Castle).SendMessage("Team2RecovryAtOnceButton");
            // The cost uses integer division, so 55 seconds left gives 55 / 10 * 100 = 500 gold
            // and 60 seconds gives 600.
            Assert.Equal("Revive the team at once for " + left / 10 * 100 + " gold?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer();
            // The label reads Ready once the revive reply has cleared the wait.
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Castle + "/Team2RecoveryTime") == "Ready"));
            Assert.Equal(1f, ViewRelicTeamData.GetHeroHPRatio(1004));
            // The gold label updates after the revive is paid for.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelGold") == "15200"));
        }
    }

    [Fact]
    public void TheFightLogReadsNewestFirstAndTheKillRankingsByRank()
    {
        using (new GameHost())
        {
            OpenBattleField();
            GameHost.Find(Main).SendMessage("OnTopLogButton");
            // The label can be null while the panel loads, so it is replaced with an empty string
            // before StartsWith is called.
            Assert.True(GameHost.RunUntil(() => (GameHost.Text("RelicFightLogPanel(Clone)/LogLabel") ?? "").StartsWith("Borin")));
            // The three entries are joined with newlines, with the latest event on the first line.
            Assert.Equal("Borin beat Hilde at the Scourge's top tower.\nThe Sentinel killed Roushan.\nHilde took the Sentinel's bottom tower.",
                GameHost.Text("RelicFightLogPanel(Clone)/LogLabel"));
            GameHost.Find("RelicFightLogPanel(Clone)").SendMessage("OnCloseButton");

            GameHost.Find(Main).SendMessage("OnKillRankButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("RelicKillRankPanel(Clone)") != null));
            // Each camp's list is ordered by rank, so index 0 holds the most kills.
            Assert.Equal("Hilde", GameHost.Text("mScourgeItemPref(Clone)[0]/NameLabel"));
            Assert.Equal("11", GameHost.Text("mScourgeItemPref(Clone)[0]/KillCountLabel"));
            Assert.Equal("Rurik", GameHost.Text("mScourgeItemPref(Clone)[1]/NameLabel"));
            // The player's own entry appears second in the Sentinel list.
            Assert.Equal("alice", GameHost.Text("mSentinelItemPref(Clone)[1]/NameLabel"));
        }
    }

    [Fact]
    public void TheEntranceShowsTheLastMvpTeamTheRulesTheRankingAndTheShop()
    {
        using (new GameHost())
        {
            OpenEntrance();
            // The entrance shows which camp won the last battle.
            Assert.Equal("Scourge", GameHost.Text(Entrance + "/WinCampLabel"));
            Assert.Equal("Hilde", GameHost.Text("SourgeMVPGroup/NameLabel"));
            GameHost.Find("SourgeMVPGroup").SendMessage("OnViewButton");
            // The MVP team panel opens synchronously, so its labels can be read at once.
            Assert.Equal("4200", GameHost.Text("mMVPTeamPanel/Team1Combat"));
            Assert.NotNull(GameHost.Find("mMVPTeamPanel/Team2HeroIconList1"));
            // Team 2's icon list stops after the second slot, so the last MVP team 2 had two
            // heroes.
            Assert.Null(GameHost.Find("mMVPTeamPanel/Team2HeroIconList2"));
            GameHost.Find("mMVPTeamPanel").SendMessage("CloseButton");

            GameHost.Find(Entrance).SendMessage("OnRuleButton");
            // Carriage returns are removed so that the comparison does not depend on the text's
            // line endings.
            Assert.StartsWith("Relic defend rules\n1. Join the Sentinel", GameHost.Text("RulePanel(Clone)/mContent").Replace("\r", ""));
            GameHost.Find("RulePanel(Clone)").SendMessage("OnCloseButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("RulePanel(Clone)") == null));

            GameHost.Find(Entrance).SendMessage("OnRankButton");
            // Ranking rows are filled asynchronously, so the first row's name is awaited.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("Rank0/NameLabel") == "Borin"));
            Assert.Equal("3150", GameHost.Text("Rank0/HonourLabel"));
            Assert.Equal("Rurik", GameHost.Text("Rank2/NameLabel"));
            GameHost.Find("RankRelicPanel(Clone)").SendMessage("OnCloseButton");

            GameHost.Find(Entrance).SendMessage("OnShopButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("Middle/SHopItem(Clone)[0]/NameLabel") == "Iron Helm"));
            GameHost.Find("Middle/SHopItem(Clone)[0]").SendMessage("OnButton");
            // Buying from the buy panel adds the item to the bag once the reply arrives.
            GameHost.Find("BuyItemPanle(Clone)").SendMessage("OnBuyButton");
            Assert.True(GameHost.RunUntil(() => BagData.GetItemCount(2001) == 1));
        }
    }

    [Fact]
    public void ARuneIsLockedFromItsInfoDialog()
    {
        using (new GameHost())
        {
            OpenBattleField();
            // Rune 0 starts unlocked, rune 1 starts locked, and no third rune is listed.
            Assert.Null(GameHost.Find("RuneItemPrefab(Clone)[0]/LockSprite"));
            Assert.NotNull(GameHost.Find("RuneItemPrefab(Clone)[1]/LockSprite"));
            Assert.Null(GameHost.Find("RuneItemPrefab(Clone)[2]"));
            GameHost.Find("RuneItemPrefab(Clone)[0]").SendMessage("OnClickItem");
            Assert.Equal("Rune of Haste", GameHost.Text("DlgRuneInfo(Clone)/NameLabel"));
            // An unlocked rune's dialog offers only the lock.
            Assert.Null(GameHost.Find("DlgRuneInfo(Clone)/UnLockButton"));
            GameHost.Find("DlgRuneInfo(Clone)").SendMessage("OnLockButton");
            // The list's lock sprite appears once the lock reply is applied.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("RuneItemPrefab(Clone)[0]/LockSprite") != null));
            // GetRuneState is a static lookup by rune id, and after the lock it gives 1 for this
            // rune.
            Assert.Equal(1, ViewRelicBattleInfoData.GetRuneState(35001));
            // a locked rune offers the unlock
            GameHost.Find("RuneItemPrefab(Clone)[1]").SendMessage("OnClickItem");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgRuneInfo(Clone)/NameLabel") == "Rune of Stone"));
            Assert.NotNull(GameHost.Find("DlgRuneInfo(Clone)/UnLockButton"));
            Assert.Null(GameHost.Find("DlgRuneInfo(Clone)/LockButton"));
            // The rune that was locked from the start reports -1.
            Assert.Equal(-1, ViewRelicBattleInfoData.GetRuneState(35009));
        }
    }

    [Fact]
    public void TheBattleEndReportMultipliesTheHonourAndClosesTheBattleField()
    {
        using (new GameHost())
        {
            OpenBattleField();
            // what the battle field asks for once the server says the battle is over
            RelicBattleEndData.RequestData();
            Assert.True(GameHost.RunUntil(() => GameHost.Find("RelicBattleEndPanel(Clone)") != null));
            Assert.Equal("SentinelVictory", GameHost.Text("RelicBattleEndPanel(Clone)/CampWinLabel"));
            // The title sprite is the victory art, because the Sentinel won.
            Assert.Equal("zhandou_shengli_wenzi", GameHost.Find("RelicBattleEndPanel(Clone)/TitleLabel").GetComponent<UISprite>().spriteName);
            // The final honour label shows the honour after the end report has multiplied it.
            Assert.Equal("780", GameHost.Text("RelicBattleEndPanel(Clone)/FinalHonourLabel"));
            Assert.Equal("Borin", GameHost.Text("RelicBattleEndPanel(Clone)/SentinelMVPLabel"));
            // With no Scourge MVP, its object is not shown.
            Assert.Null(GameHost.Find("RelicBattleEndPanel(Clone)/ScourgeMVPObject"));
            // The end report also writes the final honour into the player's details.
            Assert.Equal(780, PlayerDetailData.getCurrent().honour);

            GameHost.Find("RelicBattleEndPanel(Clone)").SendMessage("OnCloseButton");
            // Closing the end panel also takes the battle field away.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Main) == null));
        }
    }
}
