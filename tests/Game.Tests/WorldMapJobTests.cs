/*
 * xUnit tests that drive the game through a GameHost harness, each inside a using block so the
 * host is disposed when the test ends. Each test enters a screen, raises input through
 * FingerGestures or SendMessage, and waits with Settle or RunUntil before it asserts on found
 * objects, the focused window or the server's request log. Tap is the shared helper that turns a
 * building into a screen tap.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The world map's own parts: its buildings open their functions, the map turns, the resource bar follows
/// the windows; and a dropped session logs in again.
/// </summary>
public class WorldMapJobTests
{
    /// <summary>
    /// Projects the building through Camera.main, so the tap lands wherever the map's current turn
    /// puts it, off screen included; the half-second settle lets any panel it opens appear before
    /// the caller looks.
    /// </summary>
    static void Tap(string building)
    {
        FingerGestures.RaiseTap(Camera.main.WorldToScreenPoint(GameHost.Find(building).transform.position));
        GameHost.Settle(0.5);
    }

    [Fact]
    public void TappingABuildingOpensItsFunctionAndTheMapTurnsToTheOthers()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            Tap("Building1");
            Assert.NotNull(GameHost.Find("AltarPanel(Clone)"));
            // with a window on top the buildings don't answer and the map doesn't turn
            Tap("Building0");
            Assert.Null(GameHost.Find("HeroListPanel(Clone)"));
            GameHost.Find("AltarPanel(Clone)").SendMessage("OnCloseButton");
            // RunUntil reports whether the condition came true, so asserting it turns a timeout
            // into a failure; closing takes frames, so an immediate check would be too early.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("AltarPanel(Clone)") == null));

            // a drag turns the map (with its inertia) towards the shop, building 4, out of sight before
            Assert.True(Camera.main.WorldToScreenPoint(GameHost.Find("Building4").transform.position).x > Screen.width);
            // A 137-pixel drag to the right; the three-second settle lets the inertia run out
            // before building 4 is tapped.
            FingerGestures.RaiseDragBegin(Vector2.zero, Vector2.zero);
            FingerGestures.RaiseDragMove(new Vector2(137, 0), new Vector2(137, 0));
            FingerGestures.RaiseDragEnd(new Vector2(137, 0));
            GameHost.Settle(3);
            Tap("Building4");
            Assert.NotNull(GameHost.Find("NormalShopPanel(Clone)"));
        }
    }

    [Fact]
    public void AWindowThatShowsOneResourceHidesTheOthersUntilItCloses()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 8);
            Assert.True(GameHost.RunUntil(() => GameHost.Find("EnchantPanel(Clone)") != null));
            // The coin display stays while the diamond and energy displays are gone.
            Assert.NotNull(GameHost.Find("WorldUI/CoinObj"));
            Assert.Null(GameHost.Find("WorldUI/DiamondObj"));
            Assert.Null(GameHost.Find("WorldUI/EnergyObj"));
            GameHost.Find("EnchantPanel(Clone)").SendMessage("OnCloseButton");
            // Both hidden displays must return, and they only do so after the close has run.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("WorldUI/DiamondObj") != null && GameHost.Find("WorldUI/EnergyObj") != null));
        }
    }

    [Fact]
    public void AWindowClosedUnderAnotherLeavesTheTopOneShownAndStaysClosed()
    {
        using (new GameHost())
        {
            GameHost.OpenHero("MiddlePage/mGrid/000");
            // Closes the lower window while HeroInfoPanel is on top; focus must stay with the top
            // one.
            UIWindowManager.Instance.CloseWindow(WindowID.HeroListPanel);
            Assert.Null(GameHost.Find("HeroListPanel(Clone)"));
            Assert.Equal(WindowID.HeroInfoPanel, UIWindowManager.Instance.FocusWindow.ID);

            GameHost.Find("HeroInfoPanel(Clone)").SendMessage("OnCloseButton");
            GameHost.Settle(0.2);
            // Closing the top window must not bring back the list closed beneath it, and must
            // leave nothing focused.
            Assert.Null(GameHost.Find("HeroListPanel(Clone)"));
            Assert.Null(UIWindowManager.Instance.FocusWindow);
        }
    }

    [Fact]
    public void AfterADroppedSessionTheServersReloginBringsTheTokenBackAndTheNextRequestIsAnswered()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.EnterWorldMap();
            host.Server.DropSessions();
            // Counting from here keeps earlier log entries out of the check.
            int before = host.Server.Log.Count;
            // the mail list's request is answered with the relogin: the client asks for a new token, quietly
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 27);
            // Two entries means the mail request and the client's request for a new token.
            Assert.True(GameHost.RunUntil(() => host.Server.Log.Count >= before + 2));
            GameHost.Settle();
            Assert.Equal("1006", System.Linq.Enumerable.Last(host.Server.Log));
            Assert.False(Singleton<NetworkManager>.Instance.isReconnect);
            // The dropped request fills no mail items and leaves no wait dialog or reconnect flag
            // behind.
            Assert.Null(GameHost.Find("MailItem(Clone)[0]"));
            Assert.Null(GameHost.Find("DlgTipWait(Clone)"));
            Assert.Equal(GameStateType.WorldMapState, Singleton<GameStateManager>.Instance.currentState);

            GameHost.Find("MailPanel(Clone)").SendMessage("OnCloseButton");
            GameHost.Settle();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 27);
            // A fresh open sends a new request, which is answered and fills the list.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("MailItem(Clone)[2]/NameLabel") == "Thanks"));
        }
    }
}
