/*
 * Keeps the level as a dictionary from integer grid cells to tile objects, and builds everything
 * else from that dictionary. Wall and corner decorations are rebuilt around each tile edge that
 * borders an empty cell. The level is also converted to and from a Base64 string. The binary form
 * holds a ushort version, a uint tile count, x, y and type for each tile, and then a second pass
 * where each tile writes its own data. Loading clears the grid, recreates tiles from levelPieces
 * by type index, lets the enabled FloorBehaviour children read their data, rebuilds decorations
 * and defers setupAllTiles.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

/// <summary>
/// Grid cell key. As a struct it compares by its x and y fields, so a newly built pair finds the
/// same dictionary entry.
/// </summary>
public struct IntPair
{
	public int x;
	public int y;

	public IntPair(int x, int y)
	{
		this.x = x;
		this.y = y;
	}
}


public class LevelConstructorBehaviour : MonoBehaviour 
{
    private const ushort VERSION = 1;
    public Dictionary<IntPair, GameObject> plansza = new Dictionary<IntPair, GameObject>();
    public static LevelConstructorBehaviour instance = null;
    public GameObject corner1;
    public GameObject corner2a;
    public GameObject corner2b;
    public GameObject wall1;
    public GameObject wall2a;
    public GameObject wall2b;
	public Transform decorationContainer;
    public GameObject[] levelPieces = null;
    public int activePiece = 0;
    public LayerMask layerMask;
    public AnimatedGameObjectBehaviour[] animatedGameObjects;


    private Quaternion ROT0 = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    private Quaternion ROT90 = Quaternion.Euler(0.0f, 0.0f, 0.0f+90.0f);
    private Quaternion ROT180 = Quaternion.Euler(0.0f, 0.0f, 0.0f+90.0f+90.0f);
    private Quaternion ROT270 = Quaternion.Euler(0.0f, 0.0f, 0.0f+90.0f+90.0f+90.0f);

    private void Start()
    {
        instance = this;
    }

	void InstantiateDeco(GameObject what, Vector3 pos, Quaternion rot)
	{
		GameObject tmp = Instantiate(what);
		tmp.transform.parent = decorationContainer;
		tmp.transform.localPosition = pos;
		tmp.transform.rotation = rot;
	}

	/// <summary>
	/// Places the pieces for one empty cell beside a tile. left and right tell whether the tile has
	/// neighbours along that edge; upleft and upright tell whether the diagonal cells beyond them
	/// are filled. A lone tile gets corner2a and corner2b on every side. A tile with both side
	/// neighbours and neither diagonal gets a single wall1.
	/// </summary>
	void GenerateDecorationsForOneTile(bool left, bool right, bool upleft, bool upright, Vector3 newpos, Quaternion rot)
	{
		if(left && right)
		{
			if(!upleft && !upright)
			{ // wall1
				InstantiateDeco(wall1, newpos, rot);
			} else {
				InstantiateDeco(upleft ? corner1 : wall2a, newpos, rot);
				if(!upright)
					InstantiateDeco(upright ? corner1 : wall2b, newpos, upright ? rot*ROT90 : rot);
			}
		} else {
			if(left && upleft)
			{
				InstantiateDeco(corner1, newpos, rot);
			} else {
				InstantiateDeco(left ? wall2a : corner2a, newpos, rot);
			}

			// When the right neighbour and its diagonal are both filled, nothing is placed for the
			// right half.
			if(right && upright)
			{
				
			} else {
				InstantiateDeco(right ? wall2b : corner2b, newpos, rot);
			}
		}
	}

	public void GenerateAllDecorations()
	{
		if(decorationContainer == null)
			return;

		// Destroy takes effect at the end of the frame, so childCount stays fixed while this loop
		// indexes the children.
		for(int i=0; i<decorationContainer.childCount; i++)
		{
			DestroyObject(decorationContainer.GetChild(i).gameObject);
		}

		foreach (KeyValuePair<IntPair, GameObject> o in plansza)
        {
			IntPair pos = o.Key;
			bool NN = plansza.ContainsKey(new IntPair(pos.x, pos.y + 1));
			bool NW = plansza.ContainsKey(new IntPair(pos.x - 1, pos.y + 1));
			bool NE = plansza.ContainsKey(new IntPair(pos.x + 1, pos.y + 1));
			bool SS = plansza.ContainsKey(new IntPair(pos.x, pos.y - 1));
			bool SW = plansza.ContainsKey(new IntPair(pos.x - 1, pos.y - 1));
			bool SE = plansza.ContainsKey(new IntPair(pos.x + 1, pos.y - 1));
			bool WW = plansza.ContainsKey(new IntPair(pos.x - 1, pos.y));
			bool EE = plansza.ContainsKey(new IntPair(pos.x + 1, pos.y));

			Vector3 newpos;
			// Each missing orthogonal neighbour gets decorations at that empty cell. The neighbour
			// flags are passed in the order that fits the rotation; for example, a missing north
			// neighbour is decorated at (x, y+1) with ROT180.
			if(!NN)
			{
				newpos = new Vector3(pos.x, pos.y + 1, 0.0f);
				GenerateDecorationsForOneTile(WW, EE, NW, NE, newpos, ROT180);
			}

			if(!EE)
			{
				newpos = new Vector3(pos.x + 1, pos.y, 0.0f);
				GenerateDecorationsForOneTile(NN, SS, NE, SE, newpos, ROT90);
			}

			if(!SS)
			{
				newpos = new Vector3(pos.x, pos.y - 1, 0.0f);
				GenerateDecorationsForOneTile(EE, WW, SE, SW, newpos, ROT0);
			}

			if(!WW)
			{
				newpos = new Vector3(pos.x - 1, pos.y, 0.0f);
				GenerateDecorationsForOneTile(SS, NN, SW, NW, newpos, ROT270);
			}
		}
	}

    public void setupAllTiles()
    {
        foreach (KeyValuePair<IntPair, GameObject> o in plansza)
        {
      		o.Value.GetComponent<FloorBehaviour>().setup();
        }

        // Bloom is on when the stored setting is 1. The call is skipped when no GUIBaseBehaviour
        // instance exists.
        if(GUIBaseBehaviour.instance)
            GUIBaseBehaviour.instance.SetBloomEffect(PlayerPrefs.GetInt("BloomEffect", GUIBaseBehaviour.DEFAULT_BLOOM) == 1);
    }


    public string SerializeLevel()
    {
        var ms = new MemoryStream();
        var bw = new BinaryWriter(ms);

        bw.Write(VERSION);
        // Coordinates are written as Int16, so only cells within -32768..32767 keep their
        // position.
        bw.Write((uint)plansza.Count);
        foreach (KeyValuePair<IntPair, GameObject> o in plansza)
        {
            bw.Write((Int16)o.Key.x);
            bw.Write((Int16)o.Key.y);
            bw.Write(o.Value.GetComponent<FloorBehaviour>().TileType);
        }

        // Per-tile data comes after all the headers. DeserializeLevel reads it back in the child
        // order of the enabled FloorBehaviours.
        foreach (KeyValuePair<IntPair, GameObject> o in plansza)
        {
            o.Value.GetComponent<FloorBehaviour>().serialize(bw);
        }

        bw.Flush();

        // Position after Flush is the number of bytes written. An empty level gives 6 bytes
        // (version and count), which is 8 Base64 characters.
        int length = (int)ms.Position;
        ms.Position = 0;
        
        var br = new BinaryReader(ms);
        var buffer = new byte[length];

        br.Read(buffer, 0, length);

        return Convert.ToBase64String(buffer);
    }

    public void ClearLevel()
    {
        foreach (KeyValuePair<IntPair, GameObject> o in plansza)
        {
            // Destroy waits for the end of the frame; the tile leaves the level at once so that a
            // level loaded now reads its data into its own tiles only.
            o.Value.transform.parent = null;
            DestroyObject(o.Value);
        }

        plansza.Clear();
		GenerateAllDecorations();
	}


    public bool DeserializeLevel(string level)
    {
        var buffer = Convert.FromBase64String(level);
        var ms = new MemoryStream(buffer);
        var br = new BinaryReader(ms);
        ushort version = br.ReadUInt16();

        // A version mismatch returns before ClearLevel, so the current level stays as it is.
        if(version != VERSION)
        {
            Debug.Log("Invalid level version");
            return false;
        }

        ClearLevel();

        // Tile records are read in the order SerializeLevel wrote them, with the type taken as one
        // byte.
        var count = br.ReadUInt32();
        // tiles
        for (uint i = 0; i < count; i++)
        {
            var x = br.ReadInt16();
            var y = br.ReadInt16();
            int type = br.ReadByte();

            // An unknown type stops loading after the level has already been cleared, and the
            // tiles read so far stay in place.
            if(type <0 || type>=levelPieces.Length)
            {
                Debug.Log(string.Format("Tile type {0} mismatch!", type));
                return false;
            }

            GameObject po = Instantiate(levelPieces[type]);
            // Parenting under this object lets the GetComponentsInChildren calls below find the
            // new tiles.
            po.transform.parent = transform;
            po.transform.localPosition = new Vector3(x, y, 0);
            plansza[new IntPair(x, y)] = po;
        }

        // tile data
        FloorBehaviour[] allFloors = GetComponentsInChildren<FloorBehaviour>();
        foreach (FloorBehaviour fl in allFloors)
        {
            if (fl.enabled)
                fl.deserialize(br);
        }

        GenerateAllDecorations();
        
		// Collects animated children, including inactive ones. setupAllTiles is invoked after a
		// tiny delay instead of being called here.
		animatedGameObjects = GetComponentsInChildren<AnimatedGameObjectBehaviour>(true);
		Invoke("setupAllTiles", 0.0001f);

        return true;
    }
}
