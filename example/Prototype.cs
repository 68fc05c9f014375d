// The start: does the engine's part. It builds the "prototype" scene in code, as the scene file
// would, and plays a frame for each line of standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Prototype
{
    /// <summary>
    /// Plays the scene as a text program; Step returns null for most lines, and Console.Write
    /// prints nothing for null. The loop ends when ReadLine returns null at the end of input.
    /// </summary>
    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;) Console.Write(Step(line));
    }

    public static void Start()
    {
        Engine.Register("prototype", Build);
        // Input is static, so a press left over from an earlier run (as in the tests, which call
        // Start once per test) is cleared before the scene loads.
        Input.Set(null, false);
        // Load requests the scene and ends a frame at once, so Build has run and the objects exist
        // before the first Step.
        Engine.Load("prototype");
    }

    /// <summary>
    /// Handles one line of input: empty, "mouse X Y", "touch X Y" and "retry" play a frame,
    /// "wait N" plays N empty frames, "show" returns what the screen shows.
    /// </summary>
    public static string Step(string line)
    {
        // An empty or all-space line splits into no words, so FirstOrDefault gives null and the
        // case below plays a frame with nothing pressed.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Input is reset on every line, so a press lasts only one frame; a release is simply a
        // line that presses nothing.
        Input.Set(null, false);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "mouse":
            case "touch":
                Input.Set(new Vector3(Number(words[1]), Number(words[2]), 0), words[0] == "touch");
                break;
            case "wait":
                // The bound is parsed again on each pass and compared as a float, so "wait 2.5"
                // plays three frames. Frames here are played with nothing pressed and skip the
                // frame at the end.
                for (int i = 0; i < Number(words[1]); i++) Engine.Frame();
                return null;
            case "retry":
                // Like a press, retry goes on to play one frame below.
                GameSystem.I.LoadScene();
                break;
            case "show":
                // Show and the help text return without playing a frame.
                return Show();
            default:
                return "lines: (empty), mouse X Y, touch X Y, wait N, retry, show\n";
        }
        Engine.Frame();
        return null;
    }

    /// <summary>
    /// The invariant culture makes "1.5" parse the same under any system locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// One line per live object, in order of creation: name, world position with two decimals,
    /// whether it is active, " clear" when its SpriteRenderer colour is fully transparent, and its
    /// quoted text. An object with no SpriteRenderer gives null, which never equals clear.
    /// </summary>
    static string Show() => string.Concat(Engine.Objects.Select(o =>
        $"{o.name} {o.transform.position} {(o.activeSelf ? "active" : "inactive")}"
        + (o.GetComponent<SpriteRenderer>()?.color == Color.clear ? " clear" : "")
        + (o.GetComponent<Text>() is Text t ? $" \"{t.text}\"" : "") + "\n"));

    /// <summary>
    /// Runs at each load of "prototype", including a retry, and every object it makes joins the
    /// live list in the order made.
    /// </summary>
    static void Build()
    {
        var player = Add<Player>("Player", "Player", 0, 0);
        player.gameObject.AddComponent<SpriteRenderer>();
        player.gameObject.AddComponent<Collider2D>();
        // The three HP objects are plain live objects with no components besides a Transform.
        Set(player, "hpList", Enumerable.Range(1, 3).Select(i => new GameObject("HP" + i)).ToList());
        var camera = Add<Camera>("Main Camera", "MainCamera", 0, 0);
        // Parenting makes the camera's world position the player's plus (0, 0, -10), so it follows
        // the player.
        camera.transform.parent = player.transform;
        camera.transform.localPosition = new Vector3(0, 0, -10);
        new GameObject("Ground").transform.localPosition = new Vector3(0, -2, 0);

        var gameSystem = Add<GameSystem>("GameSystem", "Untagged", 0, 0);
        // Prefab takes the object off the live list, so it gets no frames, no collisions and is
        // not shown; only the copies made from it take part.
        Set(gameSystem, "stage1Prefab", Engine.Prefab(new GameObject("Stage1")));
        Set(gameSystem, "stage2Prefab", Engine.Prefab(new GameObject("Stage2")));
        Set(gameSystem, "player", player);
        Set(gameSystem, "debugText", Add<Text>("DebugText", "Untagged", 0, 0));

        var enemy = Add<Enemy>("Enemy", "Enemy", 8, 0);
        enemy.gameObject.AddComponent<SpriteRenderer>();
        enemy.gameObject.AddComponent<Collider2D>();
        var enemyManager = Add<EnemyManager>("EnemyManager", "Untagged", 0, 0);
        Set(enemyManager, "enemyPrefab", Engine.Prefab(enemy.gameObject).GetComponent<Enemy>());
        Set(enemyManager, "enemyCountText", Add<Text>("EnemyCountText", "Untagged", 0, 0));

        var line = Add<Line>("Line", "Untagged", 0, 0);
        line.gameObject.AddComponent<SpriteRenderer>();
        var zyuu = Add<Zyuu>("Zyuu", "Attack", 0, 0);
        // Radius 1, twice the default, makes the burst's trigger cover more than the other
        // colliders here.
        zyuu.gameObject.AddComponent<Collider2D>().radius = 1;
        var animator = zyuu.gameObject.AddComponent<Animator>();
        // The Animator counts its own Updates and sends OnAnimationFinish on the 20th.
        animator.clipFrames = 20;
        animator.functionName = "OnAnimationFinish";
        var sakura = Add<Sakura>("Sakura", "Attack", 0, 0);
        sakura.gameObject.AddComponent<Collider2D>();
        var inputManager = Add<InputManager>("InputManager", "Untagged", 0, 0);
        Set(inputManager, "linePrefab", Engine.Prefab(line.gameObject).GetComponent<Line>());
        Set(inputManager, "text", Add<Text>("InputText", "Untagged", 0, 0));
        Set(inputManager, "zyuuPrefab", Engine.Prefab(zyuu.gameObject));
        Set(inputManager, "zangekiPrefab", Engine.Prefab(sakura.gameObject));
    }

    /// <summary>
    /// With no parent the local position is also the world position.
    /// </summary>
    static T Add<T>(string name, string tag, float x, float y) where T : Component, new()
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.localPosition = new Vector3(x, y, 0);
        return o.AddComponent<T>();
    }

    /// <summary>
    /// Reaches private instance fields declared on the script's own type; a misspelt name makes
    /// GetField return null, and SetValue then throws a NullReferenceException.
    /// </summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
