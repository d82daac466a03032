/*
 * Drives the login flow end to end through scene messages and simulated typing, waiting with
 * GameHost.RunUntil for the UI to reach each expected state and reading labels and the tip text
 * back to check it. Each test builds a GameHost in a using block, so disposing it ends the run.
 * host.Server.Log records the command strings the game sent, which lets a test count requests. The
 * connection tests point DataManager.serverInfo at a loopback port before calling
 * LoginData.requestLoginData, so their error replies come from the network layer and not from a
 * server answer.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>The way from login to the world map, run from the start's scenes against the server stand-in.</summary>
public class LoginJobTests
{
    [Fact]
    public void RegisterLoginEnterTheWorldMapLogOutAndEnterAgain()
    {
        using (GameHost host = new GameHost())
        {
            // The login panel's input exists only once the scene has loaded, so the test polls for
            // it and then settles before sending any message.
            Engine.LoadScene("loginScene");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("loginPanel/nameInput") != null));
            GameHost.Settle(1);

            // With nothing typed, LoginEvent stops at the local check and shows the empty-account
            // tip.
            GameHost.Find("LoginScene").SendMessage("LoginEvent");
            Assert.Equal("Please enter your account.", GameHost.Tip());

            GameHost.Type("registerPanel/nameInput", "bob");
            GameHost.Type("registerPanel/passInput", "secret");
            GameHost.Type("registerPanel/repassInput", "secret");
            GameHost.Find("LoginScene").SendMessage("RegisterEvent");
            // Registration has gone through once the current-server panel shows the server's name;
            // its status label then reads Normal.
            Assert.True(GameHost.RunUntil(() => (GameHost.Text("currentServer/nameLabel") ?? "").Contains("Stand-in")));
            Assert.Equal("Normal", GameHost.Text("currentServer/statusLabel"));

            GameHost.Find("LoginScene").SendMessage("StartGame");
            GameHost.GuidesFinished();
            // The limit of 30 gives the world map a longer wait than the other polls; the name,
            // level and gold are read from the world map's player panel.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelName") == "bob", 30));
            Assert.Equal("12", GameHost.Text("PlayerInformation/labelLevel"));
            Assert.Equal("15800", GameHost.Text("PlayerInformation/labelGold"));
            Assert.Contains("1000", host.Server.Log);

            // Function 22 opens the player information window, and its account-center action
            // returns to the login scene with the last name filled in.
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 22);
            GameHost.Find("PlayerInfoPanel(Clone)").SendMessage("OnAccountCenter");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("loginPanel/nameInput") != null
                && GameHost.Find("loginPanel/nameInput").GetComponents<UIInput>()[0].value == "bob"));

            // The second login reuses the filled-in name, so nothing is typed.
            GameHost.Find("LoginScene").SendMessage("LoginEvent");
            Assert.True(GameHost.RunUntil(() => (GameHost.Text("currentServer/nameLabel") ?? "").Contains("Stand-in")));
            GameHost.Find("LoginScene").SendMessage("StartGame");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelName") == "bob", 30));
            // Across the registration and the later login, "1000" appears in the server log
            // exactly once, so the second entry did not send it again.
            Assert.Single(Array.FindAll(host.Server.Log.ToArray(), c => c == "1000"));
        }
    }

    [Fact]
    public void AWrongPasswordShowsTheServersError()
    {
        using (GameHost host = new GameHost())
        {
            Engine.LoadScene("loginScene");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("loginPanel/nameInput") != null));
            // The account name is unknown to the server, and the tip shows the server's error text
            // exactly as sent.
            GameHost.Type("loginPanel/nameInput", "nobody");
            GameHost.Type("loginPanel/passInput", "x");
            GameHost.Find("LoginScene").SendMessage("LoginEvent");
            Assert.True(GameHost.RunUntil(() => GameHost.Tip() == "account does not exist"));
        }
    }

    /// <summary>
    /// A server that takes connections and never answers. It is kept open while the tests run: closing it
    /// would reset the game's socket under its pending read, which the game does not catch.
    /// </summary>
    static readonly TcpListener Silent = StartSilent();
    /// <summary>
    /// Port 0 lets the system pick a free loopback port; the listener is started but never accepts,
    /// so a connection stays open and a read never gets data.
    /// </summary>
    static TcpListener StartSilent()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        return l;
    }

    /// <summary>
    /// Sets the server the game connects to next; only the port varies between tests, and the
    /// address is always loopback.
    /// </summary>
    static void Connect(int port)
    {
        Singleton<DataManager>.Instance.serverInfo = new GameServer { ipAddress = "127.0.0.1", port = port };
    }

    [Fact]
    public void AFailedConnectionAndATimedOutRequestBecomeErrorRepliesThatTheHandlerShows()
    {
        using (GameHost host = new GameHost(false))
        {
            GameHost.UIRoot();
            // Starting and then stopping a listener gives a port that was free a moment ago and
            // now has nothing listening, so the connect is refused.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            Connect(port);
            LoginData.requestLoginData("Inner", "bob", "secret", 1, false);
            Assert.True(GameHost.RunUntil(() => GameHost.Tip() == "Could not connect to the server. Please try again."));

            Connect(((IPEndPoint)Silent.LocalEndpoint).Port);
            // networkTimeOut lives on the shared GameCore singleton, so the old value is saved and
            // restored in finally; 0.5 keeps the wait for the timeout short.
            float timeOut = GameCore.singleTon().networkTimeOut;
            GameCore.singleTon().networkTimeOut = 0.5f;
            try
            {
                LoginData.requestLoginData("Inner", "bob", "secret", 1, false);
                Assert.True(GameHost.RunUntil(() => GameHost.Tip() == "The server did not answer in time."));
            }
            finally { GameCore.singleTon().networkTimeOut = timeOut; }
        }
    }

    [Fact]
    public void AReplyToACmdWithNoHandlerIsDropped()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.UIRoot();
            Connect(host.Server.GamePort);
            // No handler is registered for 99999, so the reply is only logged as an error and no
            // tip dialog opens, which the two asserts check.
            Singleton<NetworkManager>.Instance.sendData(99999, null);
            Assert.True(GameHost.RunUntil(() => Engine.Errors.Exists(e => e.Contains("CMD 99999's Handler not found"))));
            Assert.Null(GameHost.Find("DlgTipNormal(Clone)"));
        }
    }
}
