// The host's commands: scene, play, wait, click, key, call, show, prefs, quit (and the touch
// gestures tap, drag, pinch, twist), each run against the engine stand-in's current scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns text commands into scene loads, frames, input and reflective calls. Program.cs prints
/// every exception thrown here and continues, including unknown commands and missing arguments.
/// </summary>
public static class Host
{
    public static readonly string FirstScene = "Splash";

    /// <summary>
    /// Sets the invariant culture, resets the engine, registers the scenes and then loads one, so
    /// the scene names exist before LoadScene. With a null scene it loads FirstScene, "Splash".
    /// </summary>
    public static void Start(string scene = null)
    {
        // LANG only tells the game its language; numbers keep one format
        CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(scene ?? FirstScene);
    }

    /// <summary>
    /// The first space-separated word is the command and the rest are its arguments. A command
    /// missing an argument throws IndexOutOfRangeException from args[0].
    /// </summary>
    public static void Run(string line)
    {
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var args = parts.Skip(1).ToArray();
        switch (parts[0])
        {
            case "scene": Engine.LoadScene(args[0]); break;
            case "play": Play(args); break;
            case "wait": Engine.RunSeconds(Num(args[0])); break;
            // After the press, one more frame runs so that the handler's effects become visible to
            // the next command.
            case "click": Click(args[0], args.Skip(1).FirstOrDefault()); Engine.Frame(); break;
            // The key name is matched case-insensitively, so "key escape" presses KeyCode.Escape.
            case "key": Input.PressKey(Enum.Parse<KeyCode>(args[0], true)); Engine.Frame(); break;
            case "call": Console.WriteLine(Call(args[0], args.Skip(1).ToArray())); Engine.Frame(); break;
            case "show": Console.Write(Show.Screen()); break;
            case "prefs": foreach (var kv in PlayerPrefs.All()) Console.WriteLine($"{kv.Key} = {kv.Value}"); break;
            // Tap passes the same point twice with zero moves, giving a Began frame, an Ended
            // frame and a trailing frame.
            case "tap": Touches(Point(args[0]), Point(args[0]), 0); break;
            case "drag": Touches(Point(args[0]), Point(args[1]), 10); break;
            // Each finger starts 100 px from the centre and ends at 100 times the factor. For
            // example, "pinch 500,300 0.5" ends with the fingers 50 px from (500,300).
            case "pinch": Fingers(Point(args[0]), 100, 100 * Num(args[1]), 0, 0); break;
            // The radius stays at 100 while the fingers' angle turns from 0 to the given number of
            // degrees.
            case "twist": Fingers(Point(args[0]), 100, 100, 0, Num(args[1])); break;
            case "quit": Application.Quit(); break;
            default: throw new ArgumentException("unknown command " + parts[0]);
        }
    }

    /// <summary>An object's centre on screen, a board cell (tile:x,y) or pixels (x,y).</summary>
    public static Vector2 Point(string target)
    {
        // "tile:3,4" maps the world point (3,4,0) through Camera.main to pixels.
        if (target.StartsWith("tile:"))
        {
            var c = target.Substring(5).Split(',');
            return Camera.main.WorldToScreenPoint(new Vector3(Num(c[0]), Num(c[1]), 0));
        }
        var xy = target.Split(',');
        // The pixel form needs exactly two comma parts with a numeric first part. "btnPlay" fails
        // this test and falls through to Find. "10,abc" passes it, and then Num throws on "abc".
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
            return new Vector2(x, Num(xy[1]));
        var go = Find(target);
        var canvas = go.GetComponentInParent<Canvas>();
        // For a RectTransform, rect.x and rect.y give its lower-left corner relative to the pivot,
        // so adding half the size gives the rectangle's centre in local space, which is then moved
        // to world space. Any other transform uses its position.
        var centre = go.transform is RectTransform rt ? rt.TransformPoint(new Vector3(rt.rect.x + rt.rect.width / 2, rt.rect.y + rt.rect.height / 2)) : go.transform.position;
        // UI objects are projected through their canvas's worldCamera, which is the GUI camera
        // here. When no canvas is found, Camera.main is used.
        return (canvas ? canvas.worldCamera : Camera.main).WorldToScreenPoint(centre);
    }

    /// <summary>
    /// Sets the touches for exactly one engine frame.
    /// </summary>
    static void Frame(params Touch[] touches)
    {
        Input.SetTouches(touches);
        Engine.Frame();
    }

    static Touch T(int id, Vector2 p, TouchPhase phase) => new Touch { fingerId = id, position = p, phase = phase };

    /// <summary>One finger down at a, moved to b over the given frames, lifted at b.</summary>
    public static void Touches(Vector2 a, Vector2 b, int moves)
    {
        Frame(T(0, a, TouchPhase.Began));
        // Step i places the finger at the fraction i / moves of the way from a to b. For example,
        // a = (0,0), b = (100,0) and 10 moves give x = 10, 20, … 100. With 0 moves the loop is
        // skipped, so no division happens.
        for (int i = 1; i <= moves; i++) Frame(T(0, a + (b - a) * (i / (float)moves), TouchPhase.Moved));
        Frame(T(0, b, TouchPhase.Ended));
        Engine.Frame();
    }

