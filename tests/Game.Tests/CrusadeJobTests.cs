/*
 * These tests drive the crusade screens through the game's own UI. Each one starts a fresh
 * GameHost, opens the crusade from the world map, and presses buttons by sending the messages
 * those buttons send. It then polls with RunUntil until the server's replies have changed the
 * scene. The helpers build on each other: OpenFormation calls ViewEnemy, which needs OpenCrusade's
 * map, so every helper must run inside a live GameHost. The last test uses no server and passes
 * parsed JSON straight to the data classes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The burning crusade, from the world map's function 14 against the server stand-in: its progress
/// (cmd 11000) has the first enemy beaten and its chest waiting; Sela comes back at 60 % health, Lyra and
/// Mira have fallen; the next enemy, Borin, brings Ragnar at 30 %, Lyra fallen and Torvin fresh.
/// </summary>
public class CrusadeJobTests
{
    /// <summary>
    /// These are the names that cloned prefabs carry in the scene; the Find paths below start from
    /// them.
    /// </summary>
    const string Panel = "BurningCrusadePanel(Clone)";
    const string Detail = "enemyDetailPrefab(Clone)";
    const string Formation = "FormationPanel_BurningCrusade(Clone)";

    /// <summary>
    /// It enters the world map with a fresh account, so each test sees the same server progress and
    /// nothing left over from another test.
    /// </summary>
    static void OpenCrusade()
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 14);
        // Index 2 is the third portrait, so the wait ends only once the map has laid out at least
        // three enemies.
        Assert.True(GameHost.RunUntil(() => GameHost.Find("enemyPrefab(Clone)[2]") != null));
        GameHost.Settle();
    }

    /// <summary>
    /// If the path is missing, Find gives null and GetComponent throws a NullReferenceException, so
    /// the test fails there rather than at an assertion.
    /// </summary>
    static string Sprite(string path) { return GameHost.Find(path).GetComponent<UISprite>().spriteName; }

    /// <summary>
    /// A point counts as current only while its currentSign child exists; nothing else about it is
    /// checked.
    /// </summary>
    static bool Current(string point) { return GameHost.Find(point + "/currentSign") != null; }

    /// <summary>Opens the enemy at this place of the map, as its portrait's click does, and waits for its team.</summary>
    static void ViewEnemy(int place)
    {
        // The place is the portrait's index in map order; in these tests 1 is the next enemy to
        // fight and 2 the one after it.
        GameHost.Find("enemyPrefab(Clone)[" + place + "]").SendMessage("click");
        Assert.True(GameHost.RunUntil(() => GameHost.Find(Detail) != null));
    }

    /// <summary>The next enemy's fight button: the battle map opens with the crusade's formation.</summary>
    static GameObject OpenFormation()
    {
        OpenCrusade();
        ViewEnemy(1);
        GameHost.Find(Detail).SendMessage("fight");
        // It waits for the sixth hero cell ([5]) for up to 30 seconds, because the battle map
        // loads more slowly than a window, and the revive test uses that cell.
        Assert.True(GameHost.RunUntil(() => GameHost.Find(Formation + "/HeroList/scrollView/cellPrefab(Clone)[5]") != null, 30));
        GameHost.Settle(1);
        return GameHost.Find(Formation);
    }

    /// <summary>
    /// This path is not rooted at Formation, unlike the wait in OpenFormation.
    /// </summary>
    static GameObject Cell(int place) { return GameHost.Find("cellPrefab(Clone)[" + place + "]"); }

    [Fact]
    public void TheCrusadeShowsItsEnemiesInOrderWithTheBeatenOneAndTheWaitingChest()
    {
        using (new GameHost())
        {
            OpenCrusade();
            // The beaten first enemy shows the _off frame with a disabled button, while the next
            // enemy keeps the plain frame and an enabled button.
            Assert.Equal("guanqiadituyangshi_background_touxiang_off", Sprite("enemyPrefab(Clone)[0]/frame"));
            Assert.False(GameHost.Find("enemyPrefab(Clone)[0]/clickButton").GetComponent<UIButton>().enabled);
            Assert.Equal("guanqiadituyangshi_background_touxiang", Sprite("enemyPrefab(Clone)[1]/frame"));
            Assert.True(GameHost.Find("enemyPrefab(Clone)[1]/clickButton").GetComponent<UIButton>().enabled);
            // the first chest is the point to take now, so no enemy is marked
            Assert.True(Current("chestPrefab(Clone)[0]"));
            Assert.False(Current("enemyPrefab(Clone)[1]"));
            // The three chests' icons are compared in map order, index 0 to 2.
            Assert.Equal(new[] { "chest_tie", "chest_yin", "chest_jin" }, new[] { 0, 1, 2 }.Select(i => Sprite("chestPrefab(Clone)[" + i + "]/iconChest")));
            Assert.Equal("Chest: soul stones", GameHost.Text("chestPrefab(Clone)[1]/labelDetail"));
            // This is the same count the formation panel shows, which a revive later lowers to 0.
            Assert.Equal("1", GameHost.Text(Panel + "/shieldCount"));
        }
    }

    [Fact]
    public void AnEnemysTeamShowsItsHeroesByNumberWithTheirStateAndOnlyTheNextEnemyCanBeFought()
    {
        using (new GameHost())
        {
            OpenCrusade();
            ViewEnemy(1);
            Assert.Equal("Borin", GameHost.Text(Detail + "/labelName"));
            Assert.Equal("Power 2150", GameHost.Text(Detail + "/labelBattlePoint"));
            // The label reads as the enemy's position out of 15, so the next enemy shows 2/15 and
            // the one after shows 3/15.
            Assert.Equal("2/15", GameHost.Text(Detail + "/labelCount"));
            // The colour tag marks whether the player can afford the sweep: white here for 20, red
            // further down for 400.
            Assert.Equal("[FFFFFF]20[-]", GameHost.Text(Detail + "/labelSweepDiamond"));
            // Ragnar, Lyra, Torvin by hero number, whatever the server's order; Lyra has fallen
            Assert.Equal(new[] { "9", "10", "8" }, new[] { 0, 1, 2 }.Select(i => GameHost.Text(Detail + "/formationCells" + i + "/heroIcon/labelLevel")));
            // The third argument is a precision of 3 decimal places, so the bar must read 0.3 to
            // that precision.
            Assert.Equal(0.3f, GameHost.Find(Detail + "/formationCells0").GetComponent<BurningCrusadeEnemyCell>().hpBar.value, 3);
            Assert.NotNull(GameHost.Find(Detail + "/formationCells1/deadSign"));
            Assert.Null(GameHost.Find(Detail + "/formationCells2/deadSign"));
            // The team has three heroes, so no fourth cell is built.
            Assert.Null(GameHost.Find(Detail + "/formationCells3"));
            Assert.NotNull(GameHost.Find(Detail + "/fightButton"));
            Assert.Null(GameHost.Find(Detail + "/notOpenSign"));
            GameHost.Find(Detail).SendMessage("closeDetail");
            // The test waits until the window has gone, so the next ViewEnemy cannot find the old
            // window and stop waiting early.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Detail) == null));

            // the one after is not open yet, and its sweep costs more diamonds than the player has
            ViewEnemy(2);
            Assert.Equal("3/15", GameHost.Text(Detail + "/labelCount"));
            Assert.Equal("[FF0000]400[-]", GameHost.Text(Detail + "/labelSweepDiamond"));
            Assert.Null(GameHost.Find(Detail + "/fightButton"));
            Assert.NotNull(GameHost.Find(Detail + "/notOpenSign"));
        }
    }

    [Fact]
    public void AnEnemyIsFoughtWithTheDamageCarriedOverToTheWinPanelAndTheCrusadeComesBack()
    {
        using (GameHost host = new GameHost())
        {
            GameObject formation = OpenFormation();
            // Torvin, Sela and Kade (Mira has fallen and cannot be chosen)
            foreach (int i in new[] { 2, 3, 4 }) Cell(i).SendMessage("choose");
            // The preview holds exactly the three chosen heroes before the formation is confirmed.
            Assert.Equal(3, GameHost.Find("previewPrefab(Clone)").GetComponent<FormationPreview>().heroes.Count);
            formation.SendMessage("sure");
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");

            // Lyra, fallen in an earlier fight, does not come: three friends against Ragnar and Torvin
            Assert.True(GameHost.RunUntil(() => Singleton<HeroManager>.Instance.getAllHeroes().Count == 5, 30));
            Hero sela = Singleton<HeroManager>.Instance.getFriends().Single(h => h.property.heroID == 1004);
            Hero ragnar = Singleton<HeroManager>.Instance.getEnemies().Single(h => h.property.heroID == 1001);
            // Health carries over as a fraction of max health, checked to 1 decimal place: 0.6 of
            // max for hero 1004 and 0.3 of max for hero 1001.
            Assert.Equal(0.6f * sela.property.maxHp, sela.property.hp, 1);
            Assert.Equal(0.3f * ragnar.property.maxHp, ragnar.property.hp, 1);
            // Hero 1002 had fallen, so it is not spawned as an enemy.
            Assert.DoesNotContain(Singleton<HeroManager>.Instance.getEnemies(), h => h.property.heroID == 1002);

            // The fight plays out in game time, so the budget here is 90 seconds.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("WinPanel(Clone)/labelGold") == "+300", 90));
            // The log holds the commands the client sent, so this shows the result request went
            // out.
            Assert.Contains("11004", host.Server.Log);
            // The extra gold is shown in its own label, not added to the +300.
            Assert.Equal("30", GameHost.Text("WinPanel(Clone)/ExtraGoldLabel"));
            // The game stays in the battle map state until the win panel is left.
            Assert.Equal(GameStateType.BurningCrusadeBattleMapState, Singleton<GameStateManager>.Instance.currentState);

            GameHost.Find("WinPanel(Clone)").SendMessage("exit");
            // On exit the crusade map is rebuilt, which the third portrait shows, and the state
            // returns to the world map.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("enemyPrefab(Clone)[2]") != null, 30));
            Assert.Equal(GameStateType.WorldMapState, Singleton<GameStateManager>.Instance.currentState);
        }
    }

    [Fact]
    public void TheWaitingChestOpensWithItsRewardsAndTheNextEnemyBecomesCurrent()
    {
        using (new GameHost())
        {
            OpenCrusade();
            GameHost.Find("chestPrefab(Clone)[0]").SendMessage("click");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("chestDetailPrefab(Clone)") != null));
            Assert.Equal("Ragnar's soul stone", GameHost.Text("rewardPrefab(Clone)[0]/labelName"));
            Assert.Equal("x2", GameHost.Text("rewardPrefab(Clone)[0]/labelCount"));
            Assert.Equal("Phoenix Feather", GameHost.Text("rewardPrefab(Clone)[1]/labelName"));
            // An opened chest swaps to the _kai sprite, and the current mark moves on to the next
            // enemy.
            Assert.Equal("chest_tie_kai", Sprite("chestPrefab(Clone)[0]/iconChest"));
            Assert.False(Current("chestPrefab(Clone)[0]"));
            Assert.True(Current("enemyPrefab(Clone)[1]"));
        }
    }

    [Fact]
    public void AFallenHeroIsRevivedWithAFeatherAndWithoutOneTheTipNamesIt()
    {
        using (GameHost host = new GameHost())
        {
            GameObject formation = OpenFormation();
            // The sixth cell holds the fallen hero that the revive targets.
            Assert.NotNull(GameHost.Find("cellPrefab(Clone)[5]/deadSign"));
            Assert.Equal("1", GameHost.Text(Formation + "/ShieldCountLabel"));

            Cell(5).SendMessage("resurge");
            Assert.Equal("Use a Phoenix Feather to revive Mira?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            // After the confirmation, the dead sign goes away, the health bar fills to 1 and the
            // feather count drops to 0.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("cellPrefab(Clone)[5]/deadSign") == null));
            Assert.Equal(1f, GameHost.Find("cellPrefab(Clone)[5]/hpBar").GetComponent<UIProgressBar>().value);
            Assert.Equal("0", GameHost.Text(Formation + "/ShieldCountLabel"));

            // the feather is spent: Lyra cannot be revived
            Cell(1).SendMessage("resurge");
            Assert.Equal("Not enough Phoenix Feather.", GameHost.Tip());
            // Settle gives any stray request time to reach the log, so Single proves that the
            // revive command (11006) was sent only once.
            GameHost.Settle();
            Assert.Single(host.Server.Log, c => c == "11006");
        }
    }

    [Fact]
    public void TheNextEnemyIsSweptForItsDiamondsAndRewards()
    {
        using (GameHost host = new GameHost())
        {
            OpenCrusade();
            ViewEnemy(1);
            GameHost.Find(Detail).SendMessage("swept");
            // player exp, gold and the extra gold, each an entry
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgGetReward(Clone)/container/JumpItem(Clone)[2]") != null));
            Assert.Equal("player exp", GameHost.Text("JumpItem(Clone)[0]/container/mRewardItemPref(Clone)/NameLabel"));
            // The detail window closes on its own after the sweep.
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Detail) == null));
            Assert.Contains("11007", host.Server.Log);
            // the player's diamonds and gold come back from the server
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelGem") == "270"));
        }
    }

    [Fact]
    public void AResetIsConfirmedAndTheCrusadeStartsAgainFromTheFirstEnemy()
    {
        using (new GameHost())
        {
            OpenCrusade();
            // VIP 2 resets twice a day
            Assert.Equal("Resets left today: 2", GameHost.Text(Panel + "/labelResetCount"));
            GameHost.Find(Panel).SendMessage("resetTime");
            Assert.Equal("Start the crusade again from the first enemy, with every hero restored?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            // After the reset, the first enemy is current again with its frame back to the plain
            // one, and the chest is no longer waiting.
            Assert.True(GameHost.RunUntil(() => Current("enemyPrefab(Clone)[0]")));
            Assert.Equal("guanqiadituyangshi_background_touxiang", Sprite("enemyPrefab(Clone)[0]/frame"));
            Assert.False(Current("chestPrefab(Clone)[0]"));
            Assert.Equal(1, CrusadeCheckData.getCurrent().resetCount);
            Assert.Equal("Resets left today: 1", GameHost.Text(Panel + "/labelResetCount"));
            // The reset clears every stored hero state, so all heroes count as fresh again.
            Assert.Empty(CrusadeCheckData.getCurrent().crusadeHeroes);
        }
    }

    [Fact]
    public void StatesMissingFromTheServersListsCountFreshForFriendsAndFallenForEnemies()
    {
        // A friend the check or start list leaves out is whole; an enemy the lists leave out has fallen.
        SimpleJSON.JSONNode start = SimpleJSON.JSON.Parse("{\"heroDataList\": [], \"heroStateList\": [ { \"heroId\": 1004, \"hp\": 6000, \"sp\": 2500 } ], \"targetHeroStateList\": [ { \"heroId\": 1001, \"hp\": 3000, \"sp\": 0 } ], \"randSeed\": 1}");
        // No server is started, because only parsing and lookup are tested.
        using (new GameHost(false))
        {
            // The static getters read whatever start data DataManager holds, so it is stored there
            // first.
            Singleton<DataManager>.Instance.setData<CrusadeStartData>(CrusadeStartData.parseCrusadeStartData(start));
            // An sp of 2500 gives an mpRatio of 0.25.
            Assert.Equal(0.25f, CrusadeStartData.getFriendState(1004).mpRatio, 3);
            // Hero 1005 is not listed, so as a friend it is alive at full health.
            Assert.False(CrusadeStartData.getFriendState(1005).isDead);
            Assert.Equal(1f, CrusadeStartData.getFriendState(1005).hpRatio);
            Assert.False(CrusadeStartData.getEnemyState(1001).isDead);
            // Hero 1003 is not listed, so as an enemy it counts as fallen, while the listed 1001
            // is alive.
            Assert.True(CrusadeStartData.getEnemyState(1003).isDead);

            // A sweep's extra gold is a second gold entry, not added to the first; nothing is shown for a zero.
            CrusadeSweptData swept = CrusadeSweptData.parseCrusadeSweptData(SimpleJSON.JSON.Parse("{\"playerExp\": 0, \"golden\": 400, \"extraGold\": 40}"));
            // A playerExp of 0 adds no entry, which leaves gold 400 and extra gold 40 as two
            // separate entries.
            Assert.Equal(new[] { 400, 40 }, swept.changeToRewards().Select(r => r.Value1));
            Assert.All(swept.changeToRewards(), r => Assert.Equal(ResourceType.Gold, r.Type));
        }
    }
}
