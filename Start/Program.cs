using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Start
{
        /// <summary>
    /// The start: does what the host (the Unity player) would do and no more. It points the engine stand-in
    /// at the Assets folder beside it, registers the scene builders, loads loginScene and runs frames in real
    /// time, reading one command a line from standard input:
    ///   screen | click PATH | send PATH METHOD [ARG] | type PATH TEXT | swipe left|right|up|down | tap PATH | drag DX | drop | wait SECONDS | quit
    /// With --server it also runs the game server stand-in in-process, on the ports ServerHost.json names; with
    /// --update URL the build checks the version file at URL and downloads the newer data it names; --replies DIR names a
    /// folder of reply files that the server stand-in answers with before its own.
    /// </summary>
    public static class Program
    {
        /// <summary>The server stand-in that --server runs, if any.</summary>
        static GameServerStandIn.StandInServer Server;

        public static int Main(string[] args)
        {
            string home = AppContext.BaseDirectory;
            Engine.AssetsPath = Path.Combine(home, "Assets");
            Engine.PersistentPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(home, "Persistent");
            if (Array.IndexOf(args, "--server") >= 0) Server = StartServer(home, Option(args, "--replies"));
            // a build that keeps its log: the day's file under the log folder
            if (Array.IndexOf(args, "--log-files") >= 0) Debugger.LogFiles = true;
            // the data server's address (the adverts' pictures, ADPic/<picture>_<language>.jpg, and the data stores configured to come from it)
            string data = Option(args, "--data");
            if (data != null) GameConfig.Instance.dataURL = data;
            string update = Option(args, "--update");
            if (update != null)
            {
                // a build that takes its data from an update source: the package holds the first chapter, the
                // version file at this address names the newer data and chapters
                GameCore.singleTon().updateEnabled = true;
                GameCore.singleTon().isFullPackage = false;
                GameConfig.Instance.resourceURL = update;
            }
            try
            {
                Scenes.Register();
                Engine.LoadScene("loginScene");
                Run(Console.In, Console.Out);
            }
            finally
            {
                if (Server != null) Server.Dispose();
            }
            return 0;
        }

        /// <summary>The value given after this option, or null.</summary>
        static string Option(string[] args, string name)
        {
            int at = Array.IndexOf(args, name);
            return at >= 0 && at + 1 < args.Length ? args[at + 1] : null;
        }

        static GameServerStandIn.StandInServer StartServer(string home, string firstReplies)
        {
            string hosts = File.ReadAllText(Path.Combine(home, "Assets", "StreamingAssets", "ServerHost.json"));
            string login = System.Text.Json.JsonDocument.Parse(hosts).RootElement.GetProperty("LoginAction").GetString();
            return new GameServerStandIn.StandInServer(Path.Combine(home, "replies"), new Uri(login).Port, 0, firstReplies);
        }

        /// <summary>Runs frames and the commands read from input until quit or the end of the input.</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true };
            reader.Start();
            Stopwatch clock = Stopwatch.StartNew();
            double last = 0;
            while (true)
            {
                if (lines.TryTake(out string line, 30))
                {
                    if (!Command(line.Trim(), output, ref last, clock)) return;
                }
                else if (lines.IsCompleted) return;
                Step(ref last, clock);
            }
        }

        static void Step(ref double last, Stopwatch clock)
        {
            double now = clock.Elapsed.TotalSeconds;
            Engine.Frame((float)Math.Min(Math.Max(now - last, 0.001), 0.1));
            last = now;
        }

        static bool Command(string line, TextWriter output, ref double last, Stopwatch clock)
        {
            if (line.Length == 0 || line.StartsWith("#")) return true;
            output.WriteLine("> " + line);
            int errors = Engine.Errors.Count;
            string[] parts = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            switch (parts[0])
            {
                case "quit":
                    return false;
                case "screen":
                    output.Write(Screen());
                    break;
                case "wait":
                    double until = clock.Elapsed.TotalSeconds + double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
                    while (clock.Elapsed.TotalSeconds < until) { Thread.Sleep(30); Step(ref last, clock); }
                    break;
                case "swipe":
                    FingerGestures.SwipeDirection direction;
                    if (parts.Length < 2 || !Enum.TryParse(parts[1], true, out direction)) output.WriteLine("usage: swipe left|right|up|down");
                    else FingerGestures.RaiseSwipe(Vector2.zero, direction, 1000f);
                    break;
                case "tap":
                    // a finger's tap where the main camera shows the object (a building on the world map)
                    GameObject tapped = parts.Length < 2 ? null : Find(parts[1], output);
                    if (tapped == null) break;
                    Vector3 point = Camera.main.WorldToScreenPoint(tapped.transform.position);
                    if (point.z <= 0 || point.x < 0 || point.x > UnityEngine.Screen.width || point.y < 0 || point.y > UnityEngine.Screen.height) output.WriteLine("not on the screen: " + parts[1]);
                    else FingerGestures.RaiseTap(point);
                    break;
                case "drag":
                    // a finger dragged this many points sideways (the world map turns)
                    float dx = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
                    FingerGestures.RaiseDragBegin(Vector2.zero, Vector2.zero);
                    FingerGestures.RaiseDragMove(new Vector2(dx, 0), new Vector2(dx, 0));
                    FingerGestures.RaiseDragEnd(new Vector2(dx, 0));
                    break;
                case "drop":
                    // the connection to the game server drops: the server stand-in forgets the sessions
                    if (Server != null) Server.DropSessions();
                    break;
                case "click":
                case "send":
                case "type":
                    if (parts.Length < 2) { output.WriteLine("usage: " + parts[0] + " PATH ..."); break; }
                    string rest = line.Substring(line.IndexOf(parts[1], parts[0].Length, StringComparison.Ordinal) + parts[1].Length).Trim();
                    GameObject target = Find(parts[1], output);
                    if (target == null) break;
                    if (parts[0] == "click") UICamera.Click(target);
                    else if (parts[0] == "type")
                    {
                        UIInput field = Get<UIInput>(target.transform);
                        if (field == null) output.WriteLine("no UIInput at " + parts[1]);
                        else field.value = rest;
                    }
                    else if (parts.Length < 3) output.WriteLine("usage: send PATH METHOD [ARG]");
                    else target.SendMessage(parts[2], parts.Length > 3 ? parts[3] : null, SendMessageOptions.RequireReceiver);
                    break;
                default:
                    output.WriteLine("unknown command: " + parts[0]);
                    break;
            }
            for (int i = errors; i < Engine.Errors.Count; i++) output.WriteLine("! " + Engine.Errors[i].Split('\n')[0]);
            return true;
        }

        static string PathOf(GameObject go, bool indexed)
        {
            string path = null;
            for (Transform t = go.transform; t != null; t = t.parent)
                path = Name(t, indexed) + (path == null ? "" : "/" + path);
            return path;
        }

        /// <summary>The object's name; indexed, a name that siblings share gets [N], its place among them.</summary>
        static string Name(Transform t, bool indexed)
        {
            if (!indexed || t.parent == null) return t.name;
            int index = 0, count = 0;
            foreach (Transform sibling in t.parent)
            {
                if (sibling.name != t.name) continue;
                if (sibling == t) index = count;
                count++;
            }
            return count > 1 ? t.name + "[" + index + "]" : t.name;
        }

        /// <summary>
        /// The active object at this '/'-separated path (the end of its full path), or with this name, if only
        /// one; name[N] picks the Nth of siblings that share a name, as screen shows them.
        /// </summary>
        public static GameObject Find(string path, TextWriter output)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (string full in new[] { PathOf(go, false), PathOf(go, true) })
                    if (full == path || full.EndsWith("/" + path, StringComparison.Ordinal)) { found.Add(go); break; }
            }
            if (found.Count == 1) return found[0];
            output.WriteLine(found.Count == 0 ? "nothing active at " + path : "more than one object at " + path + ": " + PathOf(found[0], true) + ", " + PathOf(found[1], true));
            return null;
        }

        /// <summary>The active objects under the UI roots, with their label texts, sprite names, input values and toggle states.</summary>
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in GameObject.FindGameObjectsWithTag("UIParent")) Describe(root.transform, 0, sb);
            return sb.ToString();
        }

        // Looks without adding: a blank placeholder would hand out a new component to GetComponent.
        static T Get<T>(Transform t) where T : Component
        {
            T[] all = t.GetComponents<T>();
            return all.Length > 0 ? all[0] : null;
        }

        static void Describe(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy) return;
            sb.Append(' ', depth * 2).Append(Name(t, true));
            UILabel label = Get<UILabel>(t);
            if (label != null) sb.Append(" \"").Append(label.text).Append('"');
            UISprite sprite = Get<UISprite>(t);
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" sprite=").Append(sprite.spriteName);
            UIInput field = Get<UIInput>(t);
            if (field != null) sb.Append(" input=\"").Append(field.value).Append('"');
            UIToggle toggle = Get<UIToggle>(t);
            if (toggle != null) sb.Append(toggle.value ? " [on]" : " [off]");
            sb.Append('\n');
            foreach (Transform child in t) Describe(child, depth + 1, sb);
        }
    }
}
