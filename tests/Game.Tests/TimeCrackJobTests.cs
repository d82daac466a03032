using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The time crack: the panel, the infinite-road battle from the resumed heroes or the formation, the accounts, sweeps and reset.</summary>
public class TimeCrackJobTests
{
    /// <summary>Opens the time crack from the world map (function 12) and waits for the check reply.</summary>
    static GameObject OpenTimeCrack()
    {
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 12);
        Assert.True(GameHost.RunUntil(() => GameHost.Text("TimeCrackPanel(Clone)/TodayCurrentWaveLabel") != ""));
        return GameHost.Find("TimeCrackPanel(Clone)");
    }

    static Hero Friend(int heroID)
    {
        return Singleton<HeroManager>.Instance.getFriends().Find(h => h.property.heroID == heroID);
    }

    static int Round(BattleLogic logic)
    {
        return (int)typeof(BattleLogic).GetField("currentRound", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(logic);
    }

    [Fact]
    public void TheCrackShowsTheReachedWaveAndTheFightGoesOnWithTheSavedHeroStatesWaveAfterWave()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameObject panel = OpenTimeCrack();
            // the check reply's last cleared wave 4: wave 5 is next, of the best 12; two of VIP 2's three attempts used, two star dust
            Assert.Equal("5/100", GameHost.Text("TodayCurrentWaveLabel"));
            Assert.Equal("[FFFF00]12[-]/100", GameHost.Text("HistoryMaxWaveLabel"));
            Assert.Equal("[00FF00]1/3[-]", GameHost.Text("LeftTimeLabel"));
            Assert.Equal("[00FF00]x2[-]", GameHost.Text("OwnCardLabel"));
            panel.SendMessage("OnRuleButton");
            Assert.StartsWith("Time crack rules\n1. Fight wave after wave", GameHost.Text("RulePanel(Clone)/mContent").Replace("\r", ""));
            GameHost.Find("RulePanel(Clone)").SendMessage("OnCloseButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("RulePanel(Clone)") == null));

            // a run under way goes on without attempts: the saved heroes fight at once, with the HP and MP they had
            panel.SendMessage("OnWorldBattleButton");
            Assert.True(GameHost.RunUntil(() => Friend(1004) != null && Friend(1003) != null, 30));
            Assert.Equal(0.6f * Friend(1004).property.maxHp, Friend(1004).property.hp, 2);
            Assert.Equal(0.5f * Friend(1004).property.maxMp, Friend(1004).property.mp, 2);
            Assert.Equal(0.3f * Friend(1006).property.maxHp, Friend(1006).property.hp, 2);
            // Ragnar fell before and stays out; Torvin comes from the bench to fill the team
            Assert.Null(Friend(1001));
            Assert.Equal(4, Singleton<HeroManager>.Instance.getFriends().Count);

            // wave 5 is reported (every fifth wave) and the turn account shows what it earned
            Assert.True(GameHost.RunUntil(() => GameHost.Text("TimeCrackTurnAccount(Clone)/CoinNumLabel") == "500", 60));
            Assert.Equal("5", GameHost.Text("TimeCrackTurnAccount(Clone)/DiamondNumLabel"));
            Assert.NotNull(GameHost.Find("TimeCrackTurnAccount(Clone)/passButtons"));
            Assert.True(GameHost.RunUntil(() => GameHost.Find("TimeCrackTurnAccount(Clone)/mGrid/itemPref(Clone)[1]") != null));
            // the heroes' state was sent and kept as the one to resume from
            Hero survivor = Friend(1005);
            InfiniteHeroBPData saved = InfiniteRoadCheckData.getCurrent().allFriendHeroList.Find(d => d.heroID == 1005);
            Assert.Equal((int)(survivor.property.hp / survivor.property.maxHp * 10000), saved.HPRatio);

            // continuing walks on to the next fight point: wave 6, the survivors as they came out of wave 5
            float hp = survivor.property.hp;
            GameHost.Find("TimeCrackTurnAccount(Clone)").SendMessage("OnGoOnButton");
            BattleLogic logic = GameHost.Find("BattleMap").GetComponent<BattleLogic_InfiniteRoad>();
            Assert.True(GameHost.RunUntil(() => Round(logic) == 6, 30));
            Assert.Same(survivor, Friend(1005));
            Assert.Equal(hp, survivor.property.hp, 2);
            Assert.Single(Singleton<HeroManager>.Instance.getEnemies());
        }
    }

    [Fact]
    public void AfterAResetTheFormationTakesHeroesUpToTheLevelsCountAndTheSixthWaitsOnTheBench()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameObject panel = OpenTimeCrack();
            panel.SendMessage("OnResetButton");
            Assert.Equal("Reset the time crack to the first wave?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("TodayCurrentWaveLabel") == "1/100"));
            Assert.Empty(InfiniteRoadCheckData.getCurrent().allFriendHeroList);

            // at wave 1 the attempt left today starts the fight
            panel.SendMessage("OnWorldBattleButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("FormationPanel_InfiniteRoad(Clone)") != null, 30));
            GameHost.Settle(2);
            // at level 12 six heroes may go: the seventh slot on is locked
            Assert.Null(GameHost.Find("LockSprite5"));
            Assert.NotNull(GameHost.Find("LockSprite6"));

            foreach (string cell in new[] { "0", "2", "3", "4", "5", "1" }) GameHost.Find("cellPrefab(Clone)[" + cell + "]").SendMessage("choose");
            Assert.NotNull(GameHost.Find("ReadyHeroList5"));
            GameHost.Find("FormationPanel_InfiniteRoad(Clone)").SendMessage("sure");
            // five fight, Lyra (the sixth chosen) waits on the bench
            Assert.True(GameHost.RunUntil(() => Singleton<HeroManager>.Instance.getFriends().Count == 5, 30));
            Assert.Null(Friend(1002));
            List<int> bench = (List<int>)typeof(BattleLogic_InfiniteRoad).GetField("backUpIDs", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(GameHost.Find("BattleMap").GetComponent<BattleLogic_InfiniteRoad>());
            Assert.Equal(new List<int> { 1002 }, bench);
            // a fresh team comes in whole
            Assert.Equal(Friend(1005).property.maxHp, Friend(1005).property.hp);
        }
    }

    [Fact]
    public void AReadySlotTakesItsHeroOffAfterTheRoleTabChanges()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameObject panel = OpenTimeCrack();
            panel.SendMessage("OnResetButton");
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("TodayCurrentWaveLabel") == "1/100"));
            panel.SendMessage("OnWorldBattleButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("FormationPanel_InfiniteRoad(Clone)") != null, 30));
            GameHost.Settle(2);

            // the fifth hero (centre) is chosen from all, then the centre tab (2) is shown
            GameHost.Find("cellPrefab(Clone)[4]").SendMessage("choose");
            GameHost.Find("FormationPanel_InfiniteRoad(Clone)").SendMessage("chooseType", 2);
            GameHost.Find("ReadyHeroList0").SendMessage("choose");
            Assert.Null(GameHost.Find("ReadyHeroList0"));
        }
    }

    [Fact]
    public void SweepingOnceAndAllMovesTheWaveOnAndShowsTheEarningsAndAResetAtTheFirstWaveIsRefused()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameObject panel = OpenTimeCrack();
            // five waves from wave 5 cost 100+100+120+120+150 gold; all six left to sweep add wave 10's 150
            Assert.Equal("590", GameHost.Text("SweepOnceLabel"));
            Assert.Equal("740", GameHost.Text("SweepAllLabel"));

            panel.SendMessage("OnSweptOnceButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("mSweptPanel/CoinNumLabel") == "300"));
            Assert.Equal("10/100", GameHost.Text("TodayCurrentWaveLabel"));
            Assert.Equal("1", GameHost.Text("SweptWaveLabel"));
            Assert.Equal("150", GameHost.Text("SweepOnceLabel"));
            Assert.True(GameHost.RunUntil(() => GameHost.Find("mSweptPanel/mGrid/ItemPrefab(Clone)[1]") != null));
            GameHost.Find("mSweptPanel").SendMessage("OnCloseButton");

            panel.SendMessage("OnSweptAllButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("mSweptPanel/CoinNumLabel") == "400"));
            Assert.Equal("10", GameHost.Text("mSweptPanel/DiamondNumLabel"));
            Assert.Equal("11/100", GameHost.Text("TodayCurrentWaveLabel"));
            Assert.Equal("[00FF00]x1[-]", GameHost.Text("OwnCardLabel"));
            Assert.False(GameHost.Find("SweepAllBtn").GetComponent<UIButton>().isEnabled);
            GameHost.Find("mSweptPanel").SendMessage("OnCloseButton");

            panel.SendMessage("OnResetButton");
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("TodayCurrentWaveLabel") == "1/100"));
            panel.SendMessage("OnResetButton");
            Assert.Equal("You are already at the first wave.", GameHost.Tip());
        }
    }

    [Fact]
    public void TheCheckDataDecidesWhatThePanelAllowsAndTheFinalAccountCountsTheRun()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameObject panel = OpenTimeCrack();
            // the wave to play is one past the last cleared, capped at 100; a malformed hero entry is skipped
            InfiniteRoadCheckData data = InfiniteRoadCheckData.parseInfiniteRoadCheckData(SimpleJSON.JSONNode.Parse(
                "{\"maxWave\": 100, \"wave\": 120, \"sweepWave\": 100, \"maxSweepWave\": 100, \"endlessCount\": 0, \"itemCount\": 0, \"heroListState\": \"1004_2500_10000_1,oops\"}"));
            Assert.Equal(100, data.CurrentWave);
            Assert.Single(data.allFriendHeroList);
            Singleton<DataManager>.Instance.setData<InfiniteRoadCheckData>(data);
            NotifyManager.RaiseEvent(InfiniteRoadEvent.InfiniteRoadCheck.ToString());
            // a listed hero comes back at its ratio, any other at full
            Assert.Equal(0.25f, InfiniteRoadCheckData.GetHeroHPRatio(1004));
            Assert.Equal(1f, InfiniteRoadCheckData.GetHeroHPRatio(1005));
            // nothing left to sweep: both buttons off; at wave 100 there is nothing more to fight
            Assert.False(GameHost.Find("SweepOnceBtn").GetComponent<UIButton>().isEnabled);
            Assert.Equal("0", GameHost.Text("SweepOnceLabel"));
            panel.SendMessage("OnWorldBattleButton");
            Assert.Equal("Every wave is cleared.", GameHost.Tip());

            // at wave 1 with no attempts a fight costs star dust, asked first
            Singleton<DataManager>.Instance.setData<InfiniteRoadCheckData>(InfiniteRoadCheckData.parseInfiniteRoadCheckData(SimpleJSON.JSONNode.Parse(
                "{\"maxWave\": 12, \"wave\": 0, \"sweepWave\": 0, \"maxSweepWave\": 10, \"endlessCount\": 3, \"itemCount\": 2}")));
            NotifyManager.RaiseEvent(InfiniteRoadEvent.InfiniteRoadCheck.ToString());
            panel.SendMessage("OnWorldBattleButton");
            Assert.Equal("No attempts left today. Spend 1 star dust (you have 2) to fight?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickCancelButton");

            // back at wave 1 with no attempts and no star dust, neither a fight nor a sweep may start
            Singleton<DataManager>.Instance.setData<InfiniteRoadCheckData>(InfiniteRoadCheckData.parseInfiniteRoadCheckData(SimpleJSON.JSONNode.Parse(
                "{\"maxWave\": 12, \"wave\": 0, \"sweepWave\": 0, \"maxSweepWave\": 10, \"endlessCount\": 3, \"itemCount\": 0}")));
            NotifyManager.RaiseEvent(InfiniteRoadEvent.InfiniteRoadCheck.ToString());
            Assert.Equal("[FF0000]x0[-]", GameHost.Text("OwnCardLabel"));
            GameHost.Find("DlgTipNormal(Clone)").SendMessage("OnClickOKButton");
            panel.SendMessage("OnSweptAllButton");
            Assert.Equal("Not enough star dust.", GameHost.Tip());
            Assert.Equal(GameStateType.WorldMapState, Singleton<GameStateManager>.Instance.currentState);

            // the run's final account: a run ended on wave 7 counts 6 waves; the same item dropped twice shows once, summed
            TimeCrackAccoutUIData account = new TimeCrackAccoutUIData { bSuccess = false, CurrentWave = 7, TotalWave = 100 };
            account.WaveRewardList.Add(new ResourceData { Type = ResourceType.Gold, Value1 = 300 });
            account.WaveRewardList.Add(new ResourceData { Type = ResourceType.Item, Value1 = 5001, Value2 = 3 });
            account.WaveRewardList.Add(new ResourceData { Type = ResourceType.Gold, Value1 = 200 });
            account.WaveRewardList.Add(new ResourceData { Type = ResourceType.Item, Value1 = 5001, Value2 = 2 });
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.TimeCrackAccount, account);
            Assert.Equal("6/100", GameHost.Text("TimeCrackAccount(Clone)/WaveLabel"));
            Assert.Equal("x500", GameHost.Text("TimeCrackAccount(Clone)/NormalEarnCoinLabel"));
            Assert.Equal("5", GameHost.Text("TimeCrackAccount(Clone)/WaveRewardGrid/itemPref(Clone)/labelCount"));
            Assert.Null(GameHost.Find("TimeCrackAccount(Clone)/ExtraRewardObject"));
        }
    }

    [Fact]
    public void AnAccountOpenedAgainShowsOnlyItsOwnRunsDrops()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            TimeCrackAccoutUIData account = new TimeCrackAccoutUIData { bSuccess = false, CurrentWave = 7, TotalWave = 100 };
            account.WaveRewardList.Add(new ResourceData { Type = ResourceType.Item, Value1 = 5001, Value2 = 3 });
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.TimeCrackAccount, account);
            Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.TimeCrackAccount);
            // the next run's account on the same window: its 3 alone, in one cell
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.TimeCrackAccount, account);
            Assert.Equal("3", GameHost.Text("TimeCrackAccount(Clone)/WaveRewardGrid/itemPref(Clone)/labelCount"));
            Assert.Equal(1, GameHost.Find("TimeCrackAccount(Clone)/WaveRewardGrid").transform.childCount);
        }
    }
}
