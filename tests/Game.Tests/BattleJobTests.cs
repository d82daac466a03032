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
            for (int k = 0; k < 100; k++)
            {
                GameHost.Settle(0.1);
                output.WriteLine(k + " " + string.Join(",", Singleton<HeroManager>.Instance.getAllHeroes().Select(h => h.name.Substring(0, 8) + ":" + h.stateManager.curStateType + ":" + h.transform.position.x.ToString("0.0") + ":" + h.property.speed + ":" + h.property.attackDistance + ":" + h.property.hp)));
            }
            foreach (GameObject go in Object.FindObjectsOfType<GameObject>()) if (go.transform.parent == null) output.WriteLine(go.name + " " + go.activeInHierarchy);
        }
    }
}
