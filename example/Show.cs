// The host's `show`: the screen as text (active panels, visible texts and button labels, the mixer,
// effects and sounds, the board, the program grid).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Show
{
    /// <summary>
    /// Each helper appends its own lines to one builder in a fixed order: header, canvas details,
    /// settings, custom level, board, program grid. The canvas, board and grid parts are left out
    /// when their objects are missing, but the header and the sounds line are always written.
    /// </summary>
    public static string Screen()
    {
        var sb = new StringBuilder();
        // The step and mode are added only when GameBehaviour.instance exists; Unity's object test
        // also treats a destroyed instance as missing.
        sb.AppendLine($"scene {Engine.currentScene}  time {Time.time:F2}  speed {Time.timeScale}" +
                      (GameBehaviour.instance ? $"  step {GameBehaviour.instance.gameStep} {GameBehaviour.instance.gameMode}" : ""));
        // Only the first Canvas that FindObjectsOfType returns is described.
        var canvas = Object.FindObjectsOfType<Canvas>().FirstOrDefault();
        if (canvas)
        {
            var panels = canvas.transform.Children.Where(t => t.gameObject.activeSelf && t.name.StartsWith("pnl")).Select(t => t.name);
            sb.AppendLine("panels: " + string.Join(", ", panels));
            // Texts in the program grid, in list rows or in pagination are skipped because Rows
            // and Grid report them in their own form; newlines are escaped so each text stays on
            // one output line.
            foreach (var t in canvas.GetComponentsInChildren<Text>().Where(t => !string.IsNullOrEmpty(t.text) && t.name != "Text" && !InGrid(t.transform) && !InRow(t.transform)))
                sb.AppendLine($"  {t.name}: {t.text.Replace("\n", "\\n")}");
            // A button counts only if the first Text found under it has non-empty text; buttons
            // without a label are dropped.
            var labels = canvas.GetComponentsInChildren<Button>().Where(b => !InGrid(b.transform) && !InRow(b.transform))
                .Select(b => (b.name, label: b.GetComponentInChildren<Text>()?.text)).Where(b => !string.IsNullOrEmpty(b.label));
            if (labels.Any()) sb.AppendLine("buttons: " + string.Join(", ", labels.Select(b => $"{b.name} \"{b.label.Replace("\n", "\\n")}\"")));
            Rows(sb, canvas);
        }
        Settings(sb);
        if (GameBehaviour.customLevel != null)
            sb.AppendLine($"custom level: {GameBehaviour.customLevel.title}{(GameBehaviour.customLevel.isSolvable ? " (solvable)" : "")}");
        Board(sb);
        Grid(sb);
        return sb.ToString();
    }

    /// <summary>
    /// Last playCount seen for each source. Being static, it survives between calls, so a source
    /// recorded at 5 and now at 7 is reported as played twice.
    /// </summary>
    static readonly Dictionary<AudioSource, int> heard = new Dictionary<AudioSource, int>();

    /// <summary>The mixer's volumes, the effects that are on, and the sounds played since the last show.</summary>
    static void Settings(StringBuilder sb)
    {
        var gui = GUIBaseBehaviour.instance;
        if (gui && gui.audioMixer != null)
        {
            // GetFloat fails for a parameter the mixer does not expose, which prints "unset";
            // adding 0f turns a negative zero into positive zero.
            string Db(string name) => gui.audioMixer.GetFloat(name, out var v) ? $"{v + 0f:F1} dB" : "unset";
            sb.AppendLine($"mixer: master {Db("MasterVolume")}, music {Db("MusicVolume")}, effects {Db("EffectsVolume")}");
            string On(bool on) => on ? "on" : "off";
            // Counts as off when the second main camera is missing, lacks a component of type T,
            // or has it disabled.
            bool Enabled<T>() where T : Behaviour => gui.mainCamera2 && gui.mainCamera2.GetComponent<T>() is T c && c.enabled;
            // Inactive units are included and units without a Halo dropped; the halo entry appears
            // only if one was found, and reads on if any is enabled.
            var halos = LevelConstructorBehaviour.instance
                ? LevelConstructorBehaviour.instance.GetComponentsInChildren<AnimatedGameObjectBehaviour>(true).Select(a => a.GetComponent<Halo>()).Where(h => h).ToArray() : new Halo[0];
            sb.AppendLine($"effects: TV {On(gui.tvEffect && gui.tvEffect.activeSelf)}, bloom {On(Enabled<UnityStandardAssets.ImageEffects.Bloom>())}, " +
                          $"motion blur {On(Enabled<UnityStandardAssets.ImageEffects.MotionBlur>())}" + (halos.Length > 0 ? $", robots' halo {On(halos.Any(h => h.enabled))}" : ""));
        }
        var objects = Engine.AllObjects();
        var names = new Dictionary<AudioSource, string>();
        // Maps each AudioSource to the name of a public AudioSource field holding it; TryAdd keeps
        // the first field found when two fields hold the same source.
        foreach (var b in objects.SelectMany(g => g.GetComponents<MonoBehaviour>()))
            foreach (var f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(AudioSource)))
                if (f.GetValue(b) is AudioSource a && a) names.TryAdd(a, f.Name);
        var played = new Dictionary<string, int>();
        foreach (var a in objects.SelectMany(g => g.GetComponents<AudioSource>()))
        {
            // A source seen for the first time counts from zero, so all its plays so far are
            // reported.
            int n = a.playCount - heard.GetValueOrDefault(a);
            heard[a] = a.playCount;
            // Sources held by no field fall back to their GameObject name, and sources sharing a
            // name are summed: two "click" sources played once and twice give "click x3".
            var name = names.GetValueOrDefault(a, a.name);
            if (n > 0) played[name] = played.GetValueOrDefault(name) + n;
        }
        var sounds = played.Select(p => p.Key + (p.Value > 1 ? " x" + p.Value : ""));
        sb.AppendLine("sounds since the last show: " + (played.Count > 0 ? string.Join(", ", sounds) : "none"));
    }

    /// <summary>
    /// True when the transform or any ancestor has a name ending in "Item" or is "Pagination".
    /// </summary>
    static bool InRow(Transform t)
    {
        for (; t != null; t = t.parent) if (t.name.EndsWith("Item") || t.name == "Pagination") return true;
        return false;
    }

    /// <summary>The rows of a community list, one line each, and its page buttons.</summary>
    static void Rows(StringBuilder sb, Canvas canvas)
    {
        // One character per rating image: five images with three "star1" sprites first read
        // "***..".
        string Stars(Image[] images) => new string(images.Select(i => i.sprite != null && i.sprite.name == "star1" ? '*' : '.').ToArray());
        string Pic(RawImage i) => i.texture ? "picture" : "no picture";
        foreach (var r in canvas.GetComponentsInChildren<CommunityLevelItemBehaviour>())
            sb.AppendLine($"  level {r.levelId}: {r.txtTitle.text} | {r.txtDescription.text} | {Stars(r.imgRating)} | {r.txtPlays.text} | by {r.txtUserName.text} | {Pic(r.imgThumbnail)}, {Pic(r.imgProfilePicture)}");
        foreach (var r in canvas.GetComponentsInChildren<CommunitySolutionItemBehaviour>())
            sb.AppendLine($"  solution {r.solutionId}: {r.txtTitle.text} | {Stars(r.imgRating)} | {r.txtStateCount.text} | by {r.txtUserName.text} | {Pic(r.imgProfilePicture)}");
        // Slots are numbered from 1 in the order GetComponentsInChildren returns them.
        int slot = 0;
        foreach (var f in canvas.GetComponentsInChildren<Transform>().Where(t => t.name == "FileSelectorItem"))
            sb.AppendLine($"  slot {++slot}: {f.GetComponentInChildren<Text>().text}");
        foreach (var p in canvas.GetComponentsInChildren<Transform>().Where(t => t.name == "Pagination"))
        {
            // The first child is skipped along with inactive ones; a child whose Image red is
            // below 0.9 prints plain, any other in brackets, so pages 1, 2, 3 with only the second
            // bright read "1 [2] 3".
            var pages = p.Children.Skip(1).Where(c => c.gameObject.activeSelf).Select(c => c.GetComponent<Image>() is Image i && i.color.r < 0.9f
                ? c.GetComponentInChildren<Text>().text : "[" + c.GetComponentInChildren<Text>().text + "]");
            if (pages.Any()) sb.AppendLine("  pages: " + string.Join(" ", pages.Select(x => x == "[...]" ? "..." : x)));
        }
    }

    static bool InGrid(Transform t)
    {
        for (; t != null; t = t.parent) if (t.name == "ProgramGrid") return true;
        return false;
    }

    /// <summary>
    /// Indexed directly by FloorBehaviour.TileType, so TileType must lie between 0 and 7.
    /// </summary>
    static readonly string kinds = ".PSFWT=|";

    static void Board(StringBuilder sb)
    {
        var level = LevelConstructorBehaviour.instance;
        // Returning on an empty board also keeps Min and Max below from throwing on an empty key
        // set.
        if (!level || level.plansza.Count == 0) return;
        var cells = level.plansza;
        // Bounds are widened by one cell on every side so walls just outside the floor show; floor
        // x from 0 to 4 gives columns -1 to 5.
        int x0 = cells.Keys.Min(k => k.x) - 1, x1 = cells.Keys.Max(k => k.x) + 1;
        int y0 = cells.Keys.Min(k => k.y) - 1, y1 = cells.Keys.Max(k => k.y) + 1;
        var units = new Dictionary<(int, int), char>();
        foreach (var p in level.GetComponentsInChildren<ProgramBehaviour>())
            units[(Mathf.RoundToInt(p.transform.position.x), Mathf.RoundToInt(p.transform.position.y))] = (char)('0' + p.programNumber);
        // Written after robots, so a cell holding both shows X.
        foreach (var s in level.GetComponentsInChildren<SentinelBehaviour>())
            units[(Mathf.RoundToInt(s.transform.position.x), Mathf.RoundToInt(s.transform.position.y))] = 'X';
        var walls = Object.FindObjectsOfType<BoxCollider>().Where(c => c.CompareTag("Wall") && c.name != "laserBegin")
            .Select(c => (Mathf.RoundToInt(c.transform.position.x), Mathf.RoundToInt(c.transform.position.y))).ToHashSet();
        sb.AppendLine("board (kind, colour; robots by program number, X sentinel, # wall; y up):");
        // Rows run from the largest y down so up on the board is up in the text.
        for (int y = y1; y >= y0; y--)
        {
            sb.Append($"{y,4} ");
            for (int x = x0; x <= x1; x++)
            {
                if (cells.TryGetValue(new IntPair(x, y), out var tile))
                {
                    var f = tile.GetComponent<FloorBehaviour>();
                    char kind = kinds[f.TileType];
                    if (f is SecurityWallBehaviour laser && !laser.state) kind = '-';
                    if (f is SwitchFloorBehaviour sw && sw.switchObj.state) kind = 'w';
                    if (f is FileIconBehaviour file && !file.fileIcon.gameObject.activeSelf) kind = 'f';
                    // Each cell takes three characters: kind, then the unit on it or else the
                    // colour digit, then a space; empty cells print the same width so columns stay
                    // aligned.
                    sb.Append(kind).Append(units.TryGetValue((x, y), out var u) ? u : (char)('0' + f.Color)).Append(' ');
                }
                else sb.Append(walls.Contains((x, y)) ? "## " : "   ");
            }
            sb.AppendLine();
        }
        // Inactive robots are included so dead ones are listed too.
        foreach (var p in level.GetComponentsInChildren<ProgramBehaviour>(true))
            sb.AppendLine($"  robot {p.programNumber} at {Cell(p.transform.position)} {(p.gameObject.activeSelf ? "alive" : "dead")}");
        foreach (var s in level.GetComponentsInChildren<SentinelBehaviour>(true))
            sb.AppendLine($"  sentinel at {Cell(s.transform.position)} {(s.gameObject.activeSelf ? "alive" : "dead")}" +
                          (s.wayPoints.Count > 0 ? " waypoints " + string.Join(" ", s.wayPoints.Select(w => Cell(w))) : ""));
        // Active icon with collider on is present, active icon with collider off is collecting,
        // inactive icon is collected.
        foreach (var f in level.GetComponentsInChildren<FileIconBehaviour>())
            sb.AppendLine($"  file at {Cell(f.transform.position)} {(f.fileIcon.gameObject.activeSelf ? (f.fileIconCollider.enabled ? "present" : "collecting") : "collected")}");
        foreach (var w in level.GetComponentsInChildren<SwitchFloorBehaviour>())
            sb.AppendLine($"  switch at {Cell(w.transform.position)} {w.switchMode} {(w.switchObj.state ? "on" : "off")}" +
                          string.Concat(w.switchObj.securityWalls.Select(l => " laser" + Cell(l.transform.position))) +
                          string.Concat(w.switchObj.otherSwitches.Select(o => " switch" + Cell(o.transform.position))));
        foreach (var l in level.GetComponentsInChildren<SecurityWallBehaviour>())
            sb.AppendLine($"  laser at {Cell(l.transform.position)} {(l.state ? "on" : "off")}");
        foreach (var t in level.GetComponentsInChildren<TeleportBehaviour>())
            sb.AppendLine($"  teleport at {Cell(t.transform.position)} to {(t.destination ? Cell(t.destination.position) : "nowhere")}");
    }

    /// <summary>
    /// Rounds x and y and drops z, so (2.4, -0.6, 5) gives "(2,-1)".
    /// </summary>
    static string Cell(Vector3 p) => $"({Mathf.RoundToInt(p.x)},{Mathf.RoundToInt(p.y)})";

    static void Grid(StringBuilder sb)
    {
        var gui = GUIBehaviour.instance;
        if (!gui || !gui.programGridObj) return;
        var cam = gui.GetComponent<Camera>();
        sb.AppendLine($"view: centre {Cell(gui.cameraCenter.position)} camera at {gui.mainCamera.transform.localPosition}");
        if (gui.currentQuickGuidePage >= 0)
        {
            var page = gui.QuickGuidePages[gui.currentQuickGuidePage];
            var hand = gui.quickguideHand;
            // Reads the hand's non-public Vector3 field of that name by reflection and projects it
            // to screen pixels.
            string Hint(string field) { var v = (Vector3)typeof(QuickGuideHandBehaviour).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hand); var p = cam.WorldToScreenPoint(v); return $"{p.x:F0},{p.y:F0}"; }
            sb.AppendLine($"tutorial page {gui.currentQuickGuidePage} of {gui.QuickGuidePages.Length}: {page.type}" + (page.btn ? " " + page.btn.name : "") +
                          (hand.gameObject.activeSelf ? $", hand from {Hint("from")} to {Hint("to")}" : ""));
        }
        // Grid states come first, then other scene states are appended once; link lines reuse
        // these indices through IndexOf, which gives -1 for a target not in the list.
        var states = gui.programGridObj.GetComponentsInChildren<StateBehaviour>().ToList();
        foreach (var s in Object.FindObjectsOfType<StateBehaviour>()) if (!states.Contains(s)) states.Add(s);
        sb.AppendLine($"program ({gui.guiMode}):");
        for (int i = 0; i < states.Count; i++)
        {
            var s = states[i];
            var screen = cam.WorldToScreenPoint(s.transform.position);
            // Start states show their program number; others the direction of positionChange.
            string kind = s is StartStateBehaviour st ? "start " + st.programNumber : Move(s.positionChange);
            var robots = s.GetComponentsInChildren<ProgramPositionBehaviour>().Select(p => p.programNumber).ToArray();
            sb.AppendLine($"  state {i} {kind} at {s.transform.localPosition.x:F0},{s.transform.localPosition.y:F0} screen {screen.x:F0},{screen.y:F0}" +
                          (gui.state == s ? " selected" : "") + (robots.Length > 0 ? " robots " + string.Join(",", robots) : ""));
            // Ordered by key so the output stays stable between calls.
            foreach (var kv in s.transforms.OrderBy(k => k.Key))
            {
                var b = kv.Value.bezier;
                // The handle is the link's first child, which BezierCurveBehaviour.redraw places
                // at the control point.
                var handle = cam.WorldToScreenPoint(b.transform.GetChild(0).position);
                sb.AppendLine($"    link colour {kv.Key} -> {kv.Value.colorTo} to state {states.IndexOf(kv.Value.destination)}" +
                              $" handle screen {handle.x:F0},{handle.y:F0}" + (gui.bezier == b ? " selected" : ""));
            }
        }
    }

    /// <summary>
    /// Vertical movement wins, so (1, 1) reads "up" and (0, 0) reads "stay".
    /// </summary>
    static string Move(Vector2 v) => v.y > 0 ? "up" : v.y < 0 ? "down" : v.x < 0 ? "left" : v.x > 0 ? "right" : "stay";
}
