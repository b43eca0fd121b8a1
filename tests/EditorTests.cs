/*
 * Tests of the level editor scene, driven by text commands and checked on
 * LevelConstructorBehaviour's plansza map of cells to tiles and on LevelEditorGUIBehaviour. Editor
 * gives each test a fresh host already in the LevelEditor scene, and Place picks a piece button
 * and taps grid cells with it. The tests cover placing and clearing pieces with the walls drawn
 * around them, configuring pieces with the wrench, round trips of the level text, the save slots
 * dialog, and playing the level from the editor and coming back.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Levels;

public class EditorTests
{
    static void Run(string command) => Host.Run(command);
    static LevelConstructorBehaviour Level => LevelConstructorBehaviour.instance;
    static LevelEditorGUIBehaviour Gui => LevelEditorGUIBehaviour.instance;

    /// <summary>
    /// The caller owns the returned host and disposes it through its using declaration.
    /// </summary>
    static TestHost Editor()
    {
        var host = new TestHost();
        host.Start("LevelEditor");
        Run("wait 0.1");
        return host;
    }

    /// <summary>
    /// "tile:x,y" taps a grid cell. Plain "tap x,y" further down uses screen coordinates.
    /// </summary>
    static void Place(string piece, params (int x, int y)[] cells)
    {
        Run("click btnPiece" + piece);
        foreach (var c in cells) Run($"tap tile:{c.x},{c.y}");
    }

    [Fact]
    public void TapsPlacePiecesAndTheWallsFollow()
    {
        using var host = Editor();
        Place("Floor", (0, 0), (1, 0));
        Place("Program", (0, 1));
        Run("wait 0.1");
        // The program piece counts as a tile. It is a ProgramFloorBehaviour, which the lookup
        // through FloorBehaviour finds.
        Assert.Equal(3, Level.plansza.Count);
        Assert.IsType<ProgramFloorBehaviour>(At<FloorBehaviour>(0, 1));
        // Three placements report the first-element achievement only once.
        Assert.Single(GooglePlayGames.PlayGamesPlatform.Instance.reports, "ACHIEVEMENT_ID_FIRST_ELEMENT");
        // Skip(1) drops the container's own transform, which GetComponentsInChildren includes.
        // Walls then lie in the empty cells beside tiles, e.g. (-1, 0) left of (0, 0) and (1, 1)
        // right of the program.
        var walls = Level.decorationContainer.GetComponentsInChildren<Transform>().Skip(1).Select(t => Cell(t)).ToList();
        Assert.Contains(new Vector2(-1, 0), walls);
        Assert.Contains(new Vector2(2, 0), walls);
        Assert.Contains(new Vector2(1, 1), walls);

        Place("Clear", (1, 0));
        Run("wait 0.1");
        Assert.Equal(2, Level.plansza.Count);
        walls = Level.decorationContainer.GetComponentsInChildren<Transform>().Skip(1).Select(t => Cell(t)).ToList();
        // Clearing (1, 0) leaves an empty cell next to (0, 0), so a wall is drawn there now.
        Assert.Contains(new Vector2(1, 0), walls);

        Run("click btnPieceFloor");
        // With Floor selected, twelve long drags and then a tap leave the count at 2, so no tile
        // is added by them.
        for (int i = 0; i < 12; i++) Run("drag 990,300 10,300");
        Run("tap 500,300");
        Assert.Equal(2, Level.plansza.Count);
    }

    [Fact]
    public void WrenchConfiguresSwitchesSentinelsTeleportsAndRefusesFloors()
    {
        using var host = Editor();
        Place("Floor", (0, 0), (2, 0));
        Place("Switch", (1, 0), (3, 0));
        Place("LasersV", (1, 1));
        Place("Sentinel", (0, 2));
        Place("Teleport", (2, 2));
        Run("wait 0.1");
        Run("click btnWrench");
        // Taken before the tap so the check counts exactly one new play: the wrench on a plain
        // floor is refused with the error sound.
        int errors = Gui.sndError.playCount;
        Run("tap tile:0,0");
        Assert.Equal(errors + 1, Gui.sndError.playCount);

        // With the wrench on the switch at (1, 0), the next taps link the laser at (1, 1) and the
        // switch at (3, 0) to it, and the mode button sets PressAndHold.
        Run("tap tile:1,0");
        Run("tap tile:1,1");
        Run("tap tile:3,0");
        Run("click btnSwitchModePressAndHold");
        var sw = At<SwitchBehaviour>(1, 0);
        Assert.Equal(new[] { At<SecurityWallBehaviour>(1, 1) }, sw.securityWalls);
        Assert.Equal(new[] { At<SwitchBehaviour>(3, 0) }, sw.otherSwitches);
        Assert.Equal(SwitchBehaviour.SwitchMode.PressAndHold, sw.switchMode);

        Run("click btnWrench");
        Run("tap tile:0,2");
        // Three adds and one remove leave two waypoints, going upward from the sentinel at (0, 2):
        // (0, 3) and (0, 4).
        Run("click btnAddWayPoint");
        Run("click btnAddWayPoint");
        Run("click btnAddWayPoint");
        Run("click btnRemoveWayPoint");
        Assert.Equal(new[] { new Vector2(0, 3), new Vector2(0, 4) }, At<SentinelBehaviour>(0, 2).wayPoints);

        Run("click btnWrench");
        // After the wrench picks the teleport, the next tap sets its destination to that cell's
        // transform.
        Run("tap tile:2,2");
        Run("tap tile:0,0");
        Assert.Same(Level.plansza[new IntPair(0, 0)].transform, At<TeleportBehaviour>(2, 2).destination);
        Assert.True(Gui.wasModified);
    }

    [Fact]
    public void WayPointsCanBeAddedAfterTheEditorIsLoadedAgain()
    {
        using var host = Editor();
        // Loads the scene twice within the same host, so the second pass checks that adding a
        // waypoint still works after a reload. When the sentinel panel is hidden, null goes to
        // Assert.Single and the test fails.
        for (int load = 0; load < 2; load++)
        {
            Run("scene LevelEditor");
            Place("Sentinel", (0, 0));
            Run("wait 0.1");
            Run("click btnWrench");
            Run("tap tile:0,0");
            Run("click btnAddWayPoint");
            Assert.Single(Gui.panelSentinelOptions.activeSelf ? ((SentinelFloorBehaviour)Level.plansza[new IntPair(0, 0)].GetComponent<FloorBehaviour>()).wayPointObjs : null);
        }
    }

    [Fact]
    public void RobotAndSentinelPlacedInALasersLineAreLeftAlone()
    {
        using var host = Editor();
        var exceptions = new System.Collections.Generic.List<string>();
        // Collects logged lines that start with "Exception", so an error thrown inside the scene
        // fails the test below.
        Debug.output = line => { if (line.StartsWith("Exception")) exceptions.Add(line); };
        Place("LasersV", (0, 0));
        Place("Floor", (0, 1), (0, -1));
        Run("wait 0.2");
        // The program and the sentinel go into the vertical laser's line above and below it. They
        // must stay active and log no exception.
        Place("Program", (0, 1));
        Place("Sentinel", (0, -1));
        Run("wait 0.2");

        Assert.Empty(exceptions);
        Assert.True(At<ProgramBehaviour>(0, 1).gameObject.activeSelf);
        Assert.True(At<SentinelBehaviour>(0, -1).gameObject.activeSelf);
    }

    [Fact]
    public void EveryPieceRoundTripsThroughTheLevelText()
    {
        using var host = Editor();
        // Covers every tile kind, and the switch both lists lasers and other switches and starts
        // on.
        var text = Level(Floor(0, 0), Robot(0, -1, 3), File(0, 1), Laser(1, 0, true, false), Laser(2, 0, false),
                         Switch(1, 1, SwitchBehaviour.SwitchMode.OnOff, new[] { (1, 0) }, new[] { (3, 1) }, true),
                         Switch(3, 1, SwitchBehaviour.SwitchMode.Toggle, new[] { (2, 0) }),
                         Sentinel(3, 0, (3, 3), (4, 3)), Teleport(2, 1, 0, 0));
        // Loads twice, each followed by a wait, so loading over an existing level must also work.
        // Serializing must give back exactly the same text, tile order included.
        Assert.True(Level.DeserializeLevel(text));
        Run("wait 0.1");
        Assert.True(Level.DeserializeLevel(text));
        Run("wait 0.1");

        Assert.Equal(text, Level.SerializeLevel());
        Assert.Equal(3, At<ProgramBehaviour>(0, -1).programNumber);
        Assert.False(At<SecurityWallBehaviour>(1, 0).initState);
    }

    /// <summary>
    /// Each text must make DeserializeLevel return false rather than build a level.
    /// </summary>
    [Theory]
    [InlineData("AgABAAAAAAAAAAA=")]
    [InlineData("AQABAAAAAAAAAAk=")]
    public void WrongVersionOrTileTypeIsRejected(string text)
    {
        using var host = Editor();
        Assert.False(Level.DeserializeLevel(text));
    }

    [Fact]
    public void SlotsDialogSavesOverwritesLoadsAndDeletes()
    {
        using var host = Editor();
        Place("Floor", (0, 0));
        Run("click btnSave");
        Run("click FileSelectorItem");
        // Ok with an empty name leaves the input dialog open, so a name is required. "One" is
        // typed next.
        Run("click fldValue");
        Run("click btnOk");
        Assert.True(GameObject.Find("pnlInputDialog"));
        Run("click fldValue One");
        Run("click btnOk");
        Place("Floor", (1, 0));
        foreach (var name in new[] { "Two", "Three" })
        {
            Run("click btnSave");
            // The item after the last used slot is a new slot: slot numbers on screen are
            // one-based, while the UserLevel keys are zero-based.
            Run("click FileSelectorItem#" + (PlayerPrefs.GetInt("UserLevelCount") + 1));
            Run("click fldValue " + name);
            Run("click btnOk");
        }
        Assert.Equal(3, PlayerPrefs.GetInt("UserLevelCount"));
        var small = PlayerPrefs.GetString("UserLevel0");

        Place("Floor", (2, 0));
        // Saving into the second slot asks to overwrite. The count stays 3, and the name "Two" is
        // kept with the current level stored under UserLevel1.
        Run("click btnSave");
        Run("click FileSelectorItem#2");
        Run("click btnYes");
        Run("click btnOk");
        Assert.Equal(3, PlayerPrefs.GetInt("UserLevelCount"));
        Assert.Equal("Two", PlayerPrefs.GetString("UserLevelFilename1"));
        Assert.Equal(Level.SerializeLevel(), PlayerPrefs.GetString("UserLevel1"));

        Run("click btnLoad");
        // Deleting the second entry shifts "Three" from index 2 down to index 1 and lowers the
        // count to 2.
        Run("click btnDelete#2");
        Run("click btnYes");
        Assert.Equal(2, PlayerPrefs.GetInt("UserLevelCount"));
        Assert.Equal("Three", PlayerPrefs.GetString("UserLevelFilename1"));
        // Loading the first slot brings back the one-floor level saved first, along with its name.
        Run("click FileSelectorItem");
        Run("wait 0.1");
        Assert.Equal(small, Level.SerializeLevel());
        Assert.Equal("One", Gui.levelName);
    }

    [Fact]
    public void LevelTestedFromTheEditorIsSolvedAndFoundAgain()
    {
        using var host = Editor();
        Place("Program", (0, 0));
        Place("Floor", (0, 1));
        Place("Document", (0, 2));
        Run("wait 0.1");
        var text = Level.SerializeLevel();
        // The program at (0, 0), moving up with Always(0), passes the floor and reaches the
        // document at (0, 2). The 4 s wait lets that finish and mark the custom level as solvable.
        Run("play test");
        Run("wait 0.1");
        Assert.Equal(GameBehaviour.GameLevelMode.LevelEditorTest, GameBehaviour.gameLevelMode);
        GameBehaviour.instance.DeserializeSolution(Always(0));
        Run("click btnPlay");
        Run("wait 4");
        Assert.True(GUIBehaviour.instance.pnlLevelSummary.activeSelf);
        Assert.True(GameBehaviour.customLevel.isSolvable);

        // Back in the editor the same level text is loaded and still solvable. Any new placement
        // clears isSolvable.
        Run("scene LevelEditor");
        Run("wait 0.1");
        Assert.Equal(text, Level.SerializeLevel());
        Assert.True(GameBehaviour.customLevel.isSolvable);
        Place("Floor", (1, 1));
        Assert.False(GameBehaviour.customLevel.isSolvable);
    }
}
