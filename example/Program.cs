// The host of the example: it does Unity's part of starting the game, and no more.
// It loads the first scene, runs frames, takes keys, touches and clicks typed on stdin, and prints the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;

public static class Program
{
    /// <summary>
    /// Options come in name-value pairs, so a trailing name without a value is ignored. An unknown
    /// name prints the usage and returns 2 before any scene loads.
    /// </summary>
    public static int Main(string[] args)
    {
        // Makes numbers printed with formats such as F2 use a dot as the decimal mark, whatever
        // the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        string first = "Home";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--save": Host.SaveFolder = Path.GetFullPath(args[i + 1]); break;
                case "--scenes": Host.ScenesFolder = Path.GetFullPath(args[i + 1]); break;
                case "--scene": first = args[i + 1]; break;
                default: Console.Error.WriteLine("options: --save DIR --scenes DIR --scene NAME"); return 2;
            }
        }
        GC.KeepAlive(typeof(HomeInit));
        Host.LoadScene(first);
        string line;
        // Ends at the end of input, or once QuitRequested is set by the quit command or by
        // Application.Quit.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without an echo.
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            switch (w[0])
            {
                // Holds the key for exactly one frame, then passes the optional seconds to
                // Host.Run, or 0.3 when none is given: "key space 1" gives Run(1).
                case "key":
                    var k = Key(w[1]);
                    Host.HoldKey(k);
                    Host.Frame();
                    Host.ReleaseKey(k);
                    Host.Run(w.Length > 2 ? F(w[2]) : 0.3f);
                    break;
                case "hold": Host.HoldKey(Key(w[1])); break;
                case "release": Host.ReleaseKey(Key(w[1])); break;
                case "touch":
                    // The phase is parsed by name, ignoring case, as in "touch 400 300 began".
                    Host.SetTouch(new Vector2(F(w[1]), F(w[2])), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[3], true));
                    Host.Frame();
                    break;
                case "click":
                    // Substring(6) drops "click " from the trimmed line, so a path that contains
                    // spaces stays whole.
                    Click(line.Trim().Substring(6).Trim());
                    break;
                case "wait": Wait(F(w[1])); break;
                case "activate":
                    // Searches inactive objects too, which GameObject.Find skips. The argument
                    // must equal the full path that PathOf builds, and with no match a frame still
                    // runs.
                    var target = (Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[]).FirstOrDefault(g => PathOf(g.transform) == w[1]);
                    target?.SetActive(true);
                    Host.Frame();
                    break;
                case "frame": Host.Frame(); break;
                case "show": Show(); break;
                case "errors": Console.WriteLine("exceptions logged: " + Host.ExceptionCount); break;
                case "quit": Host.QuitRequested = true; break;
                default: Console.WriteLine("commands: key K [s] | hold K | release K | touch X Y PHASE | click PATH | activate PATH | wait S | frame | show | errors | quit"); break;
            }
        }
        Console.WriteLine("exceptions logged: " + Host.ExceptionCount);
        return 0;
    }

    /// <summary>Runs frames at the pace of the clock, as Unity does (Level1 counts a second on a thread of its own).</summary>
    private static void Wait(float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        // Runs round(seconds / deltaTime) frames, at least one: at 0.02 s a frame, 0.3 s gives 15
        // frames and 0.001 s gives 1.
        for (int i = 1; i <= Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)) && !Host.QuitRequested; i++)
        {
            Host.Frame();
            // ahead is how far game time leads the wall clock: after frame 10, 200 ms of game time
            // against 150 ms elapsed sleeps 50 ms, and when behind it does not sleep.
            int ahead = (int)(i * Time.deltaTime * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) System.Threading.Thread.Sleep(ahead);
        }
    }

    private static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    private static KeyCode Key(string s) => (KeyCode)Enum.Parse(typeof(KeyCode), s, true);

    /// <summary>A tap on a visible button: its onClick, then one frame.</summary>
    private static void Click(string path)
    {
        var go = GameObject.Find(path);
        var button = go == null ? null : go.GetComponent<Button>();
        // A missing, disabled or non-interactable button is reported the same way and runs no
        // frame.
        if (button == null || !button.enabled || !button.interactable)
        {
            Console.WriteLine("no visible button " + path);
            return;
        }
        try
        {
            // An exception from a handler is counted and printed like an engine one, and the frame
            // below still runs.
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Host.ExceptionCount++;
            Console.WriteLine($"{e.GetType().Name}: {e.Message}\n{e.StackTrace}");
        }
        Host.Frame();
    }

    /// <summary>
    /// Builds the slash-joined path from the root without a leading slash, as in
    /// "GameUI/Home/Play".
    /// </summary>
    private static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    /// <summary>Prints the scene, the visible pages and texts, the dialog, and the level grid.</summary>
    private static void Show()
    {
        var all = Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[];
        Console.WriteLine($"scene: {Host.ActiveScene}  time: {Time.time:F2}s  exceptions: {Host.ExceptionCount}");
        var ui = GameObject.Find("GameUI");
        if (ui != null)
        {
            Console.WriteLine("pages: " + string.Join(", ", ui.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name)));
        }
        var bgm = GameObject.Find("bgm");
        if (bgm != null) Console.WriteLine("bgm volume: " + bgm.GetComponent<AudioSource>().volume);
        var dialog = GameObject.Find("DialogMessage");
        if (dialog != null)
        {
            var buttons = dialog.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.GetComponent<Button>() != null).Select(t => "[" + t.name + "]");
            // The message is the text of the child named Text, followed by the active child
            // buttons in brackets, as in "dialog: Retry? [Yes] [No]".
            Console.WriteLine("dialog: " + dialog.transform.Find("Text").GetComponent<Text>().text + " " + string.Join(" ", buttons));
        }
        // Leaves out the dialog's Text, which is printed above; empty texts are skipped and
        // newlines become spaces.
        foreach (var text in all.Where(g => g.activeInHierarchy && g.GetComponent<Text>() != null && g != dialog?.transform.Find("Text")?.gameObject))
        {
            string s = text.GetComponent<Text>().text;
            if (!string.IsNullOrEmpty(s)) Console.WriteLine($"text {PathOf(text.transform)} @{text.transform.position.x:F0},{text.transform.position.y:F0}: {s.Replace("\n", " ")}");
        }
        foreach (var slider in all.Where(g => g.activeInHierarchy && g.GetComponent<Slider>() != null))
        {
            Console.WriteLine($"slider {PathOf(slider.transform)}: {slider.GetComponent<Slider>().value:F2}");
        }
        // Cells hold active objects with a 2D collider, leaving out tilemap colliders and UI,
        // grouped by rounded position, top row first and then left to right: objects at (1.4, 2.6)
        // and (0.6, 3.2) share cell (1,3).
        var cells = all.Where(g => g.activeInHierarchy && g.GetComponent<Collider2D>() != null && g.GetComponent<TilemapCollider2D>() == null && !(g.transform is RectTransform))
            .GroupBy(g => (x: Mathf.RoundToInt(g.transform.position.x), y: Mathf.RoundToInt(g.transform.position.y)))
            .OrderByDescending(c => c.Key.y).ThenBy(c => c.Key.x).ToList();
        if (cells.Count > 0) Console.WriteLine("grid:");
        foreach (var cell in cells)
        {
            var names = cell.Select(g =>
            {
                var sr = g.GetComponent<SpriteRenderer>();
                // A "*" marks an object whose sprite material name starts with Success, and a tag
                // other than Untagged follows in brackets, as in "Box*[Goal]".
                bool success = sr != null && sr.sharedMaterial != null && sr.sharedMaterial.name.StartsWith("Success");
                return g.name + (success ? "*" : "") + (g.tag == "Untagged" ? "" : "[" + g.tag + "]");
            });
            // Uses the screen point of the cell's first object, or 0,0 when there is no main
            // camera.
            var screen = Camera.main == null ? Vector3.zero : Camera.main.WorldToScreenPoint(cell.First().transform.position);
            Console.WriteLine($"  ({cell.Key.x},{cell.Key.y}) @{screen.x:F0},{screen.y:F0} {string.Join(", ", names)}");
        }
        var wall = GameObject.Find("Wall");
        if (wall != null && wall.GetComponent<Tilemap>() != null) Console.WriteLine("wall: " + wall.GetComponent<TilemapCollider2D>().bounds.size);
    }
}