    /// <summary>Two fingers about a centre: their distance goes from r0 to r1, their angle turns by degrees.</summary>
    public static void Fingers(Vector2 centre, float r0, float r1, float from, float degrees)
    {
        // Places two fingers on opposite sides of the centre, each r from it along the angle deg.
        // With r = 100, deg = 0 and centre (500,300), they sit at (400,300) and (600,300).
        Touch[] At(float r, float deg, TouchPhase phase)
        {
            var d = new Vector2(Mathf.Cos(deg * Mathf.Deg2Rad), Mathf.Sin(deg * Mathf.Deg2Rad)) * r;
            return new[] { T(0, centre - d, phase), T(1, centre + d, phase) };
        }
        Frame(At(r0, from, TouchPhase.Began));
        // Linearly interpolates the radius and the angle over ten Moved frames.
        for (int i = 1; i <= 10; i++) Frame(At(r0 + (r1 - r0) * i / 10f, from + degrees * i / 10f, TouchPhase.Moved));
        Frame(At(r1, from + degrees, TouchPhase.Ended));
        Engine.Frame();
    }

    /// <summary>
    /// Parses with the invariant culture, so "0.5" parses the same whatever LANG is.
    /// </summary>
    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>play CHAPTER LEVEL as a level menu would, or play test as the editor's test button.</summary>
    public static void Play(string[] args)
    {
        // Serializes the level currently held by the editor's constructor, so that level must be
        // built in the editor scene before "play test".
        if (args[0] == "test")
        {
            var level = LevelConstructorBehaviour.instance.SerializeLevel();
            // customLevel is created only when it is null, with an empty solution. An existing
            // customLevel keeps its solution and only gets the new level and title.
            GameBehaviour.customLevel ??= new GameBehaviour.Level { solution = string.Empty };
            GameBehaviour.customLevel.level = level;
            GameBehaviour.customLevel.title = LevelEditorGUIBehaviour.instance.levelName;
            GameBehaviour.gameLevelMode = GameBehaviour.GameLevelMode.LevelEditorTest;
        }
        else
        {
            GameBehaviour.gameLevelMode = GameBehaviour.GameLevelMode.BuiltinLevel;
            // Parsed with int.Parse, so a non-numeric chapter or level throws FormatException.
            GameBehaviour.currentChapterIndex = int.Parse(args[0]);
            GameBehaviour.currentLevelIndex = int.Parse(args[1]);
        }
        // The static mode and indices are set before MainGame loads.
        Engine.LoadScene("MainGame");
    }

    /// <summary>The active object of that name; NAME#N is the Nth of them in hierarchy order.</summary>
    public static GameObject Find(string name)
    {
        // "btnPlay#2" finds the second active btnPlay. Since hash must be greater than 0, a name
        // that starts with '#' is not split. A failed TryParse leaves n = 0, so Skip(-1) skips
        // nothing and the full name is searched.
        int n = 1, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
        // Walks every root object and all its descendants in GetComponentsInChildren order. It
        // keeps only exact name matches that are active in the hierarchy.
        var found = Engine.AllObjects().Where(g => g.transform.parent == null)
            .SelectMany(g => g.GetComponentsInChildren<Transform>()).Where(t => t.name == name && t.gameObject.activeInHierarchy).Skip(n - 1).FirstOrDefault();
        // The Unity object bool test picks between the match and an ArgumentException.
        return found ? found.gameObject : throw new ArgumentException("no active object " + name);
    }

    /// <summary>Presses a button, or moves a slider to the value given.</summary>
    public static void Click(string name, string value = null)
    {
        // Checks in this order: a slider with a value, then an input field, then a button. A
        // slider clicked with no value falls through and throws unless the same object also has a
        // Button. Each check runs Find again.
        var slider = Find(name).GetComponent<Slider>();
        if (slider != null && value != null) { slider.value = Num(value); return; }
        var field = Find(name).GetComponent<InputField>();
        // Spaces split commands, so "\s" stands for a space and "\n" for a newline. For example,
        // "click fldValue my\slevel" sets the text to "my level".
        if (field != null) { field.text = Unescape(value ?? ""); return; }
        var b = Find(name).GetComponent<Button>() ?? throw new ArgumentException(name + " is no button");
        // When Press reports false, the failure is printed instead of thrown, and the command
        // continues.
        if (!b.Press()) Console.WriteLine(name + " is not interactable");
    }

    /// <summary>call OBJECT.Method [args]: a public method of a component on that object.</summary>
    public static string Call(string target, string[] args)
    {
        // The last dot splits off the method, so "A.B.Run" looks for the object "A.B". A target
        // with no dot gives -1, and Substring then throws.
        int dot = target.LastIndexOf('.');
        var go = Find(target.Substring(0, dot));
        var name = target.Substring(dot + 1);
        foreach (var c in go.GetComponents<Component>())
        {
            // Takes the first method with that name that accepts the given number of arguments: at
            // most as many required parameters as arguments, and at least as many parameters in
            // total. Components are tried in GetComponents order.
            var m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Count(p => !p.IsOptional) <= args.Length && x.GetParameters().Length >= args.Length);
            if (m == null) continue;
            var ps = m.GetParameters();
            // Arguments fill the parameters in order. Any parameter left over takes its declared
            // default value.
            var values = ps.Select((p, i) => i < args.Length ? Convert(Unescape(args[i]), p.ParameterType) : p.DefaultValue).ToArray();
            var result = m.Invoke(c, values);
            // An IEnumerator result is started as a coroutine on that MonoBehaviour instead of
            // being printed.
            if (result is IEnumerator e && c is MonoBehaviour mb) { mb.StartCoroutine(e); return "(started)"; }
            // Void methods report "(done)". A null result prints "null".
            return m.ReturnType == typeof(void) ? "(done)" : (result?.ToString() ?? "null");
        }
        throw new ArgumentException($"no method {name} on {go.name}");
    }

    static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\s", " ");
    /// <summary>
    /// Enums are parsed by name with a case-sensitive Enum.Parse. Every other type goes through
    /// Convert.ChangeType with the invariant culture.
    /// </summary>
    static object Convert(string s, Type t) =>
        t.IsEnum ? Enum.Parse(t, s) : System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
}
