// Stands in for the game's servers, which are not rebuilt: the login server (HTTP, the actions that
// ServerHost.json names) and the game server (TCP, SocketClass's framing: "WHAT", lengths, cmd, a body of
// GZip(DES(JSON)) one way and Base64(DES(JSON)) the other, read and written with the game's own StreamClass,
// CryptTools and CompressionHelper). Both listen on 127.0.0.1 only.
// Each request is answered from the reply file for its action or cmd (replies/<action>.json, replies/<cmd>.json),
// merged over the request's own fields, with codeState 0 unless the file sets it; a cmd with no reply file gets
// codeState 1 and an errorInfo. A reply file in the first folder, if one is given (Start's --replies), answers before
// the one in replies/. In a reply file, "$PLAYER_NAME" stands for the name of the player the request names, "$GAME_PORT" for the game server's port and $HTTP_PORT for the login server's. The only state
// kept is what the login needs: the accounts registered, the player each account has created, and the players with
// a session (a token, cmd 1006); a player's request without one gets the relogin reply, cmd 201. Besides, the guides
// a player submits as finished (cmd 1008) are kept for that player and listed in its finished-guide list (cmd 1007).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace GameServerStandIn
{
    public sealed class StandInServer : IDisposable
    {
        const string DesKey = "REPLACE_WITH_DES_KEY";
        const int CmdLogin = 100, CmdCreatePlayer = 1000, CmdToken = 1006, CmdRelogin = 201, CmdGuideList = 1007, CmdGuideSubmit = 1008;

        readonly string repliesDir, firstRepliesDir;
        readonly HttpListener http = new HttpListener();
        readonly TcpListener tcp;
        readonly CancellationTokenSource stop = new CancellationTokenSource();
        readonly ConcurrentDictionary<string, string> passwords = new ConcurrentDictionary<string, string>();
        readonly ConcurrentDictionary<string, JsonObject> players = new ConcurrentDictionary<string, JsonObject>();
        long nextPlayerId = 10001;
        readonly ConcurrentDictionary<TcpClient, bool> clients = new ConcurrentDictionary<TcpClient, bool>();
        /// <summary>The players that took a session (a token, cmd 1006) since the server started or dropped them.</summary>
        readonly ConcurrentDictionary<string, bool> sessions = new ConcurrentDictionary<string, bool>();
        /// <summary>The guide ids each player has submitted as finished (cmd 1008), by player id.</summary>
        readonly ConcurrentDictionary<string, List<int>> guides = new ConcurrentDictionary<string, List<int>>();

        public int HttpPort { get; private set; }
        public int GamePort { get; private set; }
        /// <summary>Each request answered, "action" or cmd number, in order.</summary>
        public readonly ConcurrentQueue<string> Log = new ConcurrentQueue<string>();

        public StandInServer(string repliesDir, int httpPort = 0, int gamePort = 0, string firstRepliesDir = null)
        {
            this.repliesDir = repliesDir;
            this.firstRepliesDir = firstRepliesDir;
            tcp = new TcpListener(IPAddress.Loopback, gamePort);
            tcp.Start();
            GamePort = ((IPEndPoint)tcp.LocalEndpoint).Port;
            HttpPort = httpPort != 0 ? httpPort : FreePort();
            http.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
            http.Start();
            Task.Run(AcceptHttp);
            Task.Run(AcceptTcp);
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            stop.Cancel();
            try { http.Stop(); } catch (ObjectDisposedException) { }
            tcp.Stop();
            // the game's sockets wait for more on each connection: they are closed in order (an end of stream, not a
            // reset), which the game reads as a failed read of a request long answered
            foreach (TcpClient client in clients.Keys)
            {
                try { client.Client.Shutdown(SocketShutdown.Both); client.Close(); } catch (Exception) { }
            }
        }

        // ---- replies ----

        JsonObject ReplyFile(string name)
        {
            string file = Path.Combine(firstRepliesDir ?? repliesDir, name + ".json");
            if (!File.Exists(file)) file = Path.Combine(repliesDir, name + ".json");
            if (!File.Exists(file)) return null;
            string text = File.ReadAllText(file).Replace("\"$GAME_PORT\"", GamePort.ToString()).Replace("$HTTP_PORT", HttpPort.ToString());
            return (JsonObject)JsonNode.Parse(text);
        }

        /// <summary>The reply file merged over the request's fields; null when there is no reply file.</summary>
        JsonObject Answer(string name, JsonObject request)
        {
            JsonObject file = ReplyFile(name);
            if (file == null) return null;
            JsonObject reply = (JsonObject)request.DeepClone();
            reply["codeState"] = 0;
            foreach (KeyValuePair<string, JsonNode> p in file) reply[p.Key] = p.Value == null ? null : p.Value.DeepClone();
            return reply;
        }

        static JsonObject Error(JsonObject request, int code, string info)
        {
            JsonObject reply = new JsonObject { ["codeState"] = code, ["errorInfo"] = info };
            if (request["cmd"] != null) reply["cmd"] = request["cmd"].DeepClone();
            return reply;
        }

        JsonObject HttpAnswer(string action, JsonObject form)
        {
            string account = (string)form["digitalId"] ?? "";
            string password = (string)form["password"] ?? "";
            if (action == "RegisterAction" || action == "LoginAction")
            {
                if (account.Length == 0) return Error(form, 2, "account is empty");
                if (action == "RegisterAction" && !passwords.TryAdd(account, password)) return Error(form, 4, "account already exists");
                if (action == "LoginAction")
                {
                    if (!passwords.TryGetValue(account, out string known)) return Error(form, 3, "account does not exist");
                    if (known != password) return Error(form, 5, "wrong password");
                }
            }
            return Answer(action, form) ?? Error(form, 6, "no such action: " + action);
        }

        /// <summary>The connection drops: the players' sessions are gone, as after the game server restarts.</summary>
        public void DropSessions() { sessions.Clear(); }

        JsonObject GameAnswer(int cmd, JsonObject request)
        {
            // a player's request without a session is told to log in again (cmd 201), and a token opens one
            string sessionOf = request["playerId"] == null ? null : request["playerId"].ToString();
            if (cmd == CmdToken && sessionOf != null) sessions[sessionOf] = true;
            else if (sessionOf != null && cmd != CmdLogin && cmd != CmdCreatePlayer && !sessions.ContainsKey(sessionOf))
                return new JsonObject { ["cmd"] = CmdRelogin, ["codeState"] = 0 };
            JsonObject reply = Answer(cmd.ToString(), request);
            if (reply == null) { Console.Error.WriteLine("stand-in server: no reply file for cmd " + cmd); return Error(request, 1, "cmd " + cmd + " is not served"); }
            string account = (string)request["digitalId"] ?? "";
            foreach (JsonObject player in players.Values)
                if (request["playerId"] != null && player["playerId"].ToString() == request["playerId"].ToString())
                    foreach (KeyValuePair<string, JsonNode> p in new List<KeyValuePair<string, JsonNode>>(reply))
                        if (p.Value is JsonValue v && v.TryGetValue(out string text) && text == "$PLAYER_NAME") reply[p.Key] = player["playerName"].DeepClone();
            if ((cmd == CmdGuideList || cmd == CmdGuideSubmit) && sessionOf != null)
            {
                List<int> done = guides.GetOrAdd(sessionOf, p => new List<int>());
                lock (done)
                {
                    if (cmd == CmdGuideSubmit && request["guideIds"] is JsonArray submitted)
                        foreach (JsonNode n in submitted)
                        {
                            int id = int.Parse(n.ToString());
                            if (!done.Contains(id)) done.Add(id);
                        }
                    if (cmd == CmdGuideList) reply["guideIds"] = new JsonArray(done.ConvertAll(id => (JsonNode)id).ToArray());
                }
            }
            if (cmd == CmdLogin)
            {
                JsonArray list = new JsonArray();
                if (players.TryGetValue(account, out JsonObject player)) list.Add(player.DeepClone());
                reply["playerDataList"] = list;
            }
            else if (cmd == CmdCreatePlayer)
            {
                JsonObject player = players.GetOrAdd(account, a => new JsonObject
                {
                    ["playerId"] = Interlocked.Increment(ref nextPlayerId),
                    ["playerName"] = a,
                    ["playerLevel"] = 1,
                });
                foreach (KeyValuePair<string, JsonNode> p in player) reply[p.Key] = p.Value.DeepClone();
            }
            return reply;
        }

        // ---- HTTP ----

        async Task AcceptHttp()
        {
            while (!stop.IsCancellationRequested)
            {
                HttpListenerContext ctx;
                try { ctx = await http.GetContextAsync(); }
                catch (Exception) { return; }
                try
                {
                    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    JsonObject form = new JsonObject();
                    foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
                    {
                        int eq = pair.IndexOf('=');
                        string key = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
                        form[key] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                    }
                    string action = ctx.Request.Url.AbsolutePath.Trim('/');
                    Log.Enqueue(action);
                    byte[] reply = Encoding.UTF8.GetBytes(HttpAnswer(action, form).ToJsonString());
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                }
                finally { ctx.Response.Close(); }
            }
        }

        // ---- TCP ----

        async Task AcceptTcp()
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await tcp.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                // a thread each: the game keeps its sockets open, so a pooled thread would stay blocked
                clients[client] = true;
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static bool ReadFully(Stream s, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = s.Read(buffer, read, buffer.Length - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream net = client.GetStream())
            {
                try
                {
                    byte[] head = new byte[8];
                    while (!stop.IsCancellationRequested && ReadFully(net, head))
                    {
                        StreamClass headStream = new StreamClass(head);
                        if (headStream.readByte() != 'W' || headStream.readByte() != 'H' || headStream.readByte() != 'A' || headStream.readByte() != 'T') return;
                        byte[] body = new byte[headStream.readInt()];
                        if (!ReadFully(net, body)) return;
                        StreamClass bodyStream = new StreamClass(body);
                        int size = bodyStream.readInt();
                        for (int i = 0; i < size; i++)
                        {
                            int cmd = bodyStream.readInt();
                            byte[] packed = new byte[bodyStream.readInt()];
                            for (int j = 0; j < packed.Length; j++) packed[j] = bodyStream.readByte();
                            string json = Encoding.UTF8.GetString(CryptTools.DesDecrypt(CompressionHelper.Decompress(packed), DesKey));
                            Log.Enqueue(cmd.ToString());
                            byte[] frame = Frame(cmd, GameAnswer(cmd, (JsonObject)JsonNode.Parse(json)).ToJsonString());
                            net.Write(frame, 0, frame.Length);
                        }
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                finally { clients.TryRemove(client, out _); }
            }
        }

        /// <summary>A reply as SocketClass reads it: "WHAT", length, count 1, cmd, length, Base64(DES(JSON)).</summary>
        static byte[] Frame(int cmd, string json)
        {
            byte[] payload = Encoding.UTF8.GetBytes(Convert.ToBase64String(CryptTools.DesEncrypt(Encoding.UTF8.GetBytes(json), DesKey)));
            MemoryStream m = new MemoryStream();
            m.Write(Encoding.ASCII.GetBytes("WHAT"), 0, 4);
            foreach (int v in new[] { 12 + payload.Length, 1, cmd, payload.Length }) m.Write(StreamClass.getBytes(v), 0, 4);
            m.Write(payload, 0, payload.Length);
            return m.ToArray();
        }
    }
}
