// The board's prefabs as blank placeholder boxes, shared by MainGame and LevelEditor: the eight
// level pieces in the order of their tile codes, the wall and corner pieces, and the effects
// (explosion, aura, colour marker, gizmo line, sentinel waypoint).
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Holds references to every board prefab. MainGame and the editor hand these to the level
/// constructor through BuildConstructor.
/// </summary>
public class Pieces
{
    public GameObject[] levelPieces;
    public GameObject corner1, corner2a, corner2b, wall1, wall2a, wall2b;
    public GameObject explosion, aura, marker, line, wayPoint;

    /// <summary>
    /// Build must run before BuildConstructor, which reads the fields that Make fills.
    /// </summary>
    public static Pieces Build() => new Pieces().Make();

    Pieces Make()
    {
        // The builder sets all the fields as a side effect, and Prefab's return value is ignored
        // here. The effects are made first because Program, Sentinel, Switch and Teleport read
        // explosion, aura, marker, line and wayPoint.
        Engine.Prefab(() =>
        {
            explosion = Go("Explosion");
            explosion.With<ExplosionBehaviour>();
            explosion.With<AudioSource>();
            for (int i = 0; i < 3; i++)
            {
                // The three debris pieces sit at x = -0.2, 0 and 0.2, each at z = -0.3.
                var debris = Go("Debris" + i, explosion.transform, new Vector3(0.2f * i - 0.2f, 0, -0.3f));
                debris.With<Rigidbody>();
                debris.With<MeshRenderer>();
            }
            aura = Go("Aura");
            aura.With<AuraBehaviour>();
            aura.With<MeshRenderer>();
            marker = Go("ColorChangeMarker");
            marker.With<ColorChangeMarkerBehaviour>();
            marker.With<MeshRenderer>();
            line = Go("GizmoLine");
            line.With<LineRendererBehaviour>();
            line.With<LineRenderer>();
            wayPoint = Go("WayPoint");
            // Layer 11 puts the waypoint on the layer that the sentinel floor's wayPointLayerMask
            // selects.
            wayPoint.layer = WayPointLayer;
            wayPoint.With<LineRenderer>();
            Box(wayPoint, new Vector3(0, 0, -0.6f), new Vector3(0.5f, 0.5f, 0.2f), true);
            // Created with no parent and then moved under the waypoint, keeping its local values.
            var number = Label("Number", null, 0, 0, "");
            number.transform.SetParent(wayPoint.transform, false);
            wayPoint.With<SentinelWayPointBehaviour>(w => w.txtNumber = number);

            corner1 = Wall("Corner1"); corner2a = Wall("Corner2a"); corner2b = Wall("Corner2b");
            wall1 = Wall("Wall1"); wall2a = Wall("Wall2a"); wall2b = Wall("Wall2b");

            // Each index is a tile code: 0 Floor, 1 Program, 2 Sentinel, 3 File, 4 Switch, 5
            // Teleport, 6 horizontal laser, 7 vertical laser. The editor's piece buttons send the
            // same numbers.
            levelPieces = new[] { Floor(), Program(), Sentinel(), File(), Switch(), Teleport(), Laser(true), Laser(false) };
            return levelPieces[0];
        });
        return this;
    }

    static GameObject Wall(string name)
    {
        var w = Go(name);
        // Tagged "Wall" on WallLayer with a box 3 units deep. wallLayerMask in the laser tiles
        // selects this layer.
        w.tag = "Wall";
        w.layer = WallLayer;
        Box(w, Vector3.zero, new Vector3(1, 1, 3));
        w.With<MeshRenderer>();
        return w;
    }

    static GameObject Tile(string name)
    {
        var t = Go(name);
        t.layer = FloorLayer;
        // Each tile is a 1x1 box, 0.2 thick, on FloorLayer, which is the layer MainGame's
        // floorLayerMask selects.
        Box(t, Vector3.zero, new Vector3(1, 1, 0.2f));
        t.With<MeshRenderer>();
        return t;
    }

    /// <summary>
    /// Tile adds the MeshRenderer before this runs, so GetComponent&lt;Renderer&gt; finds it for
    /// floorRenderers.
    /// </summary>
    static T Floor<T>(GameObject tile) where T : FloorBehaviour =>
        tile.With<T>(f => f.floorRenderers = new Renderer[] { tile.GetComponent<Renderer>() });

    GameObject Floor()
    {
        var t = Tile("Floor");
        Floor<FloorBehaviour>(t);
        return t;
    }

