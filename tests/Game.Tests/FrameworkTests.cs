/*
 * Tests the game's networking and data layers without the login flow: a reply handler fed raw
 * JSON, a data store loaded from a JSON row array and queried through its static rule, and a full
 * request and reply over a loopback TCP socket. In the socket test, the test acts as the server.
 * It accepts the game's connection and unpacks the framed request by reversing compression and
 * DES. It then writes back a base64 DES reply in the same framing. Each test runs inside a
 * GameHost built without a server, so engine state is reset before and after.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using SimpleJSON;
using UnityEngine;
using Xunit;

/// <summary>The game's framework classes as the first commit's handlers, stores and NetworkManager use them.</summary>
public class FrameworkTests
{
    /// <summary>
    /// Puts an account into the DataManager singleton as a login would; the socket test expects its
    /// playerID 10002 to reappear as the request's playerId field.
    /// </summary>
    static void LoggedIn()
    {
        Singleton<DataManager>.Instance.accountPlayerData = new AccountPlayerData { playerID = 10002 };
    }

    [Fact]
    public void AHandlerTakesAGoodReplyAndShowsTheErrorOfABadOne()
    {
        using (new GameHost(false))
        {
            GameHost.UIRoot();
            LoggedIn();
            // Set true first so that the assertion below shows a successful token reply clears it.
            Singleton<NetworkManager>.Instance.isReconnect = true;
            PlayerTokenDataHandler handler = new PlayerTokenDataHandler();
            handler.handleData("{\"cmd\":1006,\"codeState\":0,\"_token\":77}");
            Assert.Equal(77, Singleton<DataManager>.Instance.accountPlayerData.token);
            Assert.False(Singleton<NetworkManager>.Instance.isReconnect);

            // A nonzero codeState is a failure: the token stays 77 instead of becoming 5, and
            // errorInfo goes to the tip dialog, which needs the UI root built above.
            handler.handleData("{\"cmd\":1006,\"codeState\":3,\"errorInfo\":\"the token has expired\",\"_token\":5}");
            Assert.Equal(77, Singleton<DataManager>.Instance.accountPlayerData.token);
            Assert.Equal("the token has expired", GameHost.Tip());
        }
    }

    [Fact]
    public void AStoreIsLoadedFromRowsAndItsRulesLookRowsUpByKey()
    {
        using (new GameHost(false))
        {
            // Each line is key = value. The level message is a format whose {0} gets the text of
            // key 22 (the row's uiNameID) and whose {1} gets the open level, giving "Info at 10"
            // after the colour prefix.
            Localization.Load(new TextAsset(Encoding.UTF8.GetBytes("FunctionNotOpen = closed\nFunctionNotOpen_Level = {0} at {1}\n22 = Info")));
            FunctionDataStore store = ScriptableObject.CreateInstance<FunctionDataStore>();
            store.loadMetadataFromStr("[{\"uiID\":22,\"openLevel\":10,\"uiNameID\":22,\"uiName\":\"info\"},{\"uiID\":5,\"openLevel\":-1}]");
            // Registering under this name is what lets the static isFunctionOpen find the store.
            Singleton<DataManager>.Instance.setDataStore("FunctionDataStore", store);

            Assert.Equal(2, store.count);
            Assert.Equal("info", store.getMetadataWithKey("22").uiName);
            Assert.Null(store.getMetadataWithKey("7"));
            // Level 9 is below openLevel 10 and is refused; level 10 passes, so the check is
            // inclusive. The row with openLevel -1 is closed at any level with the plain text, and
            // a uiID with no row is closed too.
            Assert.False(FunctionDataStore.isFunctionOpen(22, 9, out string message));
            Assert.Equal("[FFFF00]Info at 10", message);
            Assert.True(FunctionDataStore.isFunctionOpen(22, 10, out message));
            Assert.False(FunctionDataStore.isFunctionOpen(5, 99, out message));
            Assert.Equal("closed", message);
            Assert.False(FunctionDataStore.isFunctionOpen(7, 99, out message));
        }
    }

    /// <summary>
    /// Static, so the accepted client and the listener stay referenced after the test method
    /// returns.
    /// </summary>
    static readonly System.Collections.Generic.List<object> Held = new System.Collections.Generic.List<object>();

    /// <summary>
    /// NetworkStream.Read may return fewer bytes than asked, so this keeps reading into the rest of
    /// the buffer until count bytes have arrived.
    /// </summary>
    static byte[] Read(Stream s, int count)
    {
        byte[] b = new byte[count];
        for (int read = 0; read < count;) read += s.Read(b, read, count - read);
        return b;
    }

    [Fact]
    public void ARequestGoesOutInSocketClassFramingAndItsReplyComesBackToItsHandler()
    {
        using (new GameHost(false))
        {
            LoggedIn();
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            // Port 0 let the OS choose a free port; the game's server info is pointed at whichever
            // one was chosen.
            Singleton<DataManager>.Instance.serverInfo = new GameServer { ipAddress = "127.0.0.1", port = ((IPEndPoint)server.LocalEndpoint).Port };
            Singleton<NetworkManager>.Instance.isReconnect = true;
            JSONClass body = new JSONClass();
            body["userId"] = 9;
            // sendData opens the connection itself; AcceptTcpClient below blocks until it does.
            Singleton<NetworkManager>.Instance.sendData(1006, body);

            TcpClient client = server.AcceptTcpClient();
            // kept open while the tests run: closing it would reset the game's socket under its pending read
            Held.Add(client);
            Held.Add(server);
            NetworkStream net = client.GetStream();
            // The 8-byte header is the four marker bytes and an int counting the rest of the
            // frame.
            StreamClass head = new StreamClass(Read(net, 8));
            Assert.Equal("WHAT", "" + (char)head.readByte() + (char)head.readByte() + (char)head.readByte() + (char)head.readByte());
            // The frame holds an int 1, the command, the body length and the body bytes.
            StreamClass frame = new StreamClass(Read(net, head.readInt()));
            Assert.Equal(1, frame.readInt());
            Assert.Equal(1006, frame.readInt());
            byte[] packed = new byte[frame.readInt()];
            for (int i = 0; i < packed.Length; i++) packed[i] = frame.readByte();
            // The request body was made by DES-encrypting the JSON and then compressing it, so it
            // is decompressed first and decrypted second.
            JSONNode request = JSON.Parse(Encoding.UTF8.GetString(CryptTools.DesDecrypt(CompressionHelper.Decompress(packed), "REPLACE_WITH_DES_KEY")));
            Assert.Equal(1006, request["cmd"].AsInt);
            Assert.Equal(9, request["userId"].AsInt);
            Assert.Equal(10002, request["playerId"].AsInt);

            // The reply differs from the request: it is DES output in base64 text, not compressed.
            byte[] reply = Encoding.UTF8.GetBytes(System.Convert.ToBase64String(CryptTools.DesEncrypt(Encoding.UTF8.GetBytes("{\"cmd\":1006,\"codeState\":0,\"_token\":31}"), "REPLACE_WITH_DES_KEY")));
            MemoryStream m = new MemoryStream();
            m.Write(Encoding.ASCII.GetBytes("WHAT"));
            // The frame length counts the three 4-byte ints plus the body; for example, a 44-byte
            // reply gives 12 + 44 = 56.
            foreach (int v in new[] { 12 + reply.Length, 1, 1006, reply.Length }) m.Write(StreamClass.getBytes(v));
            m.Write(reply);
            net.Write(m.ToArray());
            // The game handles the reply only while frames run, so RunUntil pumps them until the
            // new token shows.
            Assert.True(GameHost.RunUntil(() => Singleton<DataManager>.Instance.accountPlayerData.token == 31));
        }
    }
}
