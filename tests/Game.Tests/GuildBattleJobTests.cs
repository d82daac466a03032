using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

/// <summary>
/// The guild battles: the guild boss (function 78, or the lobby's campaign group) with its slots, refresh, opening,
/// cool-down, fight and harm ranking; the score battle (function 77, or the lobby) with its sign-up, defence team, match,
/// map of garrisons, attack, log and result, and the alliances' ranking. The stand-in answers each state request alike
/// (no boss fight, the score battle's fight under way), so the other states are the handlers' parse of a state reply.
/// </summary>
public class GuildBattleJobTests
{
    const string Boss = "SocialityBossBattlePanel(Clone)", Rank = "SocialityBossHarmRankPanel(Clone)";

    /// <summary>Lets the requests still on their way come back before the stand-in stops (a connection it drops unread resets the game's socket).</summary>
    static void Finish() { GameHost.Settle(1); }

    static void Answer(bool yes)
    {
        GameHost.Find("DlgTipYesNo(Clone)").SendMessage(yes ? "OnClickOKButton" : "OnClickCancelButton");
    }

    /// <summary>A new guild's lobby (function 7, the guild list's create), where the player is the chief.</summary>
    static void OpenLobby()
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 7);
        Assert.True(GameHost.RunUntil(() => GameHost.Text("SocialityList(Clone)/mTab/mItemPhototype(Clone)[2]/name") != null));
        GameHost.Find("SocialityList(Clone)").SendMessage("OnClickCreate");
        GameHost.Type("SocialityList(Clone)/mCreateObj/mName", "Iron Wolves");
        GameHost.Find("SocialityList(Clone)/mCreateObj").SendMessage("OnClickCreate");
        Assert.True(GameHost.RunUntil(() => GameHost.Text("SocialityPanel(Clone)/mGoldObj") == "5000"));
    }

    /// <summary>The lobby's campaign group opens the guild boss once its state has come back.</summary>
    static void OpenBoss()
    {
        OpenLobby();
        GameHost.Find("SocialityPanel(Clone)").SendMessage("OnClickCampaign");
        GameHost.Find("mCampaignGroup").SendMessage("OnClickBossBattle");
        Assert.True(GameHost.RunUntil(() => GameHost.Text(Boss + "/choosePart/bossSlots0/labelBossName") == "Frost Troll"));
    }

    static string[] RankNames()
    {
        return Enumerable.Range(0, 3).Select(i => GameHost.Text(Rank + "/rankView/scrollView/rankCellPrefab(Clone)[" + i + "]/labelName")).ToArray();
    }

    [Fact]
    public void TheGuildBossShowsItsSlotsAndLastResultAndASlotIsRefreshed()
    {
        using (GameHost host = new GameHost())
        {
            // the game asks for the last result once a process; an earlier test's may have come back
            GameCore.singleTon().hasCheckedBossResult = false;
            OpenBoss();
            // guild level 2 holds two slots: the troll and one refreshing, which the chief may refresh; the third is locked
            Assert.Equal("01:00:00", GameHost.Text(Boss + "/choosePart/bossSlots1/labelRefreshTime"));
            Assert.NotNull(GameHost.Find(Boss + "/choosePart/bossSlots1/refreshButton"));
            Assert.Equal("Unlocks at guild level 3", GameHost.Text(Boss + "/choosePart/bossSlots2/labelBossName"));
            // the last fight's result, once, with its guild gold and drops
            Assert.True(GameHost.RunUntil(() => GameHost.Text("resultDetailPrefab(Clone)/labelWin") == "Frost Troll has been defeated!"));
            Assert.Equal("+1200", GameHost.Text("resultDetailPrefab(Clone)/labelGold"));
            Assert.Equal("[FFFF00]10[-]", GameHost.Text("resultDetailPrefab(Clone)/itemGrid/DropItemPrefab(Clone)[0]/CountLabel"));

            // its harm ranking, the most harm first, measured against the boss's 20000 HP
            GameHost.Find(Boss + "/choosePart").SendMessage("openHarmRank");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Rank + "/rankView/scrollView/rankCellPrefab(Clone)[2]/labelName") != null));
            Assert.Equal(new[] { "Borin", "Astrid", "Ulf" }, RankNames());
            Assert.Equal("14100(70.50%)", GameHost.Text(Rank + "/rankView/scrollView/rankCellPrefab(Clone)[0]/labelHarm"));
            Assert.Equal("Challenges: 4", GameHost.Text(Rank + "/rankView/scrollView/rankCellPrefab(Clone)[0]/labelAttackCount"));
            GameHost.Find(Rank).SendMessage("CloseWindow");
            GameHost.Find("resultDetailPrefab(Clone)").SendMessage("closeDetail");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("resultDetailPrefab(Clone)") == null));

            // the refresh costs the guild level's 2000 guild gold and fills the slot
            GameHost.Find(Boss + "/choosePart/bossSlots1").SendMessage("clickRefresh");
            Assert.Equal("Spend 2000 guild gold to call a new boss now?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(true);
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Boss + "/choosePart/bossSlots1/labelBossName") == "Ember Wyrm"));
            Assert.Null(GameHost.Find(Boss + "/choosePart/bossSlots1/refreshButton"));

            // the wyrm costs 8000 guild gold to open, more than the guild's 5000
            GameHost.Find(Boss + "/choosePart/bossSlots1").SendMessage("clickSlot");
            Assert.Equal("[FF0000]8000[-]", GameHost.Text(Boss + "/fightPart/labelOpenCost"));
            GameHost.Find(Boss + "/fightPart").SendMessage("open");
            Assert.Equal("The guild has not enough gold.", GameHost.Tip());
            GameHost.Settle();
            Assert.DoesNotContain("21002", host.Server.Log);
            // back to the slots
            GameHost.Find(Boss).SendMessage("closeBossBattle");
            Assert.NotNull(GameHost.Find(Boss + "/choosePart"));
            Finish();
        }
    }

    [Fact]
    public void ABossIsOpenedAndFoughtToItsResultAndTheBossWindowComesBack()
    {
        using (GameHost host = new GameHost())
        {
            OpenBoss();
            GameHost.Find(Boss + "/choosePart/bossSlots0").SendMessage("clickSlot");
            Assert.Equal("[FFFF00]2000[-]", GameHost.Text(Boss + "/fightPart/labelOpenCost"));
            // the open item comes from the guild's assets: 2 of its 5 moon crystals
            Assert.Equal("[FFFF00]2[-]", GameHost.Text(Boss + "/fightPart/labelOpenItemCount"));
            GameHost.Find(Boss + "/fightPart").SendMessage("open");
            Answer(true);
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Boss + "/fightPart/labelHP") == "900/20000"));
            Assert.NotNull(GameHost.Find(Boss + "/fightPart/battlePart"));
            Assert.Equal("[FFFF00]10[-]", GameHost.Text(Boss + "/fightPart/labelFightCost"));

            // Ragnar and Lyra against the troll's last 900 HP
            GameHost.Find(Boss + "/fightPart").SendMessage("fight");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("FormationPanel_Boss(Clone)") != null, 30));
            GameHost.Settle(1);
            FormationCell[] cells = GameHost.Find("FormationPanel_Boss(Clone)").GetComponentsInChildren<FormationCell>();
            cells[0].choose();
            cells[1].choose();
            GameHost.Find("FormationPanel_Boss(Clone)").SendMessage("sure");
            Answer(true);
            Assert.True(GameHost.RunUntil(() => host.Server.Log.Contains("21003") && Singleton<HeroManager>.Instance.getEnemies().Count == 1, 30));
            Hero troll = Singleton<HeroManager>.Instance.getEnemies()[0];
            Assert.Equal(20000f, troll.property.getProperty(HeroAttributeType.MaxHp));
            Assert.True(GameHost.RunUntil(() => GameHost.Find("WinPanel(Clone)") != null, 90));
            Assert.Contains("21004", host.Server.Log);

            // back on the world map the boss window opens again on its slots, the fight being over
            GameHost.Find("WinPanel(Clone)").SendMessage("exit");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Boss + "/choosePart/bossSlots0/labelBossName") == "Frost Troll", 30));
            Assert.Equal(GameStateType.WorldMapState, Singleton<GameStateManager>.Instance.currentState);
            Finish();
        }
    }

    [Fact]
    public void TheCoolDownIsClearedForGemsAndALockedBossCannotBeFought()
    {
        using (GameHost host = new GameHost())
        {
            OpenLobby();
            // a fight under way in which the player waits 45 s: two started half minutes at the boss's 10 gems each
            DataManager.Instance.setData(BossBattleCheckData.parseBossBattleCheckData(JSON.Parse(
                "{\"bossIds\": [{\"slot\": 0, \"bossId\": 39001}], \"targetBoss\": 39001, \"targetBossBlood\": 12000, \"targetBossLeftTime\": 600000, \"attackTime\": 45, " +
                "\"targetBossHarmRank\": [{\"id\": 39011, \"name\": \"Astrid\", \"harm\": 5000}, {\"id\": 39012, \"name\": \"Borin\", \"harm\": 8000}]}")));
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 78);
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Boss + "/fightPart/labelClearCost") == "[FFFF00]20[-]"));
            Assert.Equal("Next challenge in 00:45", GameHost.Text(Boss + "/fightPart/labelCD"));
            Assert.Null(GameHost.Find(Boss + "/fightPart/battlePart"));
            // the running fight's harm ranking
            GameHost.Find(Boss + "/fightPart").SendMessage("openHarmRank");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Rank + "/rankView/scrollView/rankCellPrefab(Clone)[1]/labelName") != null));
            Assert.Equal(new[] { "Borin", "Astrid", null }, RankNames());
            Assert.Equal("5000(25.00%)", GameHost.Text(Rank + "/rankView/scrollView/rankCellPrefab(Clone)[1]/labelHarm"));
            GameHost.Find(Rank).SendMessage("CloseWindow");

            GameHost.Find(Boss + "/fightPart").SendMessage("clearCD");
            Assert.Equal("Spend 20 gems to challenge again now?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(true);
            // the gems are asked for again, and so is the boss's state
            Assert.True(GameHost.RunUntil(() => host.Server.Log.Contains("21005") && host.Server.Log.Contains("1005") && host.Server.Log.Count(c => c == "21000") >= 1));
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelGem") == "270"));

            // another member holds the boss: its lock part tells who
            GameHost.Find(Boss).SendMessage("CloseWindow");
            DataManager.Instance.setData(BossBattleCheckData.parseBossBattleCheckData(JSON.Parse(
                "{\"bossIds\": [{\"slot\": 0, \"bossId\": 39001}], \"targetBoss\": 39001, \"targetBossBlood\": 12000, \"lock\": 1, \"lockName\": \"Borin\"}")));
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 78);
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Boss + "/fightPart/labelLockDetail") == "Borin is fighting the boss."));
            Assert.NotNull(GameHost.Find(Boss + "/fightPart/lockPart"));
            Assert.Null(GameHost.Find(Boss + "/fightPart/battlePart"));
            Assert.Null(GameHost.Find(Boss + "/fightPart/cdPart"));
            Finish();
        }
    }

    const string Score = "SocialityScoreBattlePanel(Clone)", Fight = Score + "/fightPart";

    /// <summary>The lobby's campaign group opens the score battle once its state has come back: the fight is on.</summary>
    static void OpenScore()
    {
        OpenLobby();
        GameHost.Find("SocialityPanel(Clone)").SendMessage("OnClickCampaign");
        GameHost.Find("mCampaignGroup").SendMessage("OnClickScoreBattle");
        Assert.True(GameHost.RunUntil(() => GameHost.Text(Fight + "/labelEnemyName") == "Storm Riders"));
        // the help opens by itself the first time
        GameHost.Find("ScoreBattleHelpTip(Clone)").SendMessage("OnCloseButton");
    }

    static string Garrison(int i) { return Fight + "/mapCom/garrisonContainer/garrisonPrefab(Clone)[" + i + "]"; }

    [Fact]
    public void TheScoreBattleMapShowsTheGarrisonsAndTheLog()
    {
        using (GameHost host = new GameHost())
        {
            OpenScore();
            Assert.Equal(new[] { "3", "2", "1/2" }, new[] { "labelFriendStar", "labelEnemyStar", "labelAttackCount" }.Select(l => GameHost.Text(Fight + "/" + l)));
            // the enemy map first: Halvard untouched, Edda under attack, Orm beaten to no star left
            Assert.Equal(new[] { "Halvard", "Edda", "Orm" }, Enumerable.Range(0, 3).Select(i => GameHost.Text(Garrison(i) + "/labelEnemy")));
            Assert.NotNull(GameHost.Find(Garrison(1) + "/underAttackSign"));
            Assert.NotNull(GameHost.Find(Garrison(2) + "/starView/stars2"));

            // the log: our attacks on our side (the stand-in's guild info, like our reports, carries no guild id), theirs on theirs
            GameHost.Find(Fight).SendMessage("openLog");
            const string Log = Fight + "/logDetailPrefab(Clone)/logList/scrollView/logCellPrefab(Clone)";
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Log + "[2]") != null));
            Assert.Equal("Borin", GameHost.Text(Log + "[0]/friendItem/friendName"));
            Assert.Null(GameHost.Find(Log + "[0]/enemyItem"));
            Assert.Equal("Halvard", GameHost.Text(Log + "[1]/enemyItem/enemyName"));
            GameHost.Find(Fight + "/logDetailPrefab(Clone)").SendMessage("closeDetail");

            // a garrison under attack is not asked for; one with no star left is not attacked
            GameHost.Find(Garrison(1)).SendMessage("tapGarrison");
            Assert.Equal("[3CFFFF]Astrid[-] is attacking this garrison.", GameHost.Tip());
            Assert.DoesNotContain("20003", host.Server.Log);
            GameHost.Find(Garrison(2)).SendMessage("tapGarrison");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Fight + "/garrisonDetailPrefab(Clone)/labelPlayerName") == "Orm"));
            Assert.Equal("Borin", GameHost.Text(Fight + "/garrisonDetailPrefab(Clone)/labelEnemyName"));
            GameHost.Find(Fight + "/garrisonDetailPrefab(Clone)").SendMessage("fight");
            Assert.Equal("This garrison has no stars left to take.", GameHost.Tip());
            Assert.Equal(GameStateType.WorldMapState, Singleton<GameStateManager>.Instance.currentState);

            // our own map: no attack from there
            GameHost.Find(Fight + "/mapTab").SendMessage("chooseTab", "0");
            Assert.Equal("Borin", GameHost.Text(Garrison(0) + "/labelFriend"));
            Finish();
        }
    }

    [Fact]
    public void AGarrisonIsAttackedToItsResultAndTheRewardShows()
    {
        using (GameHost host = new GameHost())
        {
            OpenScore();
            GameHost.Find(Garrison(0)).SendMessage("tapGarrison");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Fight + "/garrisonDetailPrefab(Clone)/labelPlayerName") == "Halvard"));
            // his first attack took two stars from Astrid; his team is the garrison reply's two heroes
            Assert.Equal("Astrid", GameHost.Text(Fight + "/garrisonDetailPrefab(Clone)/labelFirstName"));
            Assert.Equal("3", GameHost.Text(Fight + "/garrisonDetailPrefab(Clone)/defenceHeroIcons0/labelLevel"));
            GameHost.Find(Fight + "/garrisonDetailPrefab(Clone)").SendMessage("fight");

            Assert.True(GameHost.RunUntil(() => GameHost.Find("FormationPanel_Score(Clone)") != null, 30));
            GameHost.Settle(1);
            FormationCell[] cells = GameHost.Find("FormationPanel_Score(Clone)").GetComponentsInChildren<FormationCell>();
            cells[0].choose();
            cells[1].choose();
            GameHost.Find("FormationPanel_Score(Clone)").SendMessage("sure");
            Answer(true);
            // Ragnar and Lyra against the garrison's Ragnar and Sela
            Assert.True(GameHost.RunUntil(() => Singleton<HeroManager>.Instance.getEnemies().Count == 2, 30));
            Assert.Equal(new[] { 1001, 1004 }, Singleton<HeroManager>.Instance.getEnemies().Select(h => h.property.heroID).ToArray());
            // the guild's learnt Shield Wall (36101) works in the guild's attacks: its buff is on our heroes
            Assert.All(Singleton<HeroManager>.Instance.getFriends(), h => Assert.True(h.buffManager.hasBuff(30002)));
            Assert.True(GameHost.RunUntil(() => GameHost.Find("WinPanel(Clone)") != null, 90));
            Assert.Contains("20005", host.Server.Log);

            // the score battle comes back with the stars and contribution won
            GameHost.Find("WinPanel(Clone)").SendMessage("exit");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgTipYesNo(Clone)/ContentLabel") == "You took [00FF00]3[-] stars and earned [00FF00]60[-] contribution.", 30));
            Assert.NotNull(GameHost.Find(Fight + "/mapCom"));
            Finish();
        }
    }

    static string Member(int i) { return Score + "/signUpPart/memberListView/scrollView/memberListCell(Clone)[" + i + "]"; }

    [Fact]
    public void TheChiefSignsMembersUpAndSetsTheDefenceTeam()
    {
        using (GameHost host = new GameHost())
        {
            OpenLobby();
            // the sign-up time: two members to send, of three; Ulf has no defence team
            DataManager.Instance.setData(ScoreBattleCheckData.parseScoreBattleCheckData(JSON.Parse(
                "{\"state\": 0, \"time\": 600000, \"group\": 2, \"signup\": 0, \"lineup\": 0, \"memberList\": [" +
                "{\"playerID\": 39021, \"playerName\": \"Borin\", \"playerLevel\": 15, \"battlePoint\": 6200}, " +
                "{\"playerID\": 39022, \"playerName\": \"Astrid\", \"playerLevel\": 14, \"battlePoint\": 5400}, " +
                "{\"playerID\": 39023, \"playerName\": \"Ulf\", \"playerLevel\": 11, \"battlePoint\": 0}]}")));
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 77);
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Member(2) + "/labelName") == "Ulf"));
            GameObject help = GameHost.Find("ScoreBattleHelpTip(Clone)");
            if (help != null) help.SendMessage("OnCloseButton");

            GameHost.Find(Member(2)).SendMessage("switchOn");
            Assert.Equal("No defence team", GameHost.Tip());
            GameHost.Find(Member(0)).SendMessage("switchOn");
            Assert.Equal("Total power:6200", GameHost.Text(Score + "/signUpPart/labelTotalBattlePoint"));
            GameHost.Find(Score + "/signUpPart").SendMessage("onSignUp");
            Assert.Equal("Choose [FF0000]1[-] more members.", GameHost.Tip());
            Assert.DoesNotContain("20002", host.Server.Log);
            GameHost.Find(Member(1)).SendMessage("switchOn");
            GameHost.Find(Score + "/signUpPart").SendMessage("onSignUp");
            Assert.Equal("Sign the chosen members up for the score battle?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            Answer(true);
            // signed up: the two members with their teams
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Score + "/signUpPart/donePart") != null && GameHost.Find(Member(2)) == null));
            Assert.Equal("Chosen:2/2", GameHost.Text(Score + "/signUpPart/labelParticipants"));
            Assert.Equal("Total power:11600", GameHost.Text(Score + "/signUpPart/labelTotalBattlePoint"));

            // a member's team
            GameHost.Find(Member(0)).SendMessage("chooseMember");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("memberDetailPrefab(Clone)/labelName") == "Borin"));
            Assert.Equal("VIP 3", GameHost.Text("memberDetailPrefab(Clone)/labelVIP"));
            Assert.Equal("14", GameHost.Text("memberDetailPrefab(Clone)/defenceHeroIcons1/labelLevel"));

            // the player's own defence team; the battle's state is asked for again
            GameHost.Find(Score + "/signUpPart").SendMessage("onSetDefence");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("FormationPanel_ScoreDefence(Clone)") != null));
            GameHost.Settle(1);
            FormationCell[] cells = GameHost.Find("FormationPanel_ScoreDefence(Clone)").GetComponentsInChildren<FormationCell>();
            cells[0].choose();
            cells[2].choose();
            GameHost.Find("FormationPanel_ScoreDefence(Clone)").SendMessage("sure");
            Answer(true);
            Assert.True(GameHost.RunUntil(() => DataManager.Instance.getData<ScoreBattleDefenceData>() != null));
            Assert.Null(GameHost.Find("FormationPanel_ScoreDefence(Clone)"));
            ScoreBattleDefenceData defence = DataManager.Instance.getData<ScoreBattleDefenceData>();
            Assert.Equal(3600, defence.battlePoint);
            Assert.Equal(new[] { 1001, 1003 }, defence.defenceHeroIDs.ToArray());
            // the stand-in's battle is on by now, so the window turns to its fight
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Fight + "/labelEnemyName") == "Storm Riders"));
            Finish();
        }
    }

    [Fact]
    public void TheMatchTheResultAndTheAllianceRankingAreShown()
    {
        using (GameHost host = new GameHost())
        {
            OpenLobby();
            // the match: the signed-up members and the guilds counted so far
            DataManager.Instance.setData(ScoreBattleCheckData.parseScoreBattleCheckData(JSON.Parse(
                "{\"state\": 1, \"time\": 300000, \"group\": 2, \"allianceCount\": 6, \"recoScore\": 40, \"memberList\": [" +
                "{\"playerID\": 39021, \"playerName\": \"Borin\", \"playerLevel\": 15, \"battlePoint\": 6200, \"defenceHeroes\": [{\"heroID\": 1001, \"heroLevel\": 15}]}, " +
                "{\"playerID\": 39022, \"playerName\": \"Astrid\", \"playerLevel\": 14, \"battlePoint\": 5400}]}")));
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 77);
            const string Match = Score + "/matchPart";
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Match + "/memberListView/scrollView/memberListCell(Clone)[1]/labelName") == "Astrid"));
            Assert.Equal(new[] { "6", "40", "2 against 2", "Total power:11600" }, new[] { "labelJoinedGuild", "labelCompasationScore", "labelTeamNumber", "labelTotalBattlePoint" }.Select(l => GameHost.Text(Match + "/" + l)));
            GameHost.Find(Score).SendMessage("OnClickClose");
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Score) == null));

            // as many members, but others: the cells show the new ones
            DataManager.Instance.setData(ScoreBattleCheckData.parseScoreBattleCheckData(JSON.Parse(
                "{\"state\": 1, \"time\": 300000, \"group\": 2, \"allianceCount\": 6, \"recoScore\": 40, \"memberList\": [" +
                "{\"playerID\": 39023, \"playerName\": \"Ulf\", \"playerLevel\": 13, \"battlePoint\": 5000}, " +
                "{\"playerID\": 39024, \"playerName\": \"Hilde\", \"playerLevel\": 12, \"battlePoint\": 4800}]}")));
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 77);
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Score) != null));
            GameHost.Settle();
            Assert.Equal(new[] { "Ulf", "Hilde" }, new[] { 0, 1 }.Select(i => GameHost.Text(Match + "/memberListView/scrollView/memberListCell(Clone)[" + i + "]/labelName")));
            GameHost.Find(Score).SendMessage("OnClickClose");
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Score) == null));

            // the battle over: won on stars, with the score it brings and the time to the next
            DataManager.Instance.setData(ScoreBattleCheckData.parseScoreBattleCheckData(JSON.Parse(
                "{\"state\": 3, \"time\": 3600000, \"gainStar\": 5, \"gainScore\": 30, \"battleInfo\": {\"friendCamp\": {\"guildName\": \"Iron Wolves\", \"totalStar\": 5}, \"enemyCamp\": {\"guildName\": \"Storm Riders\", \"totalStar\": 2}}}")));
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 77);
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Fight + "/resultDetailPrefab(Clone)/labelScore") == "+30"));
            Assert.NotNull(GameHost.Find(Fight + "/resultDetailPrefab(Clone)/winPart"));
            Assert.Null(GameHost.Find(Fight + "/resultDetailPrefab(Clone)/losePart"));
            Assert.Equal("The battle is over.", GameHost.Text(Fight + "/labelTime"));
            Assert.StartsWith("Next battle in [FFFF00]", GameHost.Text(Fight + "/labelTimeToNext"));
            GameHost.Find(Score).SendMessage("OnClickClose");

            // the alliances' ranking, a board for each size of battle, in rank order
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 21);
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RankPanel(Clone)/mNormalRankObj/mScrollPanel/mGrid/RankBase0/NameLabel") != null));
            UICamera.Click(GameHost.Find("RankPanel(Clone)/mTableView/tabs3"));
            const string Board = "mScoreBattleGroup/mGrid/RankBase";
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Board + "2/NameLabel") == "Ash Crows"));
            Assert.Equal(new[] { "Storm Riders", "Iron Wolves" }, new[] { 0, 1 }.Select(i => GameHost.Text(Board + i + "/NameLabel")));
            Assert.Equal("1200", GameHost.Text(Board + "1/ScoreLabel"));
            UICamera.Click(GameHost.Find("mScoreBattleGroup/mTableView/tabs1"));
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Board + "0/NameLabel") == "Free Hearth"));
            Assert.Null(GameHost.Find(Board + "1"));
            Finish();
        }
    }
}
