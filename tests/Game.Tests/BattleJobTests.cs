using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

/// <summary>The main-line battle (#16), from a level's fight button to the result and back.</summary>
public class BattleJobTests
{
    readonly ITestOutputHelper output;
    public BattleJobTests(ITestOutputHelper output) { this.output = output; }

    const string Cell = "stageMapCell(Clone)";

    static void OpenLevelOneOne()
    {
        typeof(UIStageMap).GetField("normalPageIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
        typeof(UIStageMap).GetField("isElite", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 2);
        GameHost.Settle();
        FingerGestures.RaiseSwipe(Vector2.zero, FingerGestures.SwipeDirection.Right, 1000f);
        GameHost.Settle(0.2);
        GameHost.Find(Cell + "/LevelsList0").SendMessage("OnDetail");
    }

    [Fact]
    public void AMainLineLevelIsFoughtFromTheFormationToTheResultAndBack()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            OpenLevelOneOne();
            GameHost.Find("StageLevel(Clone)").SendMessage("OnFightButtonClick");
            GameHost.RunUntil(() => GameHost.Find("FormationPanel_MainLine(Clone)") != null, 10);
            GameObject formation = GameHost.Find("FormationPanel_MainLine(Clone)");
            Assert.NotNull(formation);
            foreach (string i in new[] { "3", "4", "5" }) formation.SendMessage("chooseHeroWithStr", i);
            formation.SendMessage("sure");
            output.WriteLine(GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("WinPanel(Clone)") != null, 60));
            GameHost.Settle(3);
            foreach (UILabel l in GameHost.Find("WinPanel(Clone)").GetComponentsInChildren<UILabel>(true)) output.WriteLine(l.name + " [" + l.text + "] " + l.gameObject.activeInHierarchy);
            foreach (UISprite l in GameHost.Find("WinPanel(Clone)").GetComponentsInChildren<UISprite>(true)) output.WriteLine(l.name + " {" + l.spriteName + "} " + l.gameObject.activeInHierarchy);
            foreach (Transform t in GameHost.Find("WinPanel(Clone)").GetComponentsInChildren<Transform>(true)) output.WriteLine(t.name + " " + t.gameObject.activeInHierarchy);
        }
    }
}
