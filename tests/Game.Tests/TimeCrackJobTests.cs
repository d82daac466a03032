using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class TimeCrackJobTests
{
    readonly ITestOutputHelper output;
    public TimeCrackJobTests(ITestOutputHelper o) { output = o; }

    [Fact]
    public void Debug()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 12);
            GameHost.Settle(1);
            GameHost.Find("TimeCrackPanel(Clone)").SendMessage("OnResetButton");
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            GameHost.Settle(1);
            GameHost.Find("TimeCrackPanel(Clone)").SendMessage("OnWorldBattleButton");
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            GameHost.Settle(8);
            GameObject root = GameHost.Find("FormationPanelRoot(Clone)");
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) if (t.name.Contains("Clone")) output.WriteLine(t.name + " " + t.gameObject.activeSelf);
            foreach (string c in new[] { "0", "2", "3", "4", "5", "1" }) GameHost.Find("cellPrefab(Clone)[" + c + "]").SendMessage("choose");
            GameHost.Find("FormationPanel_InfiniteRoad(Clone)").SendMessage("sure");
            GameHost.Settle(5);
            foreach (Hero h in Singleton<HeroManager>.Instance.getFriends()) output.WriteLine(h.property.heroID + " " + h.property.hp + "/" + h.property.maxHp);
            Assert.True(GameHost.RunUntil(() => GameHost.Find("TimeCrackTurnAccount(Clone)") != null, 60));

        }
    }
}
