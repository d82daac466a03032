using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

/// <summary>
/// The guild battles (#23): the guild boss (function 78, or the lobby's campaign group) with its slots, refresh, opening,
/// cool-down, fight and harm ranking.
/// </summary>
public class GuildBattleJobTests
{
    const string Boss = "SocialityBossBattlePanel(Clone)", Rank = "SocialityBossHarmRankPanel(Clone)";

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
        }
    }
}
