/*
 * Writes little-endian binary with BinaryWriter and returns it as base64, in the layouts that the
 * tests' round trips check against the game. Level writes a version, a tile count, every tile's
 * position and type, and then every tile's extra bytes in the same order, so the reader can match
 * data blocks to headers by position. Solution writes two base64 parts joined by a newline: one
 * with state positions and painted tiles, and one with the state graph, walked depth first from
 * each start state. Open hands the texts to MainGame the way the editor's test mode does, and At,
 * Robots and Cell query the board that was built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Writes level text and solution text in the game's formats, for levels made in tests.</summary>
public static class Levels
{
    /// <summary>
    /// Type codes: 0 floor, 1 robot, 2 sentinel, 3 file, 4 switch, 5 teleport, 6 horizontal laser,
    /// 7 vertical laser. data holds that tile's extra bytes.
    /// </summary>
    public record Tile(int x, int y, int type, byte[] data);

    /// <summary>
    /// Flush pushes the writer's bytes into the stream before ToArray copies them out.
    /// </summary>
    static byte[] Bytes(Action<BinaryWriter> write)
    {
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        write(w);
        w.Flush();
        return ms.ToArray();
    }

    public static Tile Floor(int x, int y) => new(x, y, 0, new byte[0]);
    /// <summary>
    /// One byte for the program number, so values above 255 wrap.
    /// </summary>
    public static Tile Robot(int x, int y, int program = 1) => new(x, y, 1, new[] { (byte)program });
    public static Tile File(int x, int y) => new(x, y, 3, new byte[0]);
    /// <summary>
    /// The destination cell as two shorts. The tests pass the cell itself, e.g. Teleport(0, 1, 3,
    /// 3) sends a robot to (3, 3).
    /// </summary>
    public static Tile Teleport(int x, int y, int dx, int dy) => new(x, y, 5, Bytes(w => { w.Write((short)dx); w.Write((short)dy); }));
    public static Tile Laser(int x, int y, bool horizontal, bool on = true) => new(x, y, horizontal ? 6 : 7, new[] { (byte)(on ? 1 : 0) });
    /// <summary>
    /// A ushort count, then each waypoint as two shorts.
    /// </summary>
    public static Tile Sentinel(int x, int y, params (int x, int y)[] wayPoints) => new(x, y, 2, Bytes(w =>
    {
        w.Write((ushort)wayPoints.Length);
        foreach (var p in wayPoints) { w.Write((short)p.x); w.Write((short)p.y); }
    }));
    /// <summary>
    /// On byte, mode byte, then the linked lasers and the linked switches, each as a ushort count
    /// followed by short pairs. A null switch list is written as a count of 0.
    /// </summary>
    public static Tile Switch(int x, int y, SwitchBehaviour.SwitchMode mode, (int x, int y)[] lasers, (int x, int y)[] switches = null, bool on = false) =>
        new(x, y, 4, Bytes(w =>
        {
            w.Write((byte)(on ? 1 : 0));
            w.Write((byte)mode);
            w.Write((ushort)lasers.Length);
            foreach (var p in lasers) { w.Write((short)p.x); w.Write((short)p.y); }
            switches ??= new (int, int)[0];
            w.Write((ushort)switches.Length);
            foreach (var p in switches) { w.Write((short)p.x); w.Write((short)p.y); }
        }));

    /// <summary>
    /// Version 1 and a uint count come first. Tiles without data add nothing, so Level(Floor(0, 0))
    /// is 2 + 4 + 5 = 11 bytes.
    /// </summary>
    public static string Level(params Tile[] tiles) => Convert.ToBase64String(Bytes(w =>
    {
        w.Write((ushort)1);
        w.Write((uint)tiles.Length);
        foreach (var t in tiles) { w.Write((short)t.x); w.Write((short)t.y); w.Write((byte)t.type); }
        foreach (var t in tiles) w.Write(t.data);
    }));

    /// <summary>A program: state kinds (255 start, 0 up, 1 down, 2 left, 3 right, 4 stay; the start's
    /// program number after it) and links (from, colour, to, colour to), plus painted tiles.</summary>
    public static string Solution(int[] kinds, (int from, int color, int to, int colorTo)[] links, params (int x, int y, int c)[] painted)
    {
        // d holds the first part: a leading 3, a position per state and per link, then the painted
        // tiles. h holds the graph. done keeps states in the order they were written, and their
        // one-based indexes in that list are what links refer to.
        var data = new MemoryStream(); var d = new BinaryWriter(data);
        var hash = new MemoryStream(); var h = new BinaryWriter(hash);
        var done = new List<int>();
        d.Write((ushort)3);
        void Write(int i)
        {
            // States are placed 100 apart along x from -300, and each written link gets the
            // position (0, 50).
            d.Write((short)(-300 + 100 * i)); d.Write((short)0);
            h.Write((byte)(kinds[i] >= 255 ? 255 : kinds[i]));
            // A start is written as 255 followed by its program number, which is kinds[i] - 254,
            // so 255 gives program 1 and 256 gives program 2.
            if (kinds[i] >= 255) h.Write((byte)(kinds[i] - 254));
            done.Add(i);
            // Four colour slots per state. An empty slot is ushort 0. Otherwise the slot holds the
            // one-based index of the target, and a target seen for the first time is written in
            // full right there, before the link's colorTo byte.
            for (int slot = 0; slot < 4; slot++)
            {
                var l = links.FirstOrDefault(k => k.from == i && k.color == slot);
                if (l == default) { h.Write((ushort)0); continue; }
                if (done.Contains(l.to)) h.Write((ushort)(done.IndexOf(l.to) + 1));
                else { h.Write((ushort)(done.Count + 1)); Write(l.to); }
                d.Write((short)0); d.Write((short)50);
                h.Write((byte)l.colorTo);
            }
        }
        // Starts not yet reached are written at the top level, each after its own index, and a
        // final 0 closes the list.
        for (int i = 0; i < kinds.Length; i++)
            if (kinds[i] >= 255 && !done.Contains(i)) { h.Write((ushort)(done.Count + 1)); Write(i); }
        h.Write((ushort)0);
        d.Write((uint)painted.Length);
        foreach (var p in painted) { d.Write((short)p.x); d.Write((short)p.y); d.Write((byte)p.c); }
        d.Flush(); h.Flush();
        return Convert.ToBase64String(data.ToArray()) + "\n" + Convert.ToBase64String(hash.ToArray());
    }

    /// <summary>Program 1 moving the one way for ever (0 up, 1 down, 2 left, 3 right, 4 stay).</summary>
    public static string Always(int move) => Solution(new[] { 255, move }, new[] { (0, 0, 1, 0), (1, 0, 1, 0) });

    /// <summary>Opens the level in MainGame as the editor's test does, with the program loaded.</summary>
    public static void Open(string level, string solution)
    {
        // LevelEditorTest mode makes MainGame play customLevel instead of a built-in level. The
        // 0.1 s run lets the scene build the board and load the program.
        GameBehaviour.customLevel = new GameBehaviour.Level { title = "Test", level = level, solution = solution };
        GameBehaviour.gameLevelMode = GameBehaviour.GameLevelMode.LevelEditorTest;
        Engine.LoadScene("MainGame");
        Engine.RunSeconds(0.1f);
    }

    public static ProgramBehaviour[] Robots() => LevelConstructorBehaviour.instance.GetComponentsInChildren<ProgramBehaviour>(true);
    /// <summary>
    /// Includes inactive objects so dead robots can still be found. A cell without a tile throws
    /// KeyNotFoundException.
    /// </summary>
    public static T At<T>(int x, int y) => LevelConstructorBehaviour.instance.plansza[new IntPair(x, y)].GetComponentInChildren<T>(true);
    /// <summary>
    /// Grid cells are one unit apart, so rounding the world position gives the cell.
    /// </summary>
    public static Vector2 Cell(Component c) => new Vector2(Mathf.Round(c.transform.position.x), Mathf.Round(c.transform.position.y));
}
