// The start: does the Unity engine's part for the scripts of src/. It builds the three scenes as the
// inspector would have wired them, runs frames of 1/60 s and takes typed commands for keys and clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Prefabs built in Boot while no scene is loading, so they never join Engine.live: they are
    /// not updated, drawn or hit, and only serve as originals to copy.
    /// </summary>
    static GameObject[] cars;
    static GameObject coin;

    static void Main()
    {
        // Invariant culture makes float.TryParse accept a dot and makes the 0.00 formats print
        // one, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Opened before Boot so saved values are in place before any scene is built.
        PlayerPrefs.Open("playerprefs.txt");
        Boot();
        Console.WriteLine(Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Do(line);
            Console.WriteLine(Screen());
        }
    }

    public static void Boot()
    {
        cars = new[] { Prefab("car", "car"), Prefab("truck", "car") };
        coin = Prefab("coin", "coin");
        // The list order gives the scene indices: splash is index 0, which Engine.Boot loads, and
        // SceneManager.LoadScene by name looks its index up here.
        Engine.scenes = new List<(string, Action)> { ("splash", Splash), ("Game", Play), ("starting", Menu) };
        Engine.Boot();
    }

    public static void Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Accepts "wait n", "left n" or "right n" with n in seconds, and "click name method";
        // anything else, including a bad number, is reported.
        if (w.Length == 2 && w[0] is "wait" or "left" or "right" && float.TryParse(w[1], out var seconds))
        {
            if (w[0] != "wait") Input.held.Add(w[0] == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow);
            // Seconds become whole 1/60 s frames, rounded: 0.2 gives 12 frames, 0.02 gives 1 and
            // 0.05 gives 3.
            for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame(1 / 60f);
            Input.held.Clear();
        }
        else if (w.Length == 3 && w[0] == "click") Click(w[1], w[2]);
        else Console.WriteLine("unknown command: " + line);
    }

    // What a UI button wired in the inspector does.
    static void Click(string name, string method)
    {
        // Takes the newest active object of that name; an inactive one cannot be clicked.
        var g = Engine.live.LastOrDefault(o => o.name == name && o.activeSelf);
        foreach (var b in g?.components.OfType<MonoBehaviour>() ?? Enumerable.Empty<MonoBehaviour>())
        {
            // Only public, parameterless instance methods declared on the script's own class
            // match, so inherited members cannot be called as buttons.
            var m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (m != null)
            {
                m.Invoke(b, null);
                return;
            }
        }
        Console.WriteLine($"no active {name} with a method {method}");
    }

    // Stands in for the renderer.
    static string Screen() =>
        string.Join("\n", Engine.live.Where(g => g.activeSelf).Select(Line).Prepend("== " + Engine.scene));

    static string Line(GameObject g)
    {
        Vector3 p = g.transform.position;
        Quaternion r = g.transform.rotation;
        // Tilt is the z-angle in degrees, 2·atan2(z, w) for a turn about z alone: Euler(0, 0, 90)
        // has z = w ≈ 0.707, giving 90.
        var line = $"  {g.name} x={p.x:0.00} y={p.y:0.00} tilt={2 * Math.Atan2(r.z, r.w) * 180 / Math.PI:0}";
        if (g.GetComponent<Renderer>() is Renderer road)
            line += $" offset={road.material.mainTextureOffset.y:0.000}";
        if (g.GetComponent<Text>() is Text text) line += $" \"{text.text}\"";
        if (g.GetComponent<AudioSource>()?.isPlaying == true) line += " playing";
        return line;
    }

    static void Splash()
    {
        Make<SplashBehaviour>("splash").sceneName = "starting";
        Make<SceneLoaderBehaviour>("skip").sceneName = "starting";
    }

    static void Menu()
    {
        // star's btnaudio is a private field, so it is filled by reflection, as the inspector
        // would fill it.
        Set(Make<star>("star"), "btnaudio", Make<AudioSource>("buttonsound"));
        Make<AudioSource>("music").gameObject.AddComponent<soundmanger>();
    }

    static void Play()
    {
        var road = Make<R_move>("road");
        // The road gets a Renderer so that its material's texture offset exists and shows in
        // Screen.
        road.meshRenderer = road.gameObject.AddComponent<Renderer>();
        var p = Make<p_move>("player", 0, -3);
        p.gameObject.AddComponent<Collider2D>();
        p.transform = p.gameObject.transform;
        p.c2 = Make<Text>("coins");
        p.bb = Make<AudioSource>("gamemusic");
        Set(p, "skidAudio", Make<AudioSource>("skid"));
        Set(p, "coinAudio", Make<AudioSource>("coinsound"));
        Set(p, "crashAudio", Make<AudioSource>("crash"));
        // Panels are bare GameObjects: only their activeSelf matters, which Screen and the tests
        // read.
        p.gameoverpannel = new GameObject("gameover");
        Make<car_spawner>("carspawner", 0, 6).car = cars;
        Make<coin_spawner>("coinspawner", 0, 6).coinprefabs = coin;
        var s = p.scorevalue = Make<score_mange>("score");
        s.pp = p;
        s.scoreText = Make<Text>("points");
        s.highscoreText = Make<Text>("highscore");
        s.lastscoreText = Make<Text>("lastscore");
        s.coin = p.c2;
        var c = Make<Game_controller>("controller");
        c.pmoves = p;
        c.score_manager = s;
        c.highscoreText = Make<Text>("best");
        c.scoreText = Make<Text>("yourscore");
        c.gamepausepannel = new GameObject("pause");
        c.gamepannelbutton = new GameObject("pausebutton");
        c.soundman = Make<AudioSource>("buttonsound");
        c.pausemus = Make<AudioSource>("pausemusic");
    }

    /// <summary>
    /// Objects made while Engine.loading is set join Engine.live, so Make gives live objects only
    /// inside a scene builder.
    /// </summary>
    static T Make<T>(string name, float x = 0, float y = 0) where T : Component, new()
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        return g.AddComponent<T>();
    }

    static GameObject Prefab(string name, string tag)
    {
        // The tag is set here because Instantiate copies it to every clone.
        var g = new GameObject(name) { tag = tag };
        g.AddComponent<c_move>();
        g.AddComponent<Collider2D>();
        return g;
    }

    // The inspector sets private [SerializeField] fields too.
    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
}
