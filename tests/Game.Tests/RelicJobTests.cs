using UnityEngine;
using Xunit;

/// <summary>The relic defend (#21): its entrance, teams, attacks to their results, the castle, logs, ranks and shop.</summary>
public class RelicJobTests
{
    const string Main = "RelicDefendMainPanel(Clone)";

    /// <summary>Opens the relic defend from the world map (function 5) and its battle field from the entrance's start.</summary>
    static void OpenBattleField()
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 5);
        Assert.True(GameHost.RunUntil(() => GameHost.Text("RelicDefendEntrancePanel(Clone)/LeftTimeLabel") == "The battle is on"));
        GameHost.Find("RelicDefendEntrancePanel(Clone)").SendMessage("OnStartButton");
        Assert.True(GameHost.RunUntil(() => GameHost.Find(Main) != null));
        GameHost.Settle();
    }

    /// <summary>Joins with Sela, Kade and Mira (the list's cells 3..5) in team 2, through the save's confirmation and countdown.</summary>
    static void Join()
    {
        GameHost.Find(Main).SendMessage("OnJoinBattleBtn");
        foreach (int i in new[] { 3, 4, 5 }) GameHost.Find("mCellPrefab(Clone)[" + i + "]").SendMessage("choose");
        GameHost.Find("RelicSelectTeamPanel(Clone)").SendMessage("OnSaveTeamButton");
        GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
        Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgTipYesNo(Clone)/ContentLabel") == "You fight for the [00FF00]Sentinel[-].", 15));
        GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
        Assert.True(GameHost.RunUntil(() => GameHost.Text(Main + "/OwnHonourLabel") == "120/600"));
    }

    [Fact]
    public void ATowerIsAttackedFromTheBattleFieldToItsResultAndTheWorldMapComesBack()
    {
        using (new GameHost())
        {
            OpenBattleField();
            Join();
            Assert.Equal(0, Singleton<DataManager>.Instance.mRelicDefendData.GetMyCamp());
            Assert.Equal("3600/5000", GameHost.Text(Main + "/SourgeTowers0/HPLabel"));

            // the Sentinel's top fight goes for the Scourge's top tower (2) with team 2
            GameHost.Find(Main).SendMessage("OnTopFight");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("RelicReadyFightPanel(Clone)/PlayerNameLabel") == "Borin"));
            Assert.Equal(RelicBuildingType.ScourgeTopTower, Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint);
            // Borin's Lyra fell in an earlier fight: only Torvin stands on the field
            Assert.True(GameHost.RunUntil(() => Singleton<GameStateManager>.Instance.currentState == GameStateType.RelicDefendBattleMapState && Singleton<HeroManager>.Instance.getEnemies().Count == 1, 20));
            Assert.Equal(3, Singleton<HeroManager>.Instance.getFriends().Count);
            Assert.Equal(0.6f * Singleton<HeroManager>.Instance.getFriends().Find(h => h.property.heroLevel == 1).property.maxHp,
                Singleton<HeroManager>.Instance.getFriends().Find(h => h.property.heroLevel == 1).property.hp, 1);

            Assert.True(GameHost.RunUntil(() => GameHost.Find("RelicAttackTowerAccountPanel(Clone)") != null, 90));
            Assert.Equal("You beat Borin.(2 wins in a row!)", GameHost.Text("RelicAttackTowerAccountPanel(Clone)/ContinuousWinLabel"));
            Assert.Equal("Honour gained (120+30)", GameHost.Text("RelicAttackTowerAccountPanel(Clone)/WinHonorLabel"));
            Assert.Equal("2", GameHost.Text("RelicAttackTowerAccountPanel(Clone)/RewardGrid/itemPref(Clone)/labelCount"));
            // the heroes' states after the fight come back in the result
            Assert.Equal(0.24f, ViewRelicTeamData.GetHeroHPRatio(1006), 3);

            GameHost.Find("RelicAttackTowerAccountPanel(Clone)").SendMessage("OnCloseButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelName") == "alice", 30));
        }
    }
}
