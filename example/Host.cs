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

public static class Host
{
    public static readonly string FirstScene = "MainGame";

    public static void Start(string scene = null)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(scene ?? FirstScene);
    }

    public static void Run(string line)
    {
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var args = parts.Skip(1).ToArray();
        switch (parts[0])
        {
            case "scene": Engine.LoadScene(args[0]); break;
            case "play": Play(args); break;
            case "wait": Engine.RunSeconds(Num(args[0])); break;
            case "click": Click(args[0], args.Skip(1).FirstOrDefault()); Engine.Frame(); break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(args[0], true)); Engine.Frame(); break;
            case "call": Console.WriteLine(Call(args[0], args.Skip(1).ToArray())); Engine.Frame(); break;
            case "show": Console.Write(Show.Screen()); break;
            case "prefs": foreach (var kv in PlayerPrefs.All()) Console.WriteLine($"{kv.Key} = {kv.Value}"); break;
            case "quit": Application.Quit(); break;
            default: throw new ArgumentException("unknown command " + parts[0]);
        }
    }

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>play CHAPTER LEVEL as a level menu would, or play test as the editor's test button.</summary>
    public static void Play(string[] args)
    {
        if (args[0] == "test")
        {
            var level = LevelConstructorBehaviour.instance.SerializeLevel();
            GameBehaviour.customLevel ??= new GameBehaviour.Level { solution = string.Empty };
            GameBehaviour.customLevel.level = level;
            GameBehaviour.customLevel.title = LevelEditorGUIBehaviour.instance.levelName;
            GameBehaviour.gameLevelMode = GameBehaviour.GameLevelMode.LevelEditorTest;
        }
        else
        {
            GameBehaviour.gameLevelMode = GameBehaviour.GameLevelMode.BuiltinLevel;
            GameBehaviour.currentChapterIndex = int.Parse(args[0]);
            GameBehaviour.currentLevelIndex = int.Parse(args[1]);
        }
        Engine.LoadScene("MainGame");
    }

    public static GameObject Find(string name) =>
        GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>Presses a button, or moves a slider to the value given.</summary>
    public static void Click(string name, string value = null)
    {
        var slider = Find(name).GetComponent<Slider>();
        if (slider != null && value != null) { slider.value = Num(value); return; }
        var b = Find(name).GetComponent<Button>() ?? throw new ArgumentException(name + " is no button");
        if (!b.Press()) Console.WriteLine(name + " is not interactable");
    }

    /// <summary>call OBJECT.Method [args]: a public method of a component on that object.</summary>
    public static string Call(string target, string[] args)
    {
        int dot = target.LastIndexOf('.');
        var go = Find(target.Substring(0, dot));
        var name = target.Substring(dot + 1);
        foreach (var c in go.GetComponents<Component>())
        {
            var m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Count(p => !p.IsOptional) <= args.Length && x.GetParameters().Length >= args.Length);
            if (m == null) continue;
            var ps = m.GetParameters();
            var values = ps.Select((p, i) => i < args.Length ? Convert(Unescape(args[i]), p.ParameterType) : p.DefaultValue).ToArray();
            var result = m.Invoke(c, values);
            if (result is IEnumerator e && c is MonoBehaviour mb) { mb.StartCoroutine(e); return "(started)"; }
            return m.ReturnType == typeof(void) ? "(done)" : (result?.ToString() ?? "null");
        }
        throw new ArgumentException($"no method {name} on {go.name}");
    }

    static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\s", " ");
    static object Convert(string s, Type t) =>
        t.IsEnum ? Enum.Parse(t, s) : System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
}