    /// <summary>A unit standing on its tile: a body smaller than a cell, tagged by its kind.</summary>
    static GameObject Unit(GameObject tile, string kind)
    {
        // The unit sits 0.5 along -z from its tile, as a child of the tile.
        var u = Go(kind, tile.transform, new Vector3(0, 0, -0.5f));
        // The tag is the kind string itself, for example "Program" or "Sentinel".
        u.tag = kind;
        u.With<Rigidbody>();
        Box(u, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
        u.With<MeshRenderer>();
        u.With<AudioSource>();
        u.With<Halo>();
        return u;
    }

    GameObject Program()
    {
        var t = Tile("ProgramFloor");
        var robot = Unit(t, "Program");
        var program = robot.With<ProgramBehaviour>(p =>
        {
            p.explosionPrefab = explosion;
            p.auraPrefab = aura;
            p.ColorChangeMarkerPrefab = marker;
        });
        // Unit already added one AudioSource, so sndCollect refers to this second one.
        program.sndCollect = robot.With<AudioSource>();
        Floor<ProgramFloorBehaviour>(t).program = program;
        return t;
    }

    GameObject Sentinel()
    {
        var t = Tile("SentinelFloor");
        var s = Unit(t, "Sentinel");
        var sentinel = s.With<SentinelBehaviour>(b => { b.explosionPrefab = explosion; b.auraPrefab = aura; });
        // Floor<T> returns the new floor component, and ComponentExtensions.With then sets its
        // extra fields.
        Floor<SentinelFloorBehaviour>(t).With(f =>
        {
            f.sentinel = sentinel;
            f.sentinelWayPointPrefab = wayPoint;
            f.wayPointLayerMask = 1 << WayPointLayer;
        });
        return t;
    }

    GameObject File()
    {
        var t = Tile("FileFloor");
        var icon = Go("FileIcon", t.transform, new Vector3(0, 0, -0.5f));
        icon.With<MeshRenderer>();
        var anim = icon.With<Animator>(a =>
        {
            // The lists run in parallel: state File lasts 1 second and FileCollect lasts 0.5. The
            // bool "collect" is paired with FileCollect.
            a.stateNames.AddRange(new[] { "File", "FileCollect" });
            a.stateLengths.AddRange(new[] { 1f, 0.5f });
            a.boolParams.Add("collect");
            a.boolTargets.Add("FileCollect");
        });
        var doc = Go("Document", t.transform);
        doc.tag = "Document";
        // A trigger box on a separate child tagged "Document", half a unit along -z.
        var col = Box(doc, new Vector3(0, 0, -0.5f), new Vector3(0.4f, 0.4f, 0.4f), true);
        Floor<FileIconBehaviour>(t).With(f => { f.fileIcon = icon.transform; f.fileIconAnim = anim; f.fileIconCollider = col; });
        return t;
    }

    GameObject Switch()
    {
        var t = Tile("SwitchFloor");
        var s = Go("Switch", t.transform);
        Box(s, new Vector3(0, 0, -0.3f), new Vector3(0.6f, 0.6f, 0.4f), true);
        s.With<MeshRenderer>();
        s.With<AudioSource>();
        var sw = s.With<SwitchBehaviour>();
        Floor<SwitchFloorBehaviour>(t).With(f => { f.switchObj = sw; f.lineRendererPrefab = line; });
        return t;
    }

    GameObject Teleport()
    {
        var t = Tile("TeleportFloor");
        t.With<AudioSource>();
        Floor<TeleportBehaviour>(t).lineRendererPrefab = line;
        return t;
    }

    /// <summary>Laser tile: horizontal has laserBegin turned 90° about z (tile code 6).</summary>
    GameObject Laser(bool horizontal)
    {
        var t = Tile(horizontal ? "LaserFloorH" : "LaserFloorV");
        var begin = Go("laserBegin", t.transform);
        begin.tag = "Wall";
        // Only the horizontal laser turns 90° about z. The beams are children of laserBegin, so
        // they turn with it.
        begin.transform.localRotation = Quaternion.Euler(0, 0, horizontal ? 90 : 0);
        Box(begin, Vector3.zero, new Vector3(0.5f, 1, 0.7f), true);
        var end = Go("laserEnd", t.transform);
        var beams = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            beams[i] = Go("Beam" + i, begin.transform);
            beams[i].With<LineRenderer>();
            beams[i].With<Light>();
            beams[i].With<SecurityWallBehaviourAnim>();
        }
        // Two AudioSources on the tile: the first becomes sndPowerOn and the second sndPowerOff.
        var on = t.With<AudioSource>();
        var off = t.With<AudioSource>();
        Floor<SecurityWallBehaviour>(t).With(w =>
        {
            w.laserObjects = beams;
            w.laserBeginObj = begin;
            w.laserEndObj = end;
            // 1 << 9 = 512 selects the wall layer.
            w.wallLayerMask = 1 << WallLayer;
            w.sndPowerOn = on;
            w.sndPowerOff = off;
        });
        return t;
    }

    /// <summary>The level's root with its constructor, as the scenes hold it.</summary>
    public LevelConstructorBehaviour BuildConstructor()
    {
        var level = Go("Level");
        // Made under Level and then detached with worldPositionStays true, so it keeps its world
        // placement.
        var deco = Go("Decorations", level.transform);
        // the decorations sit beside the level's root so that tiles are its only children
        deco.transform.SetParent(null, true);
        return level.With<LevelConstructorBehaviour>(l =>
        {
            l.decorationContainer = deco.transform;
            l.levelPieces = levelPieces;
            l.corner1 = corner1; l.corner2a = corner2a; l.corner2b = corner2b;
            l.wall1 = wall1; l.wall2a = wall2a; l.wall2b = wall2b;
            // The mask selects only the ground plane, layer 8.
            l.layerMask = 1 << GroundLayer;
        });
    }

    /// <summary>A wide plane under the board (not the floor layer) for the camera and editor rays.</summary>
    public static void Ground()
    {
        var g = Go("Ground");
        g.layer = GroundLayer;
        // The box spans z 0.1 to 0.2, just behind the tiles, whose boxes span z -0.1 to 0.1. Its
        // 200x200 face reaches well beyond the board.
        Box(g, new Vector3(0, 0, 0.15f), new Vector3(200, 200, 0.1f));
    }
}

static class ComponentExtensions
{
    /// <summary>
    /// Runs init on a component that already exists and returns it, so calls can be chained after
    /// Floor&lt;T&gt;.
    /// </summary>
    public static T With<T>(this T c, System.Action<T> init) where T : Component { init(c); return c; }
}
