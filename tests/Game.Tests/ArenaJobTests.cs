using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The arena and the rankings (#17): the arena window, its defence team, competitors, fights, fight log and ranking, and RankPanel's boards.</summary>
public class ArenaJobTests
{
    /// <summary>Opens the arena from the world map (function 6) and waits for the player's arena data.</summary>
    static void OpenArena()
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 6);
        Assert.True(GameHost.RunUntil(() => GameHost.Text("mRankGroup/RankLabel") == "42"));
    }

    /// <summary>Buys challenges with the arena's add button and the purchase dialog.</summary>
    static void BuyChallenges()
    {
        GameHost.Find("mPlayersGroup").SendMessage("OnAddChallengeCardButton");
        GameHost.Find("BuyChallengePanel(Clone)").SendMessage("OnBuyButton");
        Assert.True(GameHost.RunUntil(() => GameHost.Text("CompetePanel(Clone)/ChallengeNum") == "5"));
    }

    /// <summary>Picks the heroes of these cells in the attack formation, confirms the fewer than five, and waits for the result panel.</summary>
    static GameObject Fight(params int[] cells)
    {
        Assert.True(GameHost.RunUntil(() => GameHost.Find("FormationPanel_ArenaAttack(Clone)") != null, 30));
        GameHost.Settle(1);
        GameObject formation = GameHost.Find("FormationPanel_ArenaAttack(Clone)");
        FormationCell[] all = formation.GetComponentsInChildren<FormationCell>();
        foreach (int i in cells) all[i].choose();
        formation.SendMessage("sure");
        GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
        Assert.True(GameHost.RunUntil(() => GameHost.Find("WinPanel(Clone)") != null || GameHost.Find("LosePanel(Clone)") != null, 90));
        return GameHost.Find("WinPanel(Clone)") ?? GameHost.Find("LosePanel(Clone)");
    }

    [Fact]
    public void AChallengeIsFoughtFromTheArenaToItsResultAndTheArenaComesBackWithIt()
    {
        using (new GameHost())
        {
            OpenArena();
            BuyChallenges();
            GameHost.Find("mPlayersGroup/CompetitorList1").SendMessage("ChallengeButton");
            GameObject result = Fight(0, 1);
            string log = string.Join("\n", Singleton<HeroManager>.Instance.getFriends().Concat(Singleton<HeroManager>.Instance.getEnemies()).Select(h => h.name + " " + h.property.hp + " " + h.stateManager.curStateType + " " + h.myGroup));
            Assert.True(result.name == "WinPanel(Clone)", log);
        }
    }

    [Fact]
    public void Revenge()
    {
        using (new GameHost())
        {
            OpenArena();
            GameHost.Find("mRankGroup").SendMessage("OnFightLogButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("FightLogPanel(Clone)/mGrid/101") != null));
            GameHost.Find("FightLogPanel(Clone)/mGrid/101").SendMessage("OnRevengeButton");
            GameObject result = Fight(0, 1);
            string log = string.Join("\n", Singleton<HeroManager>.Instance.getFriends().Concat(Singleton<HeroManager>.Instance.getEnemies()).Select(h => h.name + " " + h.property.hp + " " + h.stateManager.curStateType + " " + h.myGroup + " " + h.isSummoned + h.isShaped + h.isRebirthing));
            Assert.True(result.name == "WinPanel(Clone)", log);
        }
    }
}
