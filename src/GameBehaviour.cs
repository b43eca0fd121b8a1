/*
 * Runs one puzzle scene. On start it builds a level, either a built-in one from the static chapter
 * table or the static customLevel. It then creates one start state per distinct program number in
 * the program grid and restores the player's saved state machine, or else stacks the start states
 * in a column. A solution is two Base64 blocks joined by a newline: one holds positions and curve
 * control points, the other holds state types, links and colours. Both are written and read in the
 * same depth-first order. SerializeCurrentSolution stores the current program where Start will
 * look for it next time, and FixedUpdate advances the simulation in fixed-length steps, with a
 * mid-step pass and an end-of-step pass over the animated objects.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.IO;

public class GameBehaviour : MonoBehaviour {
  /// <summary>
  /// Static, and assigned in Start, so it refers to the behaviour of the scene that started most
  /// recently.
  /// </summary>
  public static GameBehaviour instance;

  public GameObject[] quickGuidePrefabs;

	/// <summary>
	/// When this is unassigned, Start does nothing after clearing the pools and setting instance.
	/// </summary>
	public GUIBehaviour gui;

	/// <summary>
	/// Parent under which ClearResetSolution creates the start states and from which it destroys
	/// the player's states; SnapStatesPositions also reparents the start states here.
	/// </summary>
	public RectTransform programGrid;

	/// <summary>
	/// Extra program position marker, used when a later program shares a program number that
	/// already has a start state.
	/// </summary>
	public GameObject programPositionPrefab;
	/// <summary>
	/// Instantiated once per distinct program number by ClearResetSolution.
	/// </summary>
	public GameObject startStatePrefab;
	public GameObject pnlProgress;

	/// <summary>
	/// With Playing, FixedUpdate keeps starting new steps; in any other mode it stops once the step
	/// in progress completes.
	/// </summary>
	public GameMode gameMode = GameMode.Pause;

	public int gameStep = 0;			// ile krokow zaliczonych do tej pory
	public int finalGameStep = 0;	// ile krokow ogolem na tym poziomie zaliczymy
	/// <summary>
	/// Progress through the current step, from 0 to 1. FixedUpdate adds Time.fixedDeltaTime each
	/// tick while gameStep differs from finalGameStep and clamps the result, so one step lasts one
	/// second of fixed time whatever the tick rate.
	/// </summary>
	public float stepFrame = 0;

	/// <summary>
	/// Keyed by program number, with one entry per distinct number, filled by ClearResetSolution.
	/// DeserializeStateForSolution looks start states up here instead of creating them, and the
	/// enumeration order sets both the serialized chain order and the snapped column order.
	/// </summary>
	public Dictionary<int, StartStateBehaviour> startStates = new Dictionary<int, StartStateBehaviour>();
  /// <summary>
  /// True only while paused before any step has counted; FixedUpdate skips its mid-step and
  /// end-of-step passes in this state, and SerializeSolution retakes the tile colour backup only
  /// then.
  /// </summary>
  public bool IsInitState { get { return gameMode == GameMode.Pause && finalGameStep == 0; } }

	/// <summary>
	/// Holds the last string produced by SerializeSolution or fully read by DeserializeSolution.
	/// </summary>
	public string solution = string.Empty;
	/// <summary>
	/// While loadedSolution is non-empty, SerializeCurrentSolution still refreshes solution but
	/// persists nothing; ClearResetSolution empties both fields.
	/// </summary>
	public int loadedSolutionId = 0;
	public string loadedSolution = string.Empty;
  
  /// <summary>
  /// Makes the achievement check in FixedUpdate run once per scene, on the first fixed tick at
  /// which the stats report valid.
  /// </summary>
  bool bSteamCuttingCornersSet = false;
  /// <summary>
  /// Keeps the mid-step pass from repeating within one step; it is set by that pass and cleared
  /// when the step completes.
  /// </summary>
  public bool midFrameChecked;

	// Use this for initialization
	void Start () {
    // These pools are static members, so anything they still hold from before this scene loaded is
    // dropped before the level creates new objects.
    AuraBehaviour.pool.Clear();
    BezierArrowBehaviour.pool.Clear();
    BezierCurveBehaviour.pool.Clear();
    ExplosionBehaviour.pool.Clear();
    SentinelWayPointBehaviour.pool.Clear();
    LineRendererBehaviour.pool.Clear();
    ColorChangeMarkerBehaviour.pool.Clear();

    instance = this;

    if (gui) {
      // NotInitialized is handled as a built-in level, so a scene opened without a chosen level
      // loads the one at the static indices, which default to chapter 0, level 0.
      if (gameLevelMode == GameLevelMode.BuiltinLevel || gameLevelMode == GameLevelMode.NotInitialized) {
        Level level = chapters[currentChapterIndex].levels[currentLevelIndex];
        LevelConstructorBehaviour.instance.DeserializeLevel(level.level);
        // The shown level number is 1-based, while currentLevelIndex is 0-based.
        gui.txtLevelDescription.text = string.Format(TS.T(TS.ID.LEVEL_X_Y), currentLevelIndex + 1, level.title);
        // Only tutorial levels set this delegate; it is called with the GUI after the level has
        // been deserialized.
        if(level.quickGuideInit != null) {
          level.quickGuideInit(gui);
        }
      } else {
        // Community levels and editor tests both read the static customLevel, which must be
        // non-null in these modes.
        LevelConstructorBehaviour.instance.DeserializeLevel(customLevel.level);
        // With a null author, only the title is shown.
        if (customLevel.author != null) {
          gui.txtLevelDescription.text = string.Format(TS.T(TS.ID.LEVEL_X_BY_Y), customLevel.title, customLevel.author);
        } else {
          gui.txtLevelDescription.text = string.Format("{0}", customLevel.title);
        }
      }
        
      // The start states have to exist before any solution is read, because start-state records in
      // a solution are matched to them by program number.
      ClearResetSolution();

      string playerPrefsKey = string.Empty;
      string solutionStr = string.Empty;

      // Tutorial levels never use PlayerPrefs: their program comes from the level table, and
      // SerializeCurrentSolution never stores one for them. A table entry without a solution
      // yields null, which the check below treats like an empty string.
      if(gameLevelMode == GameLevelMode.BuiltinLevel && chapters[currentChapterIndex].levels[currentLevelIndex].quickGuideInit != null) {
        solutionStr = chapters[currentChapterIndex].levels[currentLevelIndex].solution;
      } else {
        if (gameLevelMode == GameLevelMode.BuiltinLevel) {
          // For example, chapter index 1 and level index 3 read the key LevelSolution_1_3;
          // SerializeCurrentSolution writes the same key format.
          playerPrefsKey = string.Format("LevelSolution_{0}_{1}", currentChapterIndex, currentLevelIndex);
        }

        if (gameLevelMode == GameLevelMode.CommunityLevel) {
          // Community solutions are keyed by levelId alone, so the chapter indices play no part.
          playerPrefsKey = string.Format("CommunityLevelSolution_{0}", customLevel.levelId);
        }

        if (playerPrefsKey != string.Empty) {
          solutionStr = PlayerPrefs.GetString(playerPrefsKey, string.Empty);
        } else {
          // An editor test keeps its solution in memory on customLevel instead of in PlayerPrefs.
          // NotInitialized mode matches none of these branches and starts with no solution.
          if (gameLevelMode == GameLevelMode.LevelEditorTest && customLevel != null && customLevel.solution != string.Empty) {
            solutionStr = customLevel.solution;
          }
        }
      }

      // A solution that fails to load, like no solution, leaves the start states to be snapped
      // here.
      if (solutionStr != null && solutionStr != string.Empty) {
        // A version mismatch makes DeserializeSolution return false before it places anything, so
        // this snap is what arranges the start states in that case; after an exception it has
        // already reset and snapped, and this snaps once more.
        if (!DeserializeSolution(solutionStr)) {
          SnapStatesPositions();
        }
      } else {
        SnapStatesPositions();
      }

      // For tutorial levels, names from statesNames are bound in order to the non-start states
      // found in the grid and stored in gui.namedStates, next to the START entries that
      // ClearResetSolution added. names must have at least as many entries as there are such
      // states.
      if (gameLevelMode == GameLevelMode.BuiltinLevel && chapters[currentChapterIndex].levels[currentLevelIndex].quickGuideInit != null) {
        int stateIdx = 0;
        string[] names = chapters[currentChapterIndex].levels[currentLevelIndex].statesNames;
        // Inactive states are included, and the names are consumed in the order
        // GetComponentsInChildren returns the states, which is their hierarchy order.
        StateBehaviour[] gridStates = gui.programGridObj.GetComponentsInChildren<StateBehaviour>(true);

        foreach(var _state in gridStates) {
          // The as-cast gives null for every state that is not a StartStateBehaviour, so only
          // ordinary states use up a name.
          if((_state as StartStateBehaviour) == null) {
            string keyName = names[stateIdx];
            gui.namedStates[keyName] = _state;
            stateIdx++;
          }
        }
      }

    }
  }

	/// <summary>
	/// Returns the program to its initial form. It clears the GUI selection, restarts a simulation
	/// that has run, destroys the states, hides the curves, uncolours every floor tile, and builds
	/// a fresh start state for each program number with each program's position marker placed on
	/// it. Start and a failed DeserializeSolution both rely on it leaving startStates complete.
	/// </summary>
	public void ClearResetSolution() {
    if(gui) {
      gui.state = null;
      gui.bezier = null;

      // A restart is requested only once at least one step has counted.
      if (gameStep > 0)
        gui.OnRestartButtonClicked(false);
    }

		// Without the true argument, only active states are found. Unity defers the actual
		// destruction until after the current update, so these objects stay in the hierarchy until
		// then.
		foreach (StateBehaviour state in programGrid.GetComponentsInChildren<StateBehaviour>())
		{
			DestroyObject(state.gameObject);
		}

		// Curves are deactivated, not destroyed.
		foreach (BezierCurveBehaviour bezier in programGrid.GetComponentsInChildren<BezierCurveBehaviour>()){
			bezier.gameObject.SetActive(false);
		}
		
		// Colour 0 marks an uncoloured tile; SerializeSolution stores only tiles whose colour is
		// above 0.
		foreach(KeyValuePair<IntPair, GameObject> floor in LevelConstructorBehaviour.instance.plansza) {
			floor.Value.GetComponent<FloorBehaviour>().Color = 0;
		}

		startStates.Clear();

    // Inactive programs are included. Sorting ascending by programNumber means start states are
    // created, and inserted into startStates, in program-number order.
    ProgramBehaviour[] programs = LevelConstructorBehaviour.instance.GetComponentsInChildren<ProgramBehaviour>(true);
    Array.Sort(programs, (x,y) => { return x.programNumber-y.programNumber; });

    foreach (ProgramBehaviour program in programs) {
      StartStateBehaviour state;
      // This handles a program number already seen. For programs numbered 1, 1 and 2, two start
      // states are made, and the second program 1 gets an extra marker centred on start state 1
      // and labelled 1.
      if (startStates.ContainsKey(program.programNumber)) {
        GameObject programPositionObj = Instantiate<GameObject>(programPositionPrefab);
        state = startStates[program.programNumber];
        programPositionObj.transform.SetParent(state.transform);
        programPositionObj.transform.localPosition = new Vector3(0f, 0f);
        programPositionObj.transform.localScale = Vector3.one;
        program.programPosition = programPositionObj.GetComponent<ProgramPositionBehaviour>();
        program.programPosition.programNumber = program.programNumber;
        program.programPosition.GetComponentInChildren<Text>().text = program.programNumber.ToString();
      } else {
        // tworzony nowy start
        GameObject startStateObj = Instantiate<GameObject>(startStatePrefab);
        (startStateObj.transform as RectTransform).SetParent(programGrid, false);
        state = startStateObj.GetComponent<StartStateBehaviour>();
        state.programNumber = program.programNumber;
        // Start is called directly, so the prefab is initialised now, before it is registered and
        // its children are read; otherwise Unity would run it only later.
        state.Start();

        // The key is, for example, START2 for program 2; an entry left from an earlier build under
        // the same key is replaced.
        gui.namedStates["START" + program.programNumber] = state;

        // The start-state prefab has its own position marker, which the first program with this
        // number takes.
        program.programPosition = startStateObj.GetComponentInChildren<ProgramPositionBehaviour>();

        startStates[state.programNumber] = state;

        program.programPosition.programNumber = program.programNumber;

        // Every Text under the new start state shows the program number.
        foreach (Text txt in startStateObj.GetComponentsInChildren<Text>()) {
          txt.text = program.programNumber.ToString();
        }
      }
      // Both branches link the program's position marker to the start state of its number.
      program.programPosition.CurrentState = state;
    }

    // The program no longer counts as a loaded solution, so SerializeCurrentSolution will persist
    // it again.
    loadedSolution = string.Empty;
    loadedSolutionId = 0;
  }

	/// <summary>
	/// Stacks every start state in one column at the left edge of the grid's parent, snapped to the
	/// grid. The column starts higher when there are more start states, and each state sits six
	/// snap units below the one before. For example, with an 800-wide parent, two start states and
	/// a snap size of 16, the raw point (-350, 78) rounds to (-352, 80), and the second state lands
	/// at y = 80 - 96 = -16.
	/// </summary>
	public void SnapStatesPositions() {
		RectTransform rt = gui.programGridObj.transform.parent.GetComponent<RectTransform>();

		Vector3 startPos = new Vector3(-rt.rect.width / 2 + 50f, startStates.Count * 64f - 50f);
		startPos = new Vector3(Mathf.Round(startPos.x / GUIBehaviour.GRID_SNAP_SIZE) * GUIBehaviour.GRID_SNAP_SIZE, Mathf.Round(startPos.y / GUIBehaviour.GRID_SNAP_SIZE) * GUIBehaviour.GRID_SNAP_SIZE, 0f);

		foreach (KeyValuePair<int, StartStateBehaviour> kvp in startStates) {
			RectTransform rtt = kvp.Value.GetComponent<RectTransform>();
			// Reparenting with worldPositionStays false lets the local position and scale set next
			// apply directly in grid space.
			rtt.SetParent(programGrid, false);
			rtt.localPosition = startPos;
			rtt.localScale = Vector3.one;
			startPos += Vector3.down * GUIBehaviour.GRID_SNAP_SIZE * 6f;
		}

  }

  /// <summary>
  /// Captures the current program into solution and stores it where Start will look next time.
  /// Built-in levels without a quick guide and community levels use a PlayerPrefs key, and an
  /// editor test uses customLevel.solution. The keys must match the ones Start builds.
  /// </summary>
  public void SerializeCurrentSolution() {
    // serializujemy aktualne rozwiazanie, zeby mozna bylo wyjsc sobie i potem wrocic, juz tam, gdzie bylo.
    string playerPrefsKey = string.Empty;

    solution = SerializeSolution();

    // Nothing is stored while a loaded solution is shown, so viewing one does not replace the
    // player's own saved program.
    if (loadedSolution == string.Empty) {
      // The quickGuideInit == null test mirrors Start, which takes tutorial programs from the
      // level table instead of PlayerPrefs.
      if (gameLevelMode == GameLevelMode.BuiltinLevel && chapters[currentChapterIndex].levels[currentLevelIndex].quickGuideInit == null) {
        playerPrefsKey = string.Format("LevelSolution_{0}_{1}", currentChapterIndex, currentLevelIndex);
      }

      if (gameLevelMode == GameLevelMode.CommunityLevel) {
        playerPrefsKey = string.Format("CommunityLevelSolution_{0}", customLevel.levelId);
      }

      if (gameLevelMode == GameLevelMode.LevelEditorTest) {
        customLevel.solution = solution;
      }

      // An empty serialization, or a mode with no key such as NotInitialized or a tutorial level,
      // writes nothing.
      if (solution != string.Empty && playerPrefsKey != string.Empty) {
        PlayerPrefs.SetString(playerPrefsKey, solution);
      }
    }
  }

  /// <summary>
  /// Writes one state and then, depth first, every state reachable from it that is not yet in
  /// serializedStates. Positions and control points go to writer, while type, program number, link
  /// indices and colours go to hashWriter. DeserializeStateForSolution reads both streams in
  /// exactly this order, so any change here needs the matching change there.
  /// </summary>
  void SerializeStateForSolution(BinaryWriter writer, BinaryWriter hashWriter, List<StateBehaviour> serializedStates, StateBehaviour state) {
    // Coordinates are cast to 16-bit integers, so fractional positions are truncated.
    writer.Write((short)state.transform.localPosition.x);
    writer.Write((short)state.transform.localPosition.y);

    byte stateType;
    // The type byte is 255 for a start state; otherwise it follows positionChange: 0 for positive
    // y, 1 for negative y, 2 for negative x, 3 for positive x, and 4 for no movement. y is tested
    // first, so a change with both components is typed by y. The reader uses 0 to 4 as indices
    // into gui.statePrefabs, so this mapping must match that array's order.
    if (state is StartStateBehaviour) {
      stateType = 255;
    } else if (state.positionChange.y != 0f) {
      stateType = (byte)(state.positionChange.y > 0f ? 0 : 1);
    } else if (state.positionChange.x == 0f) {
      stateType = 4;
    } else {
      stateType = (byte)(state.positionChange.x < 0f ? 2 : 3);
    }
    hashWriter.Write(stateType);

    if (stateType == 255) {
      // The program number is stored in one byte, so only numbers from 0 to 255 can be stored.
      hashWriter.Write((byte)(state as StartStateBehaviour).programNumber);
    }

    // The state is added before its transitions are walked, so a transition that leads back to it,
    // directly or through a loop, is written as an index instead of causing another recursion.
    serializedStates.Add(state);

    // There are four transition slots, keys 0 to 3 in state.transforms; an empty slot is written
    // as index 0.
    for (int i = 0; i < 4; i++) {
      if (state.transforms.ContainsKey(i)) {
        StateBehaviour.StateChangeCondition condition = state.transforms[i];
        // Indices are 1-based so that 0 can mean no transition. Example: with S at index 1, a
        // transition from S to an unseen A writes 2, which is the count 1 plus one and is where A
        // lands when the recursive call appends it; a later transition from A back to S writes 1.
        int destIdx = serializedStates.IndexOf(condition.destination) + 1;
        if (destIdx > 0) {
          hashWriter.Write((ushort)destIdx);
        } else {
          hashWriter.Write((ushort)(serializedStates.Count + 1));
          SerializeStateForSolution(writer, hashWriter, serializedStates, condition.destination);
        }
        // The control point is written after any recursive call, so in the data stream the
        // destination's whole record comes before this curve's point.
        writer.Write((short)condition.bezier.cp.x);
        writer.Write((short)condition.bezier.cp.y);
        // Colour goes to the second stream after the link index and after any nested records.
        hashWriter.Write((byte)condition.bezier.colorTo);
      } else {
        hashWriter.Write((ushort)0);
      }
    }
  }

  /// <summary>
  /// Serializes every start-state chain and the coloured tiles into the two-part Base64 string.
  /// States reachable from several start states are written once, at their first appearance.
  /// </summary>
  string SerializeSolution() {
    MemoryStream stream = new MemoryStream();
    BinaryWriter writer = new BinaryWriter(stream);
    MemoryStream hashStream = new MemoryStream();
    BinaryWriter hashWriter = new BinaryWriter(hashStream);
    List<StateBehaviour> serializedStates = new List<StateBehaviour>();

    // Format version; DeserializeSolution rejects any other value.
    writer.Write((ushort)3);

    // Each start state not already reached from an earlier chain starts a new chain with a nonzero
    // marker. The marker equals its coming 1-based index, but the reader only checks it against 0.
    foreach (KeyValuePair<int, StartStateBehaviour> kvp in startStates) {
      if (serializedStates.IndexOf(kvp.Value) < 0) {
        hashWriter.Write((ushort)(serializedStates.Count + 1));
        SerializeStateForSolution(writer, hashWriter, serializedStates, kvp.Value);
      }
    }
    // A 0 marker ends the list of chains.
    hashWriter.Write((ushort)0);

    // Before any step, the colour backup is retaken from the board; otherwise the backup already
    // held is written as it is.
    if (IsInitState) {
      GUIBehaviour.instance.createTilesColorBackup();
    }

    int coloredCount = 0;
    // The count is written ahead of the tile records, so the colours are scanned twice.
    foreach (int color in GUIBehaviour.instance.tileColorsBackup) {
      if (color > 0) {
        coloredCount++;
      }
    }
    writer.Write((uint)coloredCount);

    int tileIdx = 0;
    // tileColorsBackup is read by position in step with the enumeration of plansza, which relies
    // on the backup listing the same tiles, in the same order and number.
    foreach (KeyValuePair<IntPair, GameObject> floor in LevelConstructorBehaviour.instance.plansza) {
      int color = GUIBehaviour.instance.tileColorsBackup[tileIdx++];
      if (color > 0) {
        // Each coloured tile is stored as two 16-bit grid coordinates and a colour byte; on load,
        // all other tiles stay at the 0 that ClearResetSolution set.
        writer.Write((short)floor.Key.x);
        writer.Write((short)floor.Key.y);
        writer.Write((byte)color);
      }
    }

    // Both writers are flushed, so the memory streams hold every byte before ToArray.
    writer.Flush();
    hashWriter.Flush();

    // Base64 output contains no newline, so DeserializeSolution can split the string on the single
    // newline placed between the two blocks.
    return Convert.ToBase64String(stream.ToArray()) + "\n" + Convert.ToBase64String(hashStream.ToArray());
  }

  /// <summary>
  /// Mirror of SerializeStateForSolution: it reads one state record and recursively builds any
  /// destination that is not yet in states, then creates the curves for its transitions. It appends
  /// to states in the same order the writer appended, so 1-based indices resolve to the same
  /// states.
  /// </summary>
  void DeserializeStateForSolution(BinaryReader reader, BinaryReader hashReader, List<StateBehaviour> states, List<BezierCurveBehaviour> curves) {
    short x = reader.ReadInt16();
    short y = reader.ReadInt16();
    byte stateType = hashReader.ReadByte();
    StateBehaviour state;

    if (stateType != 255) {
      // Type bytes 0 to 4 select the prefab; any other value besides 255 goes out of range and
      // throws, which DeserializeSolution catches.
      GameObject stateObj = Instantiate<GameObject>(gui.statePrefabs[stateType]);
      // SetParent keeps world position by default, so the local position and scale are set right
      // afterwards.
      stateObj.transform.SetParent(gui.programGridObj.transform);
      stateObj.transform.localPosition = new Vector3(x, y, 0f);
      stateObj.transform.localScale = Vector3.one;
      state = stateObj.GetComponent<StateBehaviour>();
    } else {
      int programNumber = hashReader.ReadByte();
      // Start states are reused from startStates, not created. A program number with no start
      // state throws KeyNotFoundException, which aborts the whole load.
      state = startStates[programNumber];
      state.transform.localPosition = new Vector3(x, y, 0f);
    }

    // The state is appended before its transitions are read, matching the writer, so links back to
    // it resolve by index.
    states.Add(state);

    for (int i = 0; i < 4; i++) {
      int destIdx = hashReader.ReadUInt16();
      if (destIdx > 0) {
        // destIdx is now 0-based. A value equal to states.Count names the next unbuilt state,
        // whose record follows in both streams and is read now. The writer never emits a larger
        // value, and a larger one makes states[destIdx] throw.
        destIdx--;
        if (destIdx >= states.Count) {
          DeserializeStateForSolution(reader, hashReader, states, curves);
        }
        // The control point is read only after any nested record, in the order the writer used.
        short cpX = reader.ReadInt16();
        short cpY = reader.ReadInt16();
        byte color = hashReader.ReadByte();
        // The curve runs from this state to its destination for slot i with the stored colour; its
        // control point is applied next, and drawing waits until every curve exists.
        GameObject curveObj = gui.BezierCurvePrefab.GetComponent<BezierCurveBehaviour>().InstantiateMe(gui.programGridObj.transform, state.gameObject, states[destIdx].gameObject, i, color);
        BezierCurveBehaviour curve = curveObj.GetComponent<BezierCurveBehaviour>();
        curve.cp = new Vector3(cpX, cpY, 0f);
        curves.Add(curve);
        // The transition uses the same slot key i that the writer read it from.
        state.transforms[i] = new StateBehaviour.StateChangeCondition(color, states[destIdx], curve);
      }
    }
  }

  /// <summary>
  /// Rebuilds states, curves and tile colours from a string made by SerializeSolution, and expects
  /// ClearResetSolution to have just created the start states. It returns true only when the whole
  /// string was read. A version mismatch returns false with nothing changed, and any exception
  /// resets the board and snaps the start states before returning false.
  /// </summary>
  public bool DeserializeSolution(string s) {
    try {
      // A string without a newline leaves parts[1] out of range; that exception, like invalid
      // Base64, lands in the catch.
      string[] parts = s.Split('\n');
      BinaryReader reader = new BinaryReader(new MemoryStream(Convert.FromBase64String(parts[0])));
      BinaryReader hashReader = new BinaryReader(new MemoryStream(Convert.FromBase64String(parts[1])));

      int version = reader.ReadUInt16();
      if (version != 3) {
        Debug.Log("DeserializeSolution:: Mismatched solution version");
        return false;
      }

      List<StateBehaviour> states = new List<StateBehaviour>();
      List<BezierCurveBehaviour> curves = new List<BezierCurveBehaviour>();

      // Each nonzero marker starts one chain; its value is read and dropped.
      while (hashReader.ReadUInt16() != 0) {
        DeserializeStateForSolution(reader, hashReader, states, curves);
      }

      GUIBehaviour.instance = gui;
      // Curves are redrawn only after every state and control point is in place.
      foreach (BezierCurveBehaviour curve in curves) {
        curve.redraw();
      }

      // A tile coordinate that the board lacks makes the dictionary lookup throw, and the whole
      // load is then rolled back.
      int coloredCount = (int)reader.ReadUInt32();
      for (int i = 0; i < coloredCount; i++) {
        short x = reader.ReadInt16();
        short y = reader.ReadInt16();
        LevelConstructorBehaviour.instance.plansza[new IntPair(x, y)].GetComponent<FloorBehaviour>().Color = reader.ReadByte();
      }

      // Only a fully read string is kept here; loadedSolution is left as it was.
      solution = s;
      return true;
    } catch (Exception e) {
      Debug.Log(string.Format("DeserializeSolution:: exception {0}", e.ToString()));
      // Clearing first removes the states and curves of a partial load, and it recreates the start
      // states before they are snapped.
      ClearResetSolution();
      SnapStatesPositions();
      return false;
    }
  }

  /// <summary>
  /// Does two jobs. It runs a one-time achievement check, and it drives the step timer, where
  /// stepFrame rises from 0 to 1 over each step. The mid-step pass handles stepped-on switches and
  /// calls midStep on active animated objects, and the end-of-step pass calls nextStep and counts
  /// the step.
  /// </summary>
  void FixedUpdate() {
    if (!bSteamCuttingCornersSet && SteamStatsAndAchievements.instance && SteamStatsAndAchievements.instance.m_bStatsValid) {
      // Applies only to built-in levels past chapter index 0, and only while the achievement is
      // still locked; it reads the stored scores of the chapter before the current one.
      if (gameLevelMode == GameLevelMode.BuiltinLevel && currentChapterIndex > 0 && !SteamStatsAndAchievements.instance.CheckAchievement(SteamStatsAndAchievements.Achievement.CUTTING_CORNERS)) {
        string scoresKey = "LevelScores" + (currentChapterIndex - 1).ToString();
        string scores = EncryptedPlayerPrefs.GetString(scoresKey, string.Empty);
        // The unlock happens when that chapter's score string, under a key such as LevelScores0
        // when playing chapter index 1, is shorter than 9 characters, including empty, or ends in
        // '0'.
        if (scores.Length == 0 || scores.Length < 9 || scores[scores.Length - 1] == '0') {
          SteamStatsAndAchievements.instance.UnlockAchievement(SteamStatsAndAchievements.Achievement.CUTTING_CORNERS, 100d);
        }
      }
      // The flag is set whichever way the checks went, so the check is not repeated in this scene.
      bSteamCuttingCornersSet = true;
    }

    // The mid-step pass runs once stepFrame passes 0.7. With a 0.02 s fixed step, that is around
    // the 36th tick of a step. It comes first in this if/else, so even when stepFrame is already
    // at 1, the step completes on a later tick.
    if (1f - stepFrame < 0.3f && !IsInitState && !midFrameChecked) {
      SwitchBehaviour.HandleSteppedOnSwitches();
      foreach (AnimatedGameObjectBehaviour animated in LevelConstructorBehaviour.instance.animatedGameObjects) {
        if (animated.gameObject.activeSelf) {
          animated.midStep();
        }
      }
      midFrameChecked = true;
    } else if (1f - stepFrame < 0.001f && !IsInitState) {
      foreach (AnimatedGameObjectBehaviour animated in LevelConstructorBehaviour.instance.animatedGameObjects) {
        if (animated.gameObject.activeSelf) {
          animated.nextStep();
        }
      }
      midFrameChecked = false;
      stepFrame = 0f;
      gameStep++;
      // Playing moves finalGameStep along with gameStep, so the gap stays open and the next step
      // begins; any other mode closes the gap, which stops the timer after this step.
      if (gameMode == GameMode.Playing) {
        finalGameStep++;
      } else {
        finalGameStep = gameStep;
      }
    }

    // stepFrame only advances while a step is pending; the advance happens after the checks above,
    // so a value reached here is tested on the next tick.
    if (gameStep != finalGameStep) {
      stepFrame = Mathf.Clamp01(stepFrame + Time.fixedDeltaTime);
    }
  }
    

  /// <summary>
  /// Static table of built-in chapters, indexed by currentChapterIndex and currentLevelIndex. Each
  /// level string is passed unchanged to LevelConstructorBehaviour.DeserializeLevel, and a solution
  /// string uses the format SerializeSolution writes.
  /// </summary>
  public static Chapter[] chapters = new Chapter[] {
    new Chapter() {
			titleSID = TS.ID.CHAPTER1,
      levels = new Level[]
			{
        new Level()
        {
          // This level has a quick guide but no solution or statesNames, so Start finds a null
          // solution, snaps the start states and has no names to bind; blinkTutorial is set only
          // here and on the next level.
          title    = "Hello World",
          level    = "AQAGAAAAAAD9/wEAAP7/AAAA//8AAAAAAAAAAAIAAwAAAQAAAQ==",
          blinkTutorial = true,
          quickGuideInit = QuickGuide1Behaviour.init,
          maxStateCount = new int[]{ 3, 2 },
          introScene = "comicchapter1"
        },
        new Level()
        {
          title    = "First turn",
          level    = "AQALAAAAAAD9/wEAAP7/AAAA//8AAAAAAAAAAAIAAwAAAQAAAQACAAACAAIAAAMAAgAABAACAAAFAAIAAwE=",
          blinkTutorial = true,
          quickGuideInit = QuickGuide2Behaviour.init,
          maxStateCount = new int[2]{ 4, 3 },
          solution = "AwBg/hAAMP+QAGL+KwAAAAAA\nAQD/AQIAAAAAAAAAAAAAAAAAAAAAAAAA",
          statesNames = new string[1]{"NODE1"}
				},
				new Level()
				{
					title    = "Turn 180",
					level    = "AQAQAAAA/v/9/wH+//7/AP7///8A/v8AAAD+/wEAAP7/AgAD//8CAAAAAAIAAAEAAgAAAgACAAADAAIAAwMAAQAAAwAAAAADAP//AAMA/v8AAwD9/wMB",
					quickGuideInit = QuickGuide2Behaviour.init2,
          maxStateCount = new int[]{ 5, 4 }
				},
				new Level()
				{
					title    = "Loop",
					level    = "AQAnAAAA//8BAAP//wAAAP///v8A///9/wMCAP3/AAIA//8AAAABAAD/////AAEA//8DAAD9/wADAP3/AwEA/f8AAwD//wMDAP7/AAMAAQAAAgABAAABAAEAAAQAAQAABQABAAMFAAAAAAUA//8ABQD+/wAFAP3/AAUA/P8ABQD7/wMEAPv/AAMA+/8AAgD7/wABAPv/AAAA+/8A///7/wD+//v/AP3/+/8D/f/8/wD9//3/AP3//v8A/f///wD9/wAAAP3/AQABAQ==",
					quickGuideInit = QuickGuide2Behaviour.init3,
          maxStateCount = new int[]{ 8, 5 }
				},
				new Level()
				{
					title    = "Switch",
					level    = "AQAOAAAAAAD9/wEAAP7/AAAA//8AAAAAAAAAAAIAAAAAAQAAAQD9/wABAP7/AAEA//8EAQAAAAYBAAIAAAEAAQAAAAADAAMBAAMAAAEAAAEAAQAAAAAAAQ==",
					quickGuideInit = QuickGuide2Behaviour.init4,
          maxStateCount = new int[]{ 5, 4 }
				},
				new Level()
				{
					title = "Partners in crime",
					level = "AQAPAAAAAQD7/wEBAP3/AQEA/v8AAQD//wAAAP//AAIA//8AAwD//wAEAP//B/////8H/v///wAFAP//AwEA/P8A/f///wT8////APv///8AAQEBAAAAAgD/////BAD//wAA",
					quickGuideInit = QuickGuide3Behaviour.init,
          maxStateCount = new int[]{ 6, 4 }
				},
				new Level()
				{
					title = "Back and forth and back again",
					level = "AQAKAAAAAQD//wEAAP//BAIA//8H/////wf+////BAMA//8EBAD//wcFAP//BP3///8H/P///wMBAAABAAIA//8AAAEBAAABAAQA//8AAAAAAQD/////AAABAAABAP3///8AAAE=",
          maxStateCount = new int[]{ 6, 3 }
				},
				new Level()
				{
					title = "Companion Cube AKA Prison Break",
					level = "AQAXAAAA//8BAAD9//7/AQIA/v8AAAD+/wAAAAEAAP///f8H/v/9/wACAP3/AAEA/f8AAwABAAQCAAEAAAEAAQAA/v8BAAD9//3/AAEA/v8AAAD9/wAEAP7/AwQA/f8AAwD9/wADAP7/AP///v8A/v/+/wD9/wEAAQEBAAABAP///f8AAAI=",
          maxStateCount = new int[]{ 12, 9 }
				},
        new Level()
        {
          title = "Laser dance",
          level = "AQAaAAAA/v8CAAf+/wEAAP//AQAGAAABAAD+/wAAAP//AAAEAAAAAAABAAAAAwEAAQAAAQACAAT/////Af3/AAAA/f8BAAD//wIABAAAAgAH/f8CAAT9/wMAAP7/AwAA//8DAAYAAAMAAAEAAwAAAQAEAAQAAAQAAP//BAAE/f8EAAT+/wQAAAEBAAEBAP//AQAAAAABAQD//wEAAQABAAQAAQABAQD+/wIAAQD//wAAAQABAQD//wMAAQD//wIAAQABAQD//wMAAQD//wQAAAEBAAAAAgABAP3/BAAAAQEA/v8CAAEA/f8CAA==",
          maxStateCount = new int[]{ 10, 6 }
        },
			}
		},
    new Chapter() {
			titleSID = TS.ID.CHAPTER2,
      requiredMultipassCount = 18,
      levels = new Level[]{
        new Level()
        {
          // The opening level of every chapter names an introScene. From here on, chapters set
          // requiredMultipassCount, rising 18, 35, 60 and 85 through the epilogue, while the first
          // chapter keeps the default 0. This is the last level in the table with a quick guide.
          title = "Synchronize",
          level    = "AQA2AAAA//8BAAD9//7/AAIA/v8A/v///wD//wAAAAIA+/8A/f/8/wD///3/AP7//f8EAgD9/wD///z/AP//+/8AAwD7/wH+/wAABAMAAQAGAgABAAD+//z/AAQAAQAAAgD8/wD+/wEABv3//f8A/f///wD/////AP7/+/8BBAD+/wAEAP3/AP3/+/8ABAD7/wAEAPz/AAMA/P8AAgAAAAADAP//AAQAAAAAAwD9/wADAP7/Bv///v8A/f8AAAD+//7/Bv3/AQAAAgD//wAEAP//AAMAAAAEBAACAAADAAIAAAIAAgAABAADAAADAAMABAIAAwAA/v8CAAD9/wIAAP//AgAA//8DAAD+/wMAA/3/AwAAAAIBAAMA/v8AAAEAAgEAAwABAAAAAQEBAQEAAgEA/v/+/wAAAAIBAP7/AQAAAA==",
          maxStateCount = new int[]{ 5, 3 },
          introScene = "comicchapter2",
          quickGuideInit = QuickGuide3Behaviour.init2
        },
        new Level()
        {
          title     = "Conjoined Minds",
          level     = "AQAoAAAAAgD8/wEAAPz/AQIA/f8AAAD//wAAAP7/AAIA/v8AAAD9/wACAP//AAAAAAAAAgAAAAADAAAAAAQAAAAABQAAAAAGAAAAAwYAAQAABgACAAAGAAMAAwUAAwAABAADAAADAAMAAAIAAwAAAgAEAAACAAUAAAIABgAAAAAGAAAAAAUAAAAABAAAAAADAAD//wMAAP7/AwAA/f8DAAD8/wMAA/z/AgAA/P8BAAD9/wAAAPz/AAAD/v8AAAD//wAAAAAABwADAgAHAAMBAQ==",
          maxStateCount = new int[]{8, 4}
				},
        new Level()
        {
          title = "Companion Cube 2 AKA Ginga",
          level = "AQAeAAAA/////wT//wAAAAAAAAABAQAAAAABAP//BP3/AgAA/v8CAAf//wIAAAAAAgAAAQACAAACAAIABwMAAgAABAACAAMEAP3/AwQA/v8ABAD//wAEAAAABgQAAQAAAQD9/wAAAP3/AP///f8H/v/9/wD9//3/APz///8A/P/+/wb8//3/A/z/AgAB/P8AAAMDAP3/BwIA/f8AAQEAAAEAAQD//wEAAQYA/v8CAAQAAAACAAIAAwD9//z//v////3/AQD/////AQABAQACAA==",
          maxStateCount = new int[]{16, 12}
				},
        new Level()
        {
          title = "Synchronize 2",
          level    = "AQAoAAAA/////wcAAP//BwEA//8H/f///wH+////AAIA//8AAwD//wMDAAAAAAMAAQAGAwACAAYDAAMABgMABAAAAwAFAAMBAAUABwIABQAAAAAFAAf//wUAB/7/BQAA/f8FAAP9/wQAAP3/AwAG/f8CAAb9/wEABv3/AAAA9/8AAAH4/wAABPn/AAAE+v8AAAT7/wAAAPv/AQAE+/8CAAT7/wMABPv/BAAA+v8EAAT5/wQABPj/BAAE9/8EAAD3/wMABPf/AgAE9/8BAAQBAQEBAQEBAQEBAQEBAgACAQD/////AAAAAgEAAAD//wAAAAIBAAEA//8AAAACAQADAAEAAAAAAgEAAwACAAAAAAIBAAMAAwAAAAACAQABAAUAAAAAAgEAAAAFAAAAAAIBAP//BQAAAAACAQD9/wMAAAAAAgEA/f8CAAAAAAIBAP3/AQAAAA==",
          maxStateCount = new int[]{18, 14}
				},
				new Level()
				{
					title = "Separation",
					level = "AQAcAAAAAQD8/wEBAP3/AQEA/v8BAQD//wABAAAAAAEAAQAA/f8AAAP+/wAAAP//AAAEAAAAAAcBAPv/AQEAAgAAAgACAAcDAAIABAQAAgAABQACAAMBAAMAAAEABAAAAAAEAAf//wQABP7/BAAA/f8EAAMBAAUAAAEABgAAAgAGAAcDAAYABAQABgAABQAGAAMDAgEAAQEAAAAAAAAAAAQAAAEBAAIAAgAAAAAAAQEAAAAEAAAAAAABAQACAAYAAAA=",
					maxStateCount = new int[]{12, 7}
				},
        new Level()
        {
					title = "Conjoined Minds 2 AKA Hack in Time",
					level = "AQAcAAAAAAAAAAEAAP//AQEA//8BAQAAAAH/////AP7///8A/f///wD9//z/A/3//f8A/f/+/wABAP7/AAEA/f8AAQD8/wACAPz/AAMA/P8ABAD8/wMCAAAAAAMAAAAABAAAAAD//wMAAAAAAgAAAAADAAAAAAEAAAQAAwADBAABAAAEAAIAAP7/AwAA/f8DAAMBAQEB",
					maxStateCount = new int[]{10, 5}
				},
				new Level()
				{
					title = "Changing gears",
					level = "AQAXAAAAAAAAAAABAAAAAAIAAAAAAAD//wYAAP7/AAAAAQAGAAACAAD//wAAAP7/AAAA/v///wb+//7/AP7/AQAA/v8CAAACAAEABgIAAgAAAgD//wACAP7/AAIA/f8BAAD9/wT+//3/BP7/AwAEAAADAAQCAAMAAwEBAQEBAAABAAIAAQAAAAAAAQAAAAEAAAAAAAEA/v///wAAAAABAAAA//8AAA==", 
					maxStateCount = new int[]{10, 6}
				},
				new Level()
				{
					title = "Decypher",
					level = "AQBZAAAAAQD//wEAAAAAAAAA//8AAAD+/wABAP7/AAIA/v8AAgD//wD+/wAAAAIAAAAAAQAAAAD+////AP////8A/P/+/wD9//7/AP7//v8ABAD+/wD8////AAMA//8H/f///wT9/wAAAAQA//8A/P8AAAAEAAAAAAUAAAAABQD//wQFAP7/AAYA//8ABgAAAAAGAP7/AP3//f8G/v/8/wD9//z/APz//P8A/P/7/wD9//v/BP7/+/8A/v/6/wD9//r/APz/+v8ABQD9/wYGAPz/AAUA/P8ABAD8/wAEAPv/AAUA+/8EBgD7/wAGAPr/AAUA+v8ABAD6/wAFAPn/BgAA+v8AAAD7/wAAAPz/AAEA/P8AAgD8/wACAPv/AAEA+/8DAQD6/wACAPr/AP3/+f8G/P/4/wD9//j/AP7/+P8A/P/3/wD9//f/BP7/9/8A/v/2/wD9//b/AAQA+P8A/P/2/wAFAPj/AAYA+P8ABgD3/wAFAPf/BAQA9/8ABAD2/wAFAPb/AAYA9v8A///3/wcAAPb/AAEA9v8AAgD2/wACAPf/AAEA9/8EAAD3/wAAAPj/AAEA+P8AAgD4/wABAPn/BgEBAAABAAMA//8AAAAAAQD9//3/AAABAAABAAUA/f8AAAEAAAEA/f/5/wAAAQEAAAEABQD5/wAAAAABAP//9/8AAAEAAAEAAQD5/wAAAQ==", 
					maxStateCount = new int[]{10, 5}
				},
				new Level()
				{
					title = "Trident",
					level = "AQANAAAAAQD+/wEBAP//AAEAAAAAAAAAAAACAAAAAAMAAAAAAwABAAADAAIAAwEAAQAAAQACAAP//wAAAv//AQAA//8CAAMBAgADAAAA//8AAA==",
					maxStateCount = new int[]{12, 6}
				},
      }
    },
    new Chapter() {
			titleSID = TS.ID.CHAPTER3,
      requiredMultipassCount = 35,
      levels = new Level[]{
        new Level()
        {
					// A title reaches the screen through the LEVEL_X_Y format in Start, beside the
					// 1-based level number.
					title = "Loop II",
					level = "AQArAAAA+v///wD7////APz///8A/P8AAAb8/wEAA/z//v8A/P/9/wT9////AP7///8A/////wD///7/Bv///f8D//8AAAD//wEABAAA//8AAQD//wACAP//AAIA/v8AAgD9/wQCAAAABgIAAQADAwD//wAEAP//AAUA//8ABQD+/wYFAP3/AwUAAAAABQABAAQGAP//AAcA//8ACAD//wAIAP7/AAgA/f8ECAAAAAYIAAEAA/b///8B9////wD4////APn///8A+P/+/wb4//3/A/j/AAAA+P8BAAQBAAABAPz/AAAAAAEAAAEA///+/wAAAAABAAIAAAAAAAEBAAABAAUA/v8AAAAAAQAIAAAAAAABAQEAAAEA+P/+/wAA",
					maxStateCount = new int[]{12, 6},
          introScene = "comicchapter3"
				},
        new Level()
        {
          title = "Stealth",
          level = "AQAPAAAAAgAEAAABAP3/AAEA/v8CAQD//wABAAAAAAAAAAAAAQABAAABAAIAAAEAAwAAAQAHAAMBAAQAAgEABQAAAQAGAAABAPz/AAEA+/8BAgABAAIAAQD+/wIAAQAGAAEAAgAB",
          maxStateCount = new int[]{8, 4}
        },
				new Level()
				{
					title = "Synchronize III",
					level = "AQBCAAAA//8CAAcAAAIABwEAAgAHAgACAAf///z/AAAA/P8AAQD8/wACAPz/AAIA/f8AAQD9/wAAAP3/AP///f8A///+/wAAAP7/AAEA/v8AAgD+/wACAP//AAEA//8AAAD//wD/////AP//AAAAAAAAAAABAAAAAAIAAQAAAgAAAAABAAEAAAAAAQAA//8BAAADAPz/AP7//P8A/f/8/wD9//3/A/3//v8A/v/+/wADAP7/AAQA/v8ABAD//wMEAAAAAAMAAAAA/v8AAAD9/wAAAP3/AQAD/f8CAAD+/wIAAAMAAgAABAACAAAEAPz/AQAAAwAA//8DAAD//wQAAAAABAAAAgADAAABAAMAAAEABAAAAgAEAAAEAAQAAAQAAwADAwAEAAD+/wQAAP3/BAADAgAGAAQBAAYABAAABgAE//8GAAQDAAYAAf7/BgAAAQEBAQEAAgEAAgACAAAAAAIBAAEAAgAAAAACAQAAAAIAAAAAAgEA//8CAAAAAg==",
					maxStateCount = new int[]{20, 10}
				},
        new Level()
        {
          title    = "Snaaaake!",
          level    = "AQAkAAAA/P8BAAAEAP//AAEA/f8A/v/+/wL+/wIAAP///v8AAAD+/wABAP7/AAIA/v8AAwD+/wAEAP7/Av3/AQAABgABAAABAAYAAAEABQAAAQD7/wEHAAEAAwEA/P8ABQABAAD//wQAAAIABAAAAwAEAAABAAQAAAAABAAA/v8DAAD+/wEAAP7/AAAA/v///wAEAAMAAAQAAgAABAABAAAEAAAAAAQABAAC/v8EAAIBAAcAA/v/AQADBAAEAP7/BAAEAP7/BAD+//7/BAAEAAQA/v8EAP7//v8EAP7/AQQA/v8EAP7//v8EAP7/BAAEAAQA/v/+/wQA/v8EAAQA/v8EAA==",
          maxStateCount = new int[]{16, 11}
        },
        new Level()
        {
          title = "Think with teleports",
          level    = "AQAVAAAAAQD//wIBAAEAAgEAAwACAQD9/wL//wEAAQAAAQAAAQAAAAABAP7/AAEA/P8AAQACAAACAP//AAMA//8DAAD9/wD///3/AwIAAwAAAwADAAMBAAQAAAEABQACAAAFAAD//wUAAwEABgAFAQABAAYAAQABAAYAAQABAAYAAQABAAYAAQEAAQAGAAEA/P8=",
          maxStateCount = new int[]{10, 5}
        },
				new Level()
				{
					title = "Triforce",
					level = "AQA0AAAAAgD+/wIDAP7/AAQA/v8ABQD+/wAGAP7/AQUA//8ABAD//wAEAAAAAAMAAAAAAwABAAACAAEAAwAAAQAA/v///wD6/wAAAP3/AAAA+/8BAAD6////AAEAAQAAAQAAAAAAAAAAAAAA//8A/v/+/wD///7/AwAA/v8AAQD+/wD//wAAAP3//v8A/P/+/wL8/wEAA/v//v8A+f/+/wD7/wAAAP3/AQAA/v8BAAD//wEAAv////8A/v8AAAD6//7/APn///8A+P/+/wP8/wIAAP3/AgAA/f8DAAD+/wMAAP7/BAAA//8EAAD//wUAAwAABAAAAgACAAABAAIAAAEAAwAAAAADAAAPAAUA/v8FAP//BAD//wQAAAADAAAAAwABAAIAAQACAAIAAgABAAEAAQABAAAAAAAAAAAA///////////+/wEPAP///v///////v////7/AAD9/wAA/f8BAPz/AQD8/wIA/P8BAPv/AQD7/wAA+v8AAPr////5////+f/+/w8AAgABAAIAAgABAAIAAQADAAAAAwAAAAQA//8EAP//BQD//wQA/v8EAP7/AwD9/wMA/f8CAPz/AgD8/wEA",
					maxStateCount = new int[]{12, 6}
				},
				new Level()
				{
					title = "Traffic",
					level = "AQAVAAAAAQD//wEAAAAAAAAA//8CAAD+/wIBAP7/AAIA/v8AAgD//wAAAAEABQIAAAAAAQAAAAD/////A/7/AAAC/v///wL+//7/AP7//f8F/f///wP8//7/Avz///8C/P8AAAD8/wEABfv///8DAQEAAAACAAEAAAACAAAA/v8BAP7//P8BAP7//P/+/wAAAQD8/wIAAQD8/wIA/P/+/w==",
					maxStateCount = new int[]{6, 3}
				},
				new Level()
				{
					title = "Scanlines",
					level = "AQArAAAAAQD//wYAAP//AAIA//8D/////wADAP//AP///v8AAAD+/wABAP7/AAMA/v8DAgD+/wYDAP3/BQIA/f8FAQD9/wUAAP3/Bfz/AwAC///9/wX//wAAAAAAAAAGAQAAAAMCAAAAAAMAAAAA//8BAAYAAAEAAwEAAQAAAgABAAADAAEAAP//AgAD//8DAAEAAAMAAAEAAgAAAgACAAADAAMAAAAAAgAGAwACAAACAAMAAAEAAwAA/P8CAAT8/wEABPz/AAAE/P///wT8//7/BPz//f8A/P/8/wUBAQMAAwACAAMAAQADAAAAAwABAPz/+////wMAAQEBAQACAQAAAAIAAAAAAgEA//8BAAAAAAIBAAAAAAAAAAACAQABAP//AAAAAgEAAgD+/wAA/P8DAA==",
					maxStateCount = new int[]{16, 9}
				},
				new Level()
				{
					title = "Firewalls",
					level = "AQAiAAAAAAAAAAIBAAAAAgIAAAACBAAAAAADAAAAAAQAAQACAwABAAICAAEAAgEAAQAAAAABAAAAAAIAAgEAAgACAgACAAIDAAIAAAQAAgAABAADAAIDAAMAAgIAAwACAQADAAAAAAMAAAAABAAAAQAEAAACAAQAAwMABAAABAAEAAAEAP//AAMA//8AAgD//wEBAP//AAAA//8ABQAAAAX//wEABQUAAgAF//8DAAUBAAYAAAABAAYAAAABAAYAAAABAP7/AQABAP7/AQABAP7/AQABAAYAAgABAAYAAgABAAYAAgABAP7/AwABAP7/AwABAP7/AwABAAAAAAQAAQAAAAIABAADAA==",
					maxStateCount = new int[]{10, 5}
				},
      }
    },

    new Chapter() {
			titleSID = TS.ID.CHAPTER4,
      requiredMultipassCount = 60,
      levels = new Level[]{
        new Level()
        {
          // maxStateCount holds two numbers for every level in the table, and in each entry the
          // first is larger than the second.
          title = "Cogs of war",
          level = "AQAbAAAABQD9/wEFAP7/AgQA/v8CAwD+/wADAP//AAMAAAACBAAAAAIFAAAAAgUA//8CAgAAAAABAAAAAgEAAQACAQACAAICAAIAAgMAAgACAwABAAIBAP//AAEA/v8CAAD+/wL///7/Av////8C//8AAAIAAAAAAgQA//8DAgABAAMAAP//A////f8DAQQAAwD+/wMAAAAFAAAABQD+/wQAAwD+/wMAAAAFAAAABQD+/wQABQAAAAUA/v8DAP7/AwAAAAQABQAAAAUA/v8DAP7/AwAAAAQABQD+/wMA/v8DAAAABQAAAAQABQD+/wMA/v8DAAAABQAAAAQAAwAAAAMAAgABAAIAAQAAAAQAAQAAAAMAAAADAAIAAQACAAQAAQAAAAMAAAADAAIAAQACAAQAAQACAAEAAAADAAAAAwACAAQAAQACAAEAAAADAAAAAwACAAQAAwACAAEAAgABAAAAAwAAAAQA///+////AAABAAAAAQD+/wQA///+////AAABAAAAAQD+/wQA//8AAAEAAAABAP7////+/wQA//8AAAEAAAABAP7////+/wQAAQAAAAEA/v////7///8AAAQAAQAAAAEA/v////7///8AAA==",
          maxStateCount = new int[]{16, 9},
          introScene = "comicchapter4"
        },
        new Level()
        {
          title = "Abort and reverse",
          level = "AQAdAAAA/v8BAAL//wEABAAAAQAEAQABAAQCAAEABAMAAQAEBAABAAcFAAEABf7//v8A/v/9/wP///3/B////v8AAAD+/wAAAP3/BwEA/f8HAQD+/wACAP7/AAIA/f8HAwD9/wcDAP7/AAQA/v8ABAD9/wEEABIAAP3/AQAFBwD+/wAHAP3/BQcA//8BBwAAAAAHAAEABAEABgABAAACAQD///3/AAAAAgEAAAD9/wAAAAIBAAEA/f8AAAACAQACAP3/AAAAAgEAAwD9/wAAAP7/AQABAQEBAQEFAAEABQABAAIAAgEABAABAAAA",
          maxStateCount = new int[]{16, 9}
        },
        new Level()
        {
          title = "Red heat",
          level = "AQAaAAAA/v/+/wL///7/AgAA/v8CAQD+/wICAP7/AgIA//8CAgAAAAICAAEAAgIAAgAC/////wL+////Av7/AAAC/v8BAAL+/wIAAv//AgACAAACAAIBAAIAAgAA//8CAQD//wIBAAAAAgAAAAAB//8AAAL//wEAAgAAAQACAQABAAIAAP3/AxcA/v/+//7//v/+//7//v/+//7//v/+//7//v/+//7//v/+//7//v/+//7//v/+//7//v/+//7//v/+//7//v/+//7//v////7///////7////+//7//v/+//7//v8XAP///v////7////+/////v////7////+/////v////7////+/////v////7////+/////v////7////+/////v/+//7////+/////////////////////v////7/FwAAAP7/AAD+/wAA/v8AAP7/AAD+/wAA/v8AAP7/AAD+/wAA/v8AAP7/AAD+/wAA/v8AAP7/AAD+/wAA/v8AAP7/AAD+/wAA/v8AAP7/AAD9/wAA/v8AAP//AAD+/wAAFwACAP7/AgD+/wIA/v8CAP7/AgD+/wIA/v8CAP7/AgD+/wIA/v8CAP7/AgD+/wIA/v8BAP7/AgD+/wIA/v8CAP7/AgD+/wIA/v8CAP7/AgD+/wIA/v8CAP7/AgD+/xcAAgD//wIA//8CAP//AgD//wIA//8CAP//AgD//wIA//8CAP//AgD//wIA//8BAP//AQAAAAIAAAACAP//AgD//wIA//8CAP//AgD//wIA//8CAP//AgD//wIA//8XAAIAAAACAAAAAgAAAAIAAAACAAAAAgAAAAIAAAACAAAAAgAAAAEAAAAAAAAAAQAAAAIAAAACAAAAAgAAAAIAAAACAAAAAgAAAAIAAAACAAAAAgAAAAIAAAACAAAAFwACAAEAAgABAAIAAQACAAEAAgABAAIAAQACAAEAAgABAAIAAgACAAEAAgABAAIAAQACAAEAAgABAAIAAQACAAEAAgABAAIAAQACAAEAAgABAAIAAQACAAEAAgABABcAAgACAAIAAgACAAIAAgACAAIAAgACAAEAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgAXAP//////////////////////////////////////////////////////////////////////////////////AAD//wAA////////////////////////////////FwD+/////v////7////+/////v////7////+/////v////7////+/////v////7////+/////v////7////+/////v8AAP7////+/////v////7////+/////v///wAAAAAAABcA//8CAP//AgD//wIA//8BAP//AQD//wIA//8CAP//AgD//wIA//8CAP//AgD//wIA//8CAP//AgD//wIA//8CAP//AgD//wIA//8CAP//AgD//wIA//8CAP//AgAXAAAAAgAAAAIA//8CAP//AQD//wIAAAACAAAAAgAAAAIAAAACAAAAAgAAAAIAAAACAAAAAgAAAAIAAAACAAAAAgAAAAIAAAACAAAAAgAAAAIAAAACAAAAAgAAAAIAFwABAAIAAQACAAEAAgABAAEAAQABAAEAAQABAAEAAgABAAIAAgABAAIAAQACAAEAAgABAAIAAQACAAEAAgABAAIAAQACAAEAAgABAAIAAQACAAEAAgABAAIAAQACABcA//////////8AAP//AAD//wAA//8AAP//AAD//wAA//8AAP//AAD//wAA//8AAP//AAD//wAAAAAAAP//AAD//wAA//8AAP//AAD//wAA//8AAP//AAD//wAA//8XAAEA//8BAP//AQD//wEA//8BAP//AQD//wEA//8BAP//AQD//wEA//8BAP//AQD//wEA//8BAP7/AQD//wEA//8BAP//AQD//wEA//8BAP//AQD//wEA//8BAP//FwABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAABAAAAAAAAAAEAAAABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAAAFwD//wEA//8BAAAAAQAAAAEAAAABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAABABcAAQABAAEAAQABAAEAAQABAAEAAQABAAEAAQABAAIAAQACAAAAAQAAAAEAAQABAAEAAQABAAEAAQABAAEAAQABAAEAAQABAAEAAQABAAEAAQABAAEAAQABAAEAAQA=",
          maxStateCount = new int[]{16, 13}
        },
        new Level()
        {
          title = "Traffic II",
          level = "AQB9AAAA/f///wH9//7/AP7//v8A/v///wD9/wAAAP7/AAAA/P8AAAD8////APz//v8AAAAAAAAAAP//AAAA/v8AAQD+/wABAP//AwEAAAAAAgAAAAACAP//AAIA/v8ABAD+/wAEAP//AAQAAAAABQAAAAAFAP//AwUA/v8ABgD+/wAGAP//AAYAAAAA/P8CAAD8/wMAAPz/BAAA/f8EAAD+/wQAAP7/AwAA/v8CAAD9/wIAAP3/AwADAAACAAAAAAMAAAAABAAAAQAEAAACAAQAAAIAAwAAAQADAAMBAAIAAAIAAgAABAACAAAEAAMAAAQABAAABQAEAAAGAAQAAAYAAwAABgACAAAFAAIAAAUAAwAD/P8GAAD9/wYAAP7/BgAA/v8HAAD+/wgAAP3/CAAA/f8HAAP8/wcAAPz/CAAAAAAGAAAAAAcAAAAACAAAAQAIAAACAAgAAAIABwAAAQAHAAMBAAYAAAIABgAABAAGAAAEAAcAAAQACAAABQAIAAAFAAcAAwUABgAABgAGAAAGAAcAAAYACAAA/P8BAAL9/wEAAv7/AQAC//8BAAIAAAEAAgEAAQACAgABAAADAAEAAgQAAQACBQABAAIGAAEAAgMA/v8CAwD//wIDAAAAAgMAAgACAwADAAIDAAUAAgMABAAAAwAGAAIDAAgAAgMABwACBgAFAAIFAAUAAgQABQACAQAFAAICAAUAAgAABQAA//8FAAL+/wUAAv3/BQAC/P8FAAL//wgAAv//BwAC//8GAAL//wQAAv//AwAC//8CAAD//wAAAv////8C///+/wL7/wEABQcABQAFAwD9/wX//wkABQEBAPr/AQABAPr/AQABAPr/AQABAPr/AQABAPr/AQABAPr/AQABAAMA/P8BAPr/AQABAPr/AQABAPr/AQABAAMA/P8BAAMA/P8BAAMA/P8BAAMA/P8BAAMA/P8BAAgABQABAAMA/P8BAAMA/P8BAAMA/P8BAAgABQABAAgABQABAAgABQABAAgABQABAAgABQABAP//CgABAAcABQABAAgABQABAAgABQABAP//CgABAP//CgABAP//CgABAP//CgABAP//CgABAP//CgABAP//CgABAP//CgAGAAEA/P8FAAMACAD///7/",
          maxStateCount = new int[]{15, 10}
        },
        new Level()
        {
          title = "Avalanche",
          level = "AQBLAAAAAAD8/wABAPz/AQIA/P8AAgD9/wABAP3/AAAA/f8AAAD+/wABAP7/AAIA/v8AAAD//wABAP//AAIA//8AAgAAAAABAAAAAAAAAAAAAAABAAABAAEAAAIAAQAAAgACAAIBAAIAAgAAAgACAAADAAABAAMAAAIABAAAAgADAAABAAQAAAAABAAAAwD+/wX//wAABQMAAgAF//8EAAUAAAUAAAEABQAAAgAFAAACAAYAAAEABgAAAAAGAAAAAAcAAgEABwACAgAHAAICAAgAAAEACAAAAAAIAAAAAAkAAAEACQAAAgAJAAACAAoAAAEACgAAAAAKAAAAAAsAAAEACwAAAgALAAACAAwAAgEADAACAAAMAAIAAA0AAgIADQACAQANAAIAAA4AAgEADgACAgAOAAIBAA8AAgMABgAF//8IAAUDAAoABf//DAAFAAAPAAICAA8AAgIAEAACAQAQAAIAABAAAgEAEQACAAARAAICABEAAgEAEgADAQEAAgD7/wEAAQD7/wEAAAD7/wEA//8BAAEAAQADAAEABQABAAAA+/8BAAEA+/8BAAIA+/8BAAIA+/8BAAEA+/8BAAAA+/8GAAAADQAAAA0AAAANAAAADQAAAA0AAAD7/wYAAgANAAIADQACAA0AAgANAAIADQACAPv/BgABAA0AAQANAAEADQABAA0AAQANAAEA+/8KAAAADgAAAA4AAAAOAAAADgAAAA4AAAAOAAAADgAAAA4AAAAOAAAA+/8KAAEADgABAA4AAQAOAAEADgABAA4AAQAOAAEADgABAA4AAQAOAAEA+/8KAAIADgACAA4AAgAOAAIADgACAA4AAgAOAAIADgACAA4AAgAOAAIA+/8OAAEADwABAA8AAQAPAAEADwABAA8AAQAPAAEADwABAA8AAQAPAAEADwABAA8AAQAPAAEADwABAPv/AQAHAAEACQABAAsAAQANAA4AAAAPAAAADwAAAA8AAAAPAAAADwAAAA8AAAAPAAAADwAAAA8AAAAPAAAADwAAAA8AAAAPAAAA+/8OAAIADwACAA8AAgAPAAIADwACAA8AAgAPAAIADwACAA8AAgAPAAIADwACAA8AAgAPAAIADwACAPv/EgACABAAAgAQAAIAEAACABAAAgAQAAIAEAACABAAAgAQAAIAEAACABAAAgAQAAIAEAACABAAAgAQAAIAEAACABAAAgAQAAIA+/8SAAEAEAABABAAAQAQAAEAEAABABAAAQAQAAEAEAABABAAAQAQAAEAEAABABAAAQAQAAEAEAABABAAAQAQAAEAEAABABAAAQD7/xIAAAAQAAAAEAAAABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAABAAAAAQAAAAEAAAAPv/FgABABEAAQARAAEAEQABABEAAQARAAEAEQABABEAAQARAAEAEQABABEAAQARAAEAEQABABEAAQARAAEAEQABABEAAQARAAEAEQABABEAAQARAAEAEQABAPv/FgAAABEAAAARAAAAEQAAABEAAAARAAAAEQAAABEAAAARAAAAEQAAABEAAAARAAAAEQAAABEAAAARAAAAEQAAABEAAAARAAAAEQAAABEAAAARAAAAEQAAAPv/FgACABEAAgARAAIAEQACABEAAgARAAIAEQACABEAAgARAAIAEQACABEAAgARAAIAEQACABEAAgARAAIAEQACABEAAgARAAIAEQACABEAAgARAAIAEQACAPv/",
          maxStateCount = new int[]{8, 4}
        },
        new Level()
        {
          title = "Escort",
          level = "AQBMAAAAAQD//wYBAP7/AAEA/f8EAAD9/wQAAP7/BgAA//8AAgD//wcCAP7/AAIA/f8EAwD9/wQDAP7/BwMA//8ABAD//wQFAP//BwQA/v8ABAD9/wcFAP3/BAUA/v8EBgD+/wcGAP3/AAcA/f8HBwD+/wAHAP//BAYA//8ABwAAAAYGAAAAAAUAAAAEBQABAAQGAAEAAAcAAQAGBwACAAYGAAIAAAUAAgAEBQADAAIGAAMAAAcAAwACBwAEAAIGAAUAAAAA/P8DBgAEAAAFAAQAAv//BAAEAQAAAAQEAAMABAQABAAABgAGAAEAAAAAAAEAAQAEAAABAAACAAMABgAAAwAAAQACAAQAAAIAAAIABAAGAwAEAAADAAMABAAABAAHAQADAAQBAAQABwgA/v8DBwAFAAIFAAUAAgQABQAAAwAFAAYCAAUABAEABQAEAAAFAAD+/wQAA///BQAA//8CAAb//wEABv//AAAG/////wT///7/AP///f8G//8DAAcAAAEBAAQA/f8BAAEAAwAAAQEAAwD+/wEA//8EAAAAAAEBAAUA//8BAAQAAwAAAQEABgD+/wEAAwADAAAAAQEABwD9/wEAAgAFAAAAAAEBAAcAAAABAAEA/f8AAQEABwABAAEAAAD9/wAAAAEBAAcAAgABAP////8AAAEBAAIAAwABAAEAAgAAAQEAAgAEAAEAAQABAAAAAAEBAAMABQABAAEAAAAXAAUAAwAFAAMABQADAAUA/f8FAP//BQD//wUA//8FAP//BQD///////8BAP//AQD//wEA//8BAP//AQD//wEABQABAAMAAQADAAEAAwABAAMAAQADAAcAAwAFAAMAFwAHAAMABwADAAcAAwAHAP3/BQD9/wUA/f8FAP3/BQD9/wUA/f////3//////////////////////////////wUAAQAFAAEABQABAAUAAQAFAAEABQAHAAUABwADABsABwAEAAcABAAHAAQABwD+/wcA/f8GAP3/BgD9/wYA/f8GAP3/BgD9/wAA/f////3////+/////v////7////+/////v///wQA//8FAAAABQAAAAUAAAAFAAAABQAAAAUABgAFAAcABQAHAAQAGwAFAAQABQAEAAUABAAFAP7/BQD//wYA//8GAP//BgD//wYA//8GAP//AAD//wEA//8BAP7/AQD+/wEA/v8BAP7/AQD+/wEABAABAAMAAAADAAAAAwAAAAMAAAADAAAAAwAGAAMABQADAAUABAAAAQEA//8BAAEABQABAAABAQD///3/AQAFAAIAAAEBAAEABAACAAUA/f8CAP3/AQABAQAAAP7/AQAFAAEAAAABAQABAP//AQAFAAAAAAABAQAAAAQAAgAFAP7/AwD9/wAAAQEA//8AAAEABQAAAAAXAAcABQAHAAUABwAFAAcA//8HAP3/BwD9/wcA/f8HAP3/BwD9/wEA/f////3////9/////f////3////9////AwD//wUA//8FAP//BQD//wUA//8FAAUABQAHAAUAFwAFAAUABQAFAAUABQAFAP//BwD//wcA//8HAP//BwD//wcA//8BAP//AQD9/wEA/f8BAP3/AQD9/wEA/f8BAAMA//8DAP//AwD//wMA//8DAP//AwAFAAMABQAFAAAAAQEA//8DAAIABwD//wQA//8AAQEA//8CAAEABQACAAAAAAABAQACAP//AQABAAUAAAA=",
          maxStateCount = new int[]{15, 10}
        },
        new Level()
        {
          title = "Rooms",
          level = "AQDEAAAAAAACAAABAAIAAAIAAgAAAgADAAABAAMABAAAAwAAAAAEAAABAAQAAAIABAAAAAD//wABAP//AAEA/P8GAgD//wACAP7/AAEA/v8EAAD+/wAAAP3/AAEA/f8AAgD9/wAAAPv/AAEA+/8AAgD7/wABAPr/AQAA+v8AAgD6/wACAPn/AAAA+f8AAQD5/wADAPr/BwQA+/8ABAD6/wAEAPn/AAUA+f8ABQD6/wQFAPv/AAYA+/8ABgD6/wAGAPn/AP//+v8H/v/7/wD+//r/AP7/+f8A/f/5/wD8//n/APz/+v8A/P/7/wD9//r/BP3/+/8AAQD4/wYCAPf/AAEA9/8AAAD3/wAAAPb/AAEA9v8DAgD2/wABAAUABgAABgAAAQAGAAACAAYAAAIABwAAAQAHAAEAAAcAAAAACAAAAQAIAAACAAgAAAMABwAHBAAIAAAEAAcAAAQABgAABQAGAAAFAAcABAUACAAABgAIAAAGAAcAAAYABgAA//8HAAD+/wYAAP7/BwAA/v8IAAD9/wgAAP3/BwAE/f8GAAD8/wYAAPz/BwAA/P8IAAABAAkABgEACgAAAgAKAAAAAAoAAAAACwAAAQALAAQCAAsAAAIADAAAAQAMAAAAAAwAAAQAAgAABAABAAAEAAAAAAYAAAAABQABAAQFAAIAAAUAAAAABgABAAAGAAIAAAcAAQAHCAACAAAIAAEAAAgAAAAACQAAAAAJAAEAAQkAAgAACgACAAAKAAEAAAoAAAAACQD//wYJAP7/AAgA/v8ACAD9/wAIAPz/AAkA/P8ACQD9/wQKAP3/AAoA/v8ACgD8/wALAAEABwwAAgAADAABAAAMAAAAAA0AAAAADQABAAQNAAIAAA4AAgAADgABAAAOAAAAAAkAAwAGCAAEAAAJAAQAAAoABAAACgAFAAAJAAUABAgABQAACAAGAAAJAAYAAAoABgAA/v8CAAD+/wEAAP7/AAAA/f8AAAD8/wAAAPz/AQAA/f8BAAT9/wIAAPz/AgAA+/8BAAf6/wIAAPr/AQAA+v8AAAD5/wAAAPn/AQAB+f8CAAD4/wIAAPj/AQAA+P8AAAD3/wEAB/b/AgAA9v8BAAD2/wAAAPX/AAAA9P8AAAD0/wEAAPT/AgAA9f8CAAD1/wEABPn/AwAG+P8EAAD5/wQAAPr/BAAA+v8FAAD5/wUABPj/BQAA+P8GAAD5/wYAAPr/BgAA+f/+/wD6//7/APn///8G+P/+/wD4//3/APn//f8E+v/9/wD6//z/APn//P8A+P/8/wACAPX/AAEA9f8AAAD1/wAAAAEA+f///wAAAQAAAQADAAcAAAAEAQAAAQABAAUAAAABAAABAAEACQAAAAEBAQEAAAEA+/8BAAAAAAABAPf/AQAAAAEAAAEA+f8DAAAAAAABAP//+v8AAAEDAQAAAQABAPj/AAABAAABAAMA+v8AAAEAAAEAAQD8/wAAAAABAAsAAQAAAAECAQAAAQAHAAEAAAABAAABAAkAAwAAAAEAAAEACQD//wAA",
          maxStateCount = new int[]{24, 18}
        },
        new Level()
        {
          title = "Pac",
          level = "AQAwAgAAAQAAAAAAAP//AAEA//8AAAAAAAMAAP7/AAEA/v8AAgD+/wADAP7/AAMA//8AAgAAAAACAAEAAAMAAQAAAAACAAMAAAEAAwEAAQADAgD//wADAAAAAAQA/v8ABAD//wAEAAEAAQQAAAABBAACAAEDAAMAAAMAAgAAAgADAAABAAIAAAIAAgAABAADAAABAAMAAP//AwAAAAADAAD///7/AP////8A/v8EAAD//wEAA///AAAA//8CAAAAAAQAAAEABAAAAgAEAAD//wQAAP3/AwACBAAEAAADAAQAAP7/AwAA/v8CAAD9/wEAAv7/AQAA/v8AAAD+////AP7//v8A/f/+/wL8////Av3/AAAC/f///wL9/wIAAv3/BAAA+/8EAAL7/wMAAvz/BAAC/P8CAAD8/wEAAvr/AQAC+/8AAAL5/wIAAvr/AgAA+/8CAAL4/wIAAPf/AwAA+P8DAAD5/wMAAvn/BAAA+v8DAAL6/wQAAvz/AwAC+/8BAAL8/wAAAvv///8C/P/+/wD7//7/Avn//v8C+v/+/wD3//7/APj//v8A+v///wL5////Avj///8A9////wD2/wAAA/f/AAAA+P8AAAD5/wAAAvr/AAAC+f8BAAL3/wEAA/f/AgAA+P8BAAD2/wEAA/X/AAAA9f///wD2//7/APb///8A9f8DAAD4/wQAAPf/BAAA9v8EAAD1/wQAAPb/AwAA9v8CAAP0//7/APX/AgAA9f8BAAP1//7/APP/AAAA9P8AAAD0////APT/AQAA9P8CAADz/wQAAPT/BAAA9P8DAADz/wMAAPP/AgAA+P/7/wDz/wEAAPP///8A8//+/wD4//j/APj//P8A+P/9/wD5//f/APn/+P8A+P/3/wD4//r/APj/9v8ABQAEAAD5//b/APj/+f8A+f/5/wD5//r/AAUAAQABBQD//wEFAP7/AAUAAAABBQACAAEFAAMAAQYABAABBgADAAEGAAIAAQYAAQABBgAAAAEGAP//AQYA/v8BBwD+/wEHAP//AQcAAAABBwABAAAHAAIAAAcAAwABBwAEAAEIAAQAAAgAAwABCAACAAAIAAEAAAgAAAAACAD+/wAIAP//AQkA/v8ACQD//wAJAAAAAAkAAQADCQACAAAJAAMAAAoAAgADCQAEAAAKAAEAAwoAAAADCwABAAMKAP7/AAoA//8ACwD+/wALAP//AAsAAAAADAAAAAAMAP7/AAwAAQAADAD//wANAAMAAAsAAwAACwACAAAMAAIAAAoABAAACgADAAALAAQAAAwABAAADAADAAANAP7/AA0A//8ADQAAAAANAAEAAA0ABAAADQACAAAOAP7/AA4A//8ADgAAAAAOAAEAAw4AAgAADgADAAAOAAQAAA8ABAAADwADAAAPAAIAAw8AAQADDwAAAAMPAP//AA8A/v8AEAABAAMQAAIAABAAAwAAEAAEAAAQAAAAABAA//8AEAD+/wARAP7/ABIA//8AEQD//wASAAAAABEAAAAAEgABAAASAAIAABEAAgAAEQAEAAARAAEAABEAAwAAEgAEAAASAAMAABIA/v8AEgD9/wARAPz/ABAA/f8AEAD8/wMPAPz/Aw8A/f8DDgD9/wANAPz/AA0A/f8ADgD8/wMSAPz/ABEA/f8ADAD9/wAMAPz/AAwA+v8ADQD6/wAOAPr/AA8A+v8AEAD6/wARAPr/ABIA+v8AEAD5/wAQAPj/AAwA+P8ADQD5/wAOAPn/AA8A+P8DEgD7/wARAPv/ABAA+/8ADwD7/wMOAPv/AA0A+/8ADAD7/wAMAPn/AA0A+P8ADgD4/wAPAPn/ABEA+f8AEgD5/wARAPj/ABIA+P8AEgD3/wARAPf/ABAA9/8DEAD2/wAPAPf/Aw0A9/8ADAD3/wAOAPf/Aw8A9v8DDgD2/wAMAPb/AA0A9v8AEgD2/wARAPb/ABIA9f8AEQD1/wAQAPX/AA8A9f8ADgD0/wAOAPX/AA0A9f8ADAD1/wAMAPT/AA0A9P8ADwD0/wAQAPT/ABEA9P8AEgD0/wASAPP/ABEA8/8AEADz/wAPAPP/Aw4A8/8ADQDz/wAMAPP/AA8A8v8DDgDy/wMQAPL/Aw8A8f8DDADy/wANAPL/AAwA8f8ADQDx/wAOAPH/ABAA8f8AEQDx/wASAPH/ABIA8v8AEQDy/wASAPD/ABEA8P8AEADw/wAPAPD/AA4A8P8ADQDw/wAMAPD/AAwA7/8ADQDv/wAOAO//AA8A7/8AEADv/wARAO//ABIA7/8ACwD0/wAKAPT/AAoA8/8DCwDy/wMLAPH/AAsA8P8ACwDv/wALAPP/AAoA8v8DCgDx/wMKAPD/AAoA7/8ACwD1/wAKAPX/AAkA9f8ACQD0/wAJAPH/AAkA8P8ACQDz/wAJAPL/AwkA7/8ACADv/wAIAPD/AAgA8v8ACADz/wAIAPX/AAgA9P8ACADx/wAGAPT/AAcA9P8ABwDx/wAHAPD/AAcA8/8ABwDv/wAGAO//AAYA8P8ABgDx/wAGAPL/AwYA8/8ABwDy/wAHAPX/AAYA9f8ABQD1/wAFAPT/AAUA8/8DBQDy/wMFAPH/AwUA8P8ABQDv/wAEAO//AAMA8P8AAwDy/wADAPP/AAQA8P8AAwDv/wADAPH/AAQA8f8ABADy/wMDAPT/AAQA9f8ABADz/wAEAPT/AAMA9f8AAQD1/wABAPT/AAEA8v8DAQDw/wACAO//AAEA7/8AAgDw/wAAAPH/AwIA8f8AAgDy/wACAPP/AAIA9f8AAgD0/wAAAPX/AAAA9P8AAQDz/wAAAPP/AwAA8v8DAQDx/wAAAPD/AAAA7/8A/v/v/wD//+//AP//8P8A///x/wD+//H/AP7/8/8A/v/0/wD///L/A///8/8A///1/wD///T/AP3/9f8A/v/y/wD+//D/AP3/7/8A/f/w/wD8//L/A/z/8/8A/f/x/wD9//L/AP3/9P8A/f/z/wD+//X/APz/9f8A+//0/wD8//T/APz/8f8A/P/w/wD8/+//APr/7/8A+//v/wD6//D/APr/8v8D+v/z/wD7//D/APv/8v8D+//z/wP7//H/A/r/8f8A+f/x/wD5/+//APn/8P8A+P/y/wD4//P/APn/8v8A+f/z/wD5//T/APv/9f8A+v/1/wD5//X/APf/9f8A+P/1/wD4//T/APr/9P8A9//0/wD2//P/A/f/8/8A9//y/wP4//H/APf/8f8A9//w/wD4//D/APf/7/8A9v/v/wD4/+//APn//P8A9P/8/wD5//3/APn/+/8A8//9/wD0//3/APX//f8A9v/9/wP3//3/APb//P8D9f/8/wP3//z/A/P//P8A8//7/wD0//v/APX/+/8A9v/7/wP3//v/APP/+v8A9P/6/wD1//r/APb/+v8A9//6/wD3//n/APb/+f8A9f/5/wD0//n/APP/+f8A8//4/wD0//j/APX/+P8A9v/4/wP3//j/APf/9/8D9v/3/wP1//f/A/T/9/8A8//3/wDz//b/APT/9v8A9f/2/wD2//b/A/f/9v8A9v/1/wD2//T/APX/9f8A9P/1/wDz//X/APP/9P8A9P/0/wD1//T/APX/8/8A9P/z/wDz//P/APb/8v8D9f/y/wP0//L/APP/8f8A8//y/wD0//H/APX/8f8A9v/x/wP2//D/APX/8P8A9P/w/wDz//D/APP/7/8A9P/v/wD1/+//AAEBAQQAEQADABEA9P/4//T/+P8DAAQAEQABABEA8v/4//L/+P8BAAQAEQD+/xEA7//4/+//+P/+/wQAEAD//xAA8P/3//D/9////wQAEQAAABEA8f/4//H/+P8AAAQAEQD//xEA8P/4//D/+P///wQAEQACABEA8//4//T/+P8CAAQADwAEAA8A9f/2//X/9v8EAAQADwADAA8A9P/2//T/9v8DAAQAEAAEABAA9f/3//X/9/8EAAQAEAABABAA8v/3//L/9/8BAAQADgABAA4A8v/1//L/9f8BAAQADwAAAA8A8f/2//H/9v8AAAQADQACAA0A8//0//P/9P8CAAQADwACAA8A8//2//P/9v8CAAQADQADAA0A9P/0//T/9P8DAAQADgADAA4A9P/1//T/9f8DAAQADgAEAA4A9f/1//X/9f8EAAQAEAADABAA9P/3//T/9/8DAAQADwABAA8A8v/2//L/9v8BAAQAEAAAABAA8f/3//H/9/8AAAQADwD//w8A8P/2//D/9v///wQADwD+/w8A7//2/+//9v/+/wQADQD+/w0A7//0/+//9P/+/wQADgD//w4A8P/1//D/9f///wQADQD//w0A8P/0//D/9P///wQADQAAAA0A8f/0//H/9P8AAAQADgAAAA4A8f/1//H/9f8AAAQADQABAA0A8v/0//L/9P8BAAEBAQEBAQEBAQEBAQEBAQEBAQE=",
          maxStateCount = new int[]{10, 5}
        },
        new Level()
        {
          title = "Cats and mouse",
          level = "AQA4AAAAAAD+/wMDAP//AAMA/f8AAwD8/wACAPz/AAEA/P8HAAD9/wAAAPz/AwYA/v8AAQD+/wcEAP3/AAUA/f8ABQD+/wAFAPz/AAMA+/8ABAD7/wQFAPv/AAUA//8ABgD8/wAEAP//AAcA/P8HBwD+/wcIAP7/AAgA/f8ACAD8/wAEAAAAAAQAAgADBAABAAAEAPr/AwQA+f8ABAD4/wIGAPv/BAYA+v8ABgD5/wAGAPj/AgIA+/8EAgD6/wACAPn/AAIA+P8CCQD+/wcKAP7/AAoA/f8ACgD8/wAKAPv/AAoA+v8ACQD6/wAIAPr/AAgA+f8ACAD4/wAIAPf/AAkA9/8ACgD3/wEGAP3/AAIA/f8AAgD+/wADAP7/AAEBAAABAAkA/v8AAAEBDgAEAPv/BQD7/wUA/f8DAP3/AwD//wQA//8EAAIABAD//wUA//8FAP3/AwD9/wMA+/8EAPv/BAD4/wAAAgAHAP7/AQD+/wAAAgAGAP7/BgD4/wAAAgAHAPz/AQD8/wAAAgACAP7/AgD4/wEB",
          maxStateCount = new int[]{35, 28}
        },
      }
    },

    new Chapter() {
			titleSID = TS.ID.EPILOGUE,
      requiredMultipassCount = 85,
      levels = new Level[]{
        new Level()
        {
          // The epilogue's title comes from TS.ID.EPILOGUE instead of a chapter ID, and it is the
          // last chapter, so its last level ends the table.
          title = "Left right up and down",
          level = "AQANAAAAAQD//wEGAP//AQAA//8EAwD//wQCAP//B/////8H/v///wQGAAMAAwYA/v8GBgD9/wQGAAAABgYAAQAEBgACAAYBAgABAQAGAAAAAAAAAQEABgD+/wAAAQEAAQEABgACAAAAAQABAQD/////AAABAAEBAAIA//8AAAE=",
          maxStateCount = new int[]{12, 6},
          introScene = "comicchapter5",
        },
        new Level()
        {
          title = "It's a me, Mr. Plumber",
          level    = "AQAgAAAAAAAAAAIBAAAAAgIAAAACAwAAAAYEAAAAAAQA//8ABAD+/wAEAP3/AAIA/f8AAwD9/wABAP3/AAAA/f8A///9/wD+//3/Af//AAAA/v8AAAD+/wEAB/7/AgAC/v8DAAL+/wQAAv7/BQAA/v8GAAD//wYAAAAABgACAQAGAAICAAYAAgMABgAGBAAGAAAEAAcAA////P8EAQD8/wQDAPz/BAIAAgAAAP7/AAACAAMAAAD//wAAAgAEAAAAAAAAAAABAAIA/v8AAP7/BAACAP7/AQD+/wUAAgD+/wIA/v8GAAIA/v8GAAIABgACAP//BgADAAYAAgAAAAYABAAGAAAAAAEAAwAAAAAAAAABAP7/AQAAAAAAAQADAAYAAAA=",
          maxStateCount = new int[]{14, 7}
        },
        new Level()
        {
          title = "Minefield",
          level    = "AQAfAAAA///9/wMAAP3/BAEA/f8EAgD9/wQDAP3/AwMA/v8EAgD+/wQBAP7/BAAA/v8E///+/wT/////BAAA//8EAQD//wEDAP//BAMAAAAEAgAAAAQBAAAABAAAAAAE//8AAAQCAP//BAIAAQAEAwABAAMBAAEABP//AQADAAABAAQDAPz/BwIA/P8HAQD8/wf///z/BwAA/P8HBAD8/wYAAAEAAAD8/wAAAAABAAEA/P8AAAAAAAAAAAAAAQADAPz/AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAEA///8/wAAAAAAAAAAAQAAAAAAAAAAAAAAAAAAAQACAPz/AAAAAAEAAQD8/wAAAAAAAAAAAAABAP///P8AAAAAAAAAAAAAAQACAPz/AAAAAAEAAQD8/wAAAAAAAAAAAAAAAAAB",
          maxStateCount = new int[]{24, 17}
        },
        new Level()
        {
          title = "Gang of Four",
          level = "AQBfAAAAAAD//wEBAP//AQIA//8BAwD//wEAAAAAAAEAAAAAAgAAAAADAAAAAAEAAQAAAgABAAADAAEAAAQAAQAAAgACAAADAAIAAAQAAgAAAAABAAD//wEAAAIAAwAEAwADAAQEAAMABAQABAAGAwAEAAACAAQAAP//BwAA//8GAAD//wMABv//AgAA//8FAAD//wQABAIABQAAAwAFAAAEAAUAAAQABgAAAwAGAAACAAYAAAIABwAAAQAHAAAAAAgAAAAABwAAAQAIAAADAAcAAAUACQAGBAAIAAAEAAcAAAAACQAEAQAJAAQFAAgAAAQACQAGAAADAAb+/wMABgEACgAGAAAKAAYEAAoABAUACgAEAAALAAABAAsAAAAADAAAAQAMAAAEAAsAAAQADAAABAANAAADAA0AAAIADQAAAQANAAAAAA0AAAIADgAAAwAOAAABAA4AAAUACwAABQAMAAAFAA0AAAYADQAABgAOAAABAA8AAAIADwAAAwAPAAAGAA8AAAYAEAAABgARAAYGABIABgMAEAAAAgAQAAABABAAAAYAEwAGAwARAAQCABEABAEAEQAEBwARAAYFABEABgUABwAABgAUAAMHABIABgUAEgAGBQATAAYHABMABgEBAQEAAgEAAAADAAAAAAIBAP//AwAAAAACAQD+/wMAAAABAQACAQAEAAQAAAABAAIBAAQACQAAAAACAQAFAAkAAAABAQEBAQACAQAAAAoAAAAAAgEAAQAKAAAAAQEBAAIDAAcAEQAHABIABwATAAAAAAIDAAYAEQAGABIABgATAAAAAAIDAAUAEQAFABIABQATAAAAAQEBAQEB",
          maxStateCount = new int[]{10, 5}
        },
        new Level()
        {
          title = "Lasermania",
          level    = "AQAcAAAA///+/wcAAP7/AAEA/v8GAgD+/wACAP//BwEA//8HAAD//wf/////Bv//AAAGAAAAAAABAAAAAAIAAAAAAgABAAMBAAEAAAAAAQAA//8BAAb7//7/Afz//v8F/v/8/wL///z/BAAA/P8EAQD8/wQCAPz/BAQA/f8CBAD+/wQEAP//BAQAAAAEBAABAAQBAQEBAQEBAQH///7/GQD///z/AAD8/wEA/P8CAPz/AQD8/wAA/P8AAPz/AAD8/wEA/P8CAPz/AgD8/wEA/P8AAPz////8/////P////z/AAD8/wEA/P8CAPz/AgD8/wIA/P8CAPz/AQD8/wAA/P////z/AAIBAP///v8AAAACAQAAAP//AAAAAgEAAQD//wAAAAIBAAIA//8AABkABAD+/wQA/v8EAP7/BAD+/wQA/v8EAP7/BAD//wQAAAAEAAAABAAAAAQA//8EAP//BAD//wQA//8EAAAABAABAAQAAQAEAAEABAABAAQAAAAEAP//BAD+/wQA/v8EAP7/BAD+/wACAQABAP7/AAAAAgEA/////wAAAAIBAP//AAAAAAACAQD//wEAAAA=",
          maxStateCount = new int[]{10, 5}
        },
        new Level()
        {
          title = "Beam me up Scotty",
          level = "AQARAAAA+f8DAAP5/wIABfz//v8A/P///wH7////APv//v8F/f8AAAX9////APv/AAAF/P8AAAD9//7/Bfn//f8F+f/8/wP///3/Bf///P8D//8DAAP//wIABf3/AAAB+f/9//n/AgD//wIA///9//v//v/9//7/+/8AAA==",
          maxStateCount = new int[]{10, 5}
        },
        new Level()
        {
          title = "Jaws",
          level = "AQAzAAAAAAD+/wL///7/Av////8C//8AAAIAAAAAAgAA//8AAQD+/wABAP//AAEAAAAAAgD+/wACAP//AgIAAAAAAwAAAAIDAP//AgMA/v8CAQABAAD//wIAAgAAAgACAQACAAACAAIAAAMAAgACAwADAAICAAMAAgEAAwAAAAADAAD//wMAAgEA/f8B//8EAAIAAAQAAgEA+/8D//8GAAIAAAYAAv//BwAC//8IAAIAAAgAAgEABAAAAgAEAAADAAQAAgEACQAEAQAFAAABAPz/BgIABgAAAQAGAAAAAAcAAAEABwAAAQAIAAACAAgAAAMACAACAwAHAAICAAcAAgMABgACCAABAP7/AAD+/wEA/v8AAP7/AQD+/wAA/v8AAP7/AAD+/wgAAAD+/////v8AAP7////+/wAA/v////7////+/////v8IAAAA////////AAD///////8AAP//////////////////CAAAAAAA//8AAAAAAAD//wAAAAAAAP//AAD//wAA//8AAAgAAQAAAAAAAAABAAAAAAAAAAEAAAAAAAAAAAAAAAAAAAAIAAEA//8CAP//AQD//wIA//8BAP//AgD//wIA//8CAP//CAACAAAAAwAAAAIAAAADAAAAAgAAAAMAAAADAAAAAwAAAAgAAgD//wMA//8CAP//AwD//wIA//8DAP//AwD//wMA//8IAAIA/v8DAP7/AgD+/wMA/v8CAP7/AwD+/wMA/v8DAP7/CAAAAAIA//8CAAAAAgD//wIAAAACAP//AgD//wIA//8CAAgAAQACAAAAAgABAAIAAAACAAEAAgAAAAIAAAACAAAAAgAIAAIAAgADAAIAAgACAAMAAgACAAIAAwACAAMAAgADAAIACAACAAMAAwADAAIAAwADAAMAAgADAAMAAwADAAMAAwADAAgAAQADAAIAAwABAAMAAgADAAEAAwACAAMAAgADAAIAAwAIAAAAAwD//wMAAAADAP//AwAAAAMA//8DAP//AwD//wMAAQgAAAAEAP//BAAAAAQA//8EAAAABAD//wQA//8EAP//BAAIAAEABAAAAAQAAQAEAAAABAABAAQAAAAEAAAABAAAAAQACAAAAAYA//8GAAAABgD//wYAAAAGAP//BgD//wYA//8GAAgAAQAGAAAABgABAAYAAAAGAAEABgAAAAYAAAAGAAAABgAIAAAABwD//wcAAAAHAP//BwAAAAcA//8HAP//BwD//wcACAAAAAgA//8IAAAACAD//wgAAAAIAP//CAD//wgA//8IAAgAAQAIAAAACAABAAgAAAAIAAEACAAAAAgAAAAIAAAACAAIAAIABAADAAQAAgAEAAMABAACAAQAAwAEAAMABAADAAQAAAABAAEA/P8AAAEIAAIACAADAAgAAgAIAAMACAACAAgAAwAIAAMACAADAAgACAACAAcAAwAHAAIABwADAAcAAgAHAAMABwADAAcAAwAHAAgAAQAHAAIABwABAAcAAgAHAAEABwACAAcAAgAHAAIABwAIAAIABgADAAYAAgAGAAMABgACAAYAAwAGAAMABgADAAYA",
          maxStateCount = new int[]{14, 7}
        },
        new Level()
        {
          title = "Lasermania II",
          level = "AQAnAAAA///+/wMAAP7/BgEA/v8HAgD+/wADAP7/A/////8HAAD//wMBAP//BgIA//8DAwD//wADAAAAAAIAAAAGAQAAAAMAAAAAB///AAAA//8BAAAAAAEAAwEAAQAGAgABAAMDAAEABwMAAgADAgACAAcBAAIABgAAAgAA//8CAAP///z/BP7//P8BAAD8/wQBAPz/BAIA/P8EAwD8/wQFAP7/BAUA//8EBQAAAAQFAAEABAUAAgAEBQD9/wH7//7/Afz//v8FAQEBAQEBAQEBAQACAQD/////AAACAAIBAAAAAAAAAAACAQABAP7/AAAAAgEAAgACAAAAAAIBAAMAAQAAAAACAQAAAP7/AAAAAgEAAQD//wAAAAIBAAIAAAAAAAACAQABAAEAAAAAAgEAAQACAAAAAwH///7/",
          maxStateCount = new int[]{34, 17}
        },
        new Level()
        {
          title = "Sentipede",
          level = "AQAsAAAAAgAEAAABAAUABAAABAAAAQAEAAD//wQAAP7/BAAA/f8EAAD9/wMAAP3/AgAA/f8BAAD9/wAAAP3///8A/v///wD/////AAAA//8AAQD//wACAP//AAIAAAAAAgACAAACAAEAAAIAAwAA//8FAAb9/wUABPz/AQAE+////wP8////BwIA/v8EAAD+/wb+//7/BAMABAAHAwAAAAcDAAIABPv/AwAD/P8DAAcAAP3/AwQAAAAD//8GAAMEAAQAAQEABgAC+/8BAAL+//3/AgIA/f8CBAACAAL9/wYAAgACAQADAAQAAAAAAAIBAAMAAAAAAAACAQAAAP7/AAAAAAIBAPz/AwAAAAAAAgEA/P///wAAAAAAAgEA//8FAAAAAAEdAAEABAD9/wQA/f///wIA//8CAAQAAQAEAAEABQABAAUAAQAFAAEABQABAAUAAQAFAAEABQABAAUAAQAFAAEABQABAAUAAQAFAAEABQABAAUAAQAFAAEABQABAAUAAQAFAAEABQABAAUAAQAFAAEABQABAAUAHQD8/wEA/P8BAPz/AQD8/wEA/P8BAPz/AQD8/wEA/P8BAPz/AQD8/wEA/f8BAP3///8CAP//AgAEAP3/BAD9/wEA/P8BAPz/AQD8/wEA/P8BAPz/AQD8/wEA/P8BAPz/AQD8/wEA/P8BAPz/AQD8/wEA/P8BAB0A/v/+//7//v/+//7//v/+//7//v/+//7//v/+//7//v/+//7//v/+//7//v/+//7//v/+//7//v/+////AgD//wIABAD9/wQA/f////7////+//7//v/+//7//v/+//7//v/+//7//v/+//7//v/+//7//v8bAAIA/v8CAP7/AgD+/wIA/v8CAP7/AgD+/wIA/v8CAP7/AgD+/wIA/v8CAP7/AgD+/wIA/v8CAP7/AgD+/wIA/v8CAP7/AgD+/wIA/v8CAAQA/f8EAP3///8CAP//AgD+/wIA/v8CAP7/AgD+/x0AAwACAAMAAgADAAIAAwACAAMAAgADAAIAAwACAAMAAgADAAIAAwACAAMAAgADAAIAAwACAAMAAgADAAIAAwACAAMAAgADAAIAAwACAAMAAgADAAIAAwACAAMAAgACAAIAAgAEAP3/BAD9////AgD//wIAAgAbAP3/BQD9/wUA/f8FAP3/BQD9/wUA/f8FAP3///8CAP//AgAEAP3/BAD9/wUA/f8FAP3/BQD9/wUA/f8FAP3/BQD9/wUA/f8FAP3/BQD9/wUA/f8FAP3/BQD9/wUA/f8FAP3/BQD9/wUA/f8FAA==",
          maxStateCount = new int[]{36, 28}
        }
      }
    },
	};

  /// <summary>
  /// These indices are static, so the chosen level persists across scene loads; in built-in mode
  /// they must point at an existing chapter and level.
  /// </summary>
  public static int currentChapterIndex = 0;
  public static int currentLevelIndex = 0;

  /// <summary>
  /// Start treats NotInitialized like BuiltinLevel, and CommunityLevel and LevelEditorTest read
  /// customLevel.
  /// </summary>
  public enum GameLevelMode { NotInitialized, BuiltinLevel, CommunityLevel, LevelEditorTest };
  /// <summary>
  /// In this class, only Pause, through IsInitState, and Playing are tested.
  /// </summary>
  public enum GameMode { Pause, Playing, Success, Failure };
  /// <summary>
  /// Static, like the indices, so the mode chosen before a scene loads is what Start sees.
  /// </summary>
  public static GameLevelMode gameLevelMode = GameLevelMode.NotInitialized;
  /// <summary>
  /// Used in CommunityLevel and LevelEditorTest modes; an editor test also keeps its working
  /// solution here.
  /// </summary>
  public static Level customLevel = null;

  /// <summary>
  /// Called once by Start for a built-in tutorial level, after its tiles exist.
  /// </summary>
  public delegate void QuickGuideInit(GUIBehaviour gui);

  /// <summary>
  /// One level entry, used both for the built-in table and for customLevel.
  /// </summary>
  public class Level {
    /// <summary>
    /// Forms the PlayerPrefs key of a community level's solution.
    /// </summary>
    public int levelId;
    public string title;
    public string desc;
    /// <summary>
    /// A null author shows the title alone in Start.
    /// </summary>
    public string author;
    /// <summary>
    /// Serialized level data, passed to DeserializeLevel as-is.
    /// </summary>
    public string level;
    public bool blinkTutorial;
    /// <summary>
    /// A non-null value marks a tutorial level, whose program is read from solution instead of
    /// PlayerPrefs and is never saved.
    /// </summary>
    public QuickGuideInit quickGuideInit;
    public int[] maxStateCount;
    public string introScene;
    public bool isSolvable;

    /// <summary>
    /// For a tutorial level, the program loaded at start. For a custom level in editor-test mode,
    /// it holds the program written back by SerializeCurrentSolution.
    /// </summary>
    public string solution;
    /// <summary>
    /// Names bound in order to the non-start states of a tutorial level's program and stored in
    /// gui.namedStates.
    /// </summary>
    public string[] statesNames;
	}
	/// <summary>
	/// A chapter groups levels under a localized title ID.
	/// </summary>
	public class Chapter {
    public TS.ID titleSID;
    public Level[] levels;
    /// <summary>
    /// Stays 0 unless a chapter entry sets it.
    /// </summary>
    public int requiredMultipassCount = 0;
  }

}
