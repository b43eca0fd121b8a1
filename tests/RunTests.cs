/*
 * Tests what happens while programs run: built-in level 7 gets solved, and custom levels check
 * robot deaths on walls, gaps, sentinels and lasers, the switch modes, sentinel patrols,
 * teleports, restart and achievement reports. Most build a level with the Levels helpers, Open it
 * after MainGame has started, press play or step, and advance game time with Engine.RunSeconds.
 * The waits put each check before or after a particular move.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Levels;
using Mode = SwitchBehaviour.SwitchMode;

public class RunTests
{
    /// <summary>Level 7 of chapter 1 solved: reverse on painted tiles at x 0, 3, -2 and 5.</summary>
    public const string Level7Solution = "AwCg/hAAOP8QAAAAAAA4/5z/AAAAAAAAAAAAAAAAAAAAAAQAAAAAAP//AQMA//8C/v///wEFAP//Ag==\nAQD/AQIAAgIAAAMAAwMAAAAAAgAAAAAAAAAAAAAAAAAAAAAAAA==";

    /// <summary>
    /// One frame after the click lets the game act on it before the next check.
    /// </summary>
    static void Click(string name) { Host.Click(name); Engine.Frame(); }
    static void Wait(float s) => Engine.RunSeconds(s);
    static bool Alive(ProgramBehaviour p) => p.gameObject.activeSelf;

    [Fact]
    public void SolutionPlayedCollectsEveryFileAndShowsTheStats()
    {
        using var host = new TestHost();
        PlayerPrefs.SetString("LevelSolution_0_6", Level7Solution);
        host.Start("MainGame");
        host.Play(0, 6);
        Click("btnPlay");
        // Waits up to 40 s of game time, a second at a time, stopping as soon as the mode reaches
        // Success.
        for (int i = 0; i < 40 && GameBehaviour.instance.gameMode != GameBehaviour.GameMode.Success; i++) Wait(1);

        Assert.Equal("1/1", TestHost.Text("txtFileCount"));
        Assert.True(GUIBehaviour.instance.pnlLevelStats.activeSelf);
        Assert.True(LevelStatsBehaviour.transitionsCount > 0);
        Assert.Equal(LevelStatsBehaviour.transitionsCount.ToString(), TestHost.Text("txtTransitionsCount"));
    }

    [Fact]
    public void RobotDiesOnAWallAndTheLevelStaysUnsolved()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        // The robot moves up from its only tile into a wall, while the file stays far away. The
        // level therefore stays Playing with 0/1 files.
        Open(Level(Robot(0, 0), File(3, 3)), Always(0));
        Click("btnPlay");
        Wait(3);

        Assert.False(Alive(Robots()[0]));
        Assert.Equal(GameBehaviour.GameMode.Playing, GameBehaviour.instance.gameMode);
        Assert.Equal("0/1", TestHost.Text("txtFileCount"));
        // The explosion can already be back in its pool or still running, and either shows that
        // one played.
        Assert.True(ExplosionBehaviour.pool.Count > 0 || Object.FindObjectsOfType<ExplosionBehaviour>().Length > 0);
    }

    [Fact]
    public void RobotDiesWhereNoFloorIsUnderIt()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        Open(Level(Robot(0, 0), Floor(0, 1)), Always(0));
        // With the walls disabled, nothing stops the robot at the edge. It is still alive at 2.5 s
        // and then dies in the empty cell (0, 2) past the floor at (0, 1).
        LevelConstructorBehaviour.instance.decorationContainer.gameObject.SetActive(false);
        Click("btnPlay");
        Wait(2.5f);
        Assert.True(Alive(Robots()[0]));
        Wait(1.5f);

        Assert.False(Alive(Robots()[0]));
        Assert.Equal(new Vector2(0, 2), Cell(Robots()[0]));
    }

    [Fact]
    public void RobotDiesOnASentinel()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        Open(Level(Robot(0, 0), Sentinel(0, 1)), Always(0));
        Click("btnPlay");
        Wait(3);

        Assert.False(Alive(Robots()[0]));
        Assert.True(At<SentinelBehaviour>(0, 1).gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LiveLaserKillsUnlessASwitchTurnsItOffBeforeMidStep(bool switchBeside)
    {
        using var host = new TestHost();
        host.Start("MainGame");
        // With the switch, the second robot steps onto it on the same move the first robot enters
        // the laser cell, and the switch turns the laser off in time.
        var beside = switchBeside ? Switch(2, 1, Mode.Toggle, new[] { (0, 1) }) : Floor(2, 1);
        Open(Level(Robot(0, 0), Laser(0, 1, true), Robot(2, 0), beside), Always(0));
        Click("btnPlay");
        Wait(2);

        Assert.Equal(1, GameBehaviour.instance.gameStep);
        Assert.Equal(switchBeside, Alive(At<ProgramBehaviour>(0, 0)));
        Assert.Equal(!switchBeside, At<SecurityWallBehaviour>(0, 1).state);
    }

    [Fact]
    public void SentinelWalksItsWayPointsAndStepMovesOneStep()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        // The robot at (3, 3) stays put, which keeps the level running. Each step press advances
        // gameStep by one, and the sentinel goes one cell per step from (0, 0) to (0, 2) and back.
        Open(Level(Sentinel(0, 0, (0, 2), (0, 0)), Floor(0, 1), Floor(0, 2), Robot(3, 3)), Always(4));
        var sentinel = At<SentinelBehaviour>(0, 0);
        var seen = new System.Collections.Generic.List<Vector2>();
        for (int i = 1; i <= 6; i++)
        {
            Click("btnStep");
            Wait(1.5f);
            Assert.Equal(i, GameBehaviour.instance.gameStep);
            seen.Add(Cell(sentinel));
        }

        Assert.Equal(new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(0, 2), new Vector2(0, 1), new Vector2(0, 0), new Vector2(0, 1) }, seen);
    }

    [Theory]
    [InlineData(Mode.Toggle, false, false)]
    [InlineData(Mode.OnOff, false, true)]
    [InlineData(Mode.PressAndHold, true, false)]
    public void SwitchCrossedByARobotActsByItsMode(Mode mode, bool laserAfter, bool switchAfter)
    {
        using var host = new TestHost();
        host.Start("MainGame");
        // The robot moves right across the switch, which is linked to the live laser at (5, 5). At
        // 2.2 s it is on the switch and the laser is off in every mode. After it leaves: Toggle
        // keeps the laser off with the switch off, OnOff keeps the laser off with the switch on,
        // and PressAndHold turns the laser back on.
        Open(Level(Robot(0, 0), Switch(1, 0, mode, new[] { (5, 5) }), Floor(2, 0), Floor(3, 0), Laser(5, 5, true)), Always(3));
        Click("btnPlay");
        Wait(2.2f);
        Assert.False(At<SecurityWallBehaviour>(5, 5).state);
        Wait(1.8f);

        Assert.Equal(laserAfter, At<SecurityWallBehaviour>(5, 5).state);
        Assert.Equal(switchAfter, At<SwitchBehaviour>(1, 0).state);
    }

    [Theory]
    [InlineData(Mode.Toggle)]
    [InlineData(Mode.PressAndHold)]
    public void RobotSteppingOffASwitchAndBackPressesItAgain(Mode mode)
    {
        using var host = new TestHost();
        host.Start("MainGame");
        // From (1, 0) the robot goes left onto the switch, right, left onto it again, right, and
        // right into the laser cell (2, 0). Either way the laser is on when it arrives, so it dies
        // there.
        var leftRightLeftRightRight = Solution(new[] { 255, 2, 3, 2, 3, 3 }, new[] { (0, 0, 1, 0), (1, 0, 2, 0), (2, 0, 3, 0), (3, 0, 4, 0), (4, 0, 5, 0) });
        Open(Level(Switch(0, 0, mode, new[] { (2, 0) }), Robot(1, 0), Laser(2, 0, false), Floor(3, 0)), leftRightLeftRightRight);
        Click("btnPlay");
        Wait(3.2f);
        Assert.Equal(mode == Mode.PressAndHold, At<SecurityWallBehaviour>(2, 0).state);
        Wait(2);
        Assert.True(Alive(Robots()[0]));
        Wait(1.3f);

        Assert.False(Alive(Robots()[0]));
        Assert.Equal(new Vector2(2, 0), Cell(Robots()[0]));
    }

    [Fact]
    public void SwitchesThatResetEachOtherSettleWithOneOn()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        // Both robots press switches that each list the other, on the same move. The run must
        // finish within 20 s of real time, and exactly one switch ends up on.
        Open(Level(Robot(0, 0), Switch(1, 0, Mode.Toggle, new (int, int)[0], new[] { (1, 2) }), Floor(2, 0),
                   Robot(0, 2), Switch(1, 2, Mode.Toggle, new (int, int)[0], new[] { (1, 0) }), Floor(2, 2)), Always(3));
        Click("btnPlay");
        Assert.True(System.Threading.Tasks.Task.Run(() => Wait(2.2f)).Wait(20000));

        Assert.Single(new[] { At<SwitchBehaviour>(1, 0), At<SwitchBehaviour>(1, 2) }, s => s.state);
    }

    [Fact]
    public void PressedSwitchReleasesItsLinkedSwitches()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        // The OnOff switch at (1, 0) turns the laser off. The Toggle switch at (3, 0), which lists
        // it, then turns (1, 0) off again, and the laser comes back on.
        Open(Level(Robot(0, 0), Switch(1, 0, Mode.OnOff, new[] { (5, 5) }), Floor(2, 0),
                   Switch(3, 0, Mode.Toggle, new (int, int)[0], new[] { (1, 0) }), Floor(4, 0), Laser(5, 5, true)), Always(3));
        Click("btnPlay");
        Wait(3.2f);
        Assert.True(At<SwitchBehaviour>(1, 0).state);
        Wait(1);

        Assert.False(At<SwitchBehaviour>(1, 0).state);
        Assert.True(At<SecurityWallBehaviour>(5, 5).state);
    }

    [Fact]
    public void EachStepTurnsUnitsOnFromWhereTheLastOneLeftThem()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        Open(Level(Robot(0, 0), Floor(0, 1), Floor(0, 2), Sentinel(2, 0, (2, 2)), Floor(2, 1), Floor(2, 2)), Always(0));
        var units = new AnimatedGameObjectBehaviour[] { Robots()[0], At<SentinelBehaviour>(2, 0) };
        var start = units.Select(u => u.transform.rotation).ToArray();
        // After the first step both units keep their starting rotation, and each later step adds
        // 180° about x.
        for (int moves = 0; moves < 3; moves++)
        {
            Click("btnStep");
            Wait(1.5f);
            for (int i = 0; i < units.Length; i++)
                Assert.Equal(start[i] * Quaternion.Euler(180f * moves, 0, 0), units[i].transform.rotation);
        }
    }

    [Fact]
    public void TeleportMovesARobotToItsDestination()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        // The robot steps onto the teleport at (0, 1), lands on (3, 3), and moves on up to (3, 4).
        // The aura effect has shown at least twice, counting pooled and active ones.
        Open(Level(Robot(0, 0), Teleport(0, 1, 3, 3), Floor(3, 3), Floor(3, 4)), Always(0));
        Click("btnPlay");
        Wait(3.1f);

        Assert.True(Alive(Robots()[0]));
        Assert.Equal(new Vector2(3, 4), Cell(Robots()[0]));
        Assert.True(AuraBehaviour.pool.Count + Object.FindObjectsOfType<AuraBehaviour>().Length >= 2);
    }

    [Fact]
    public void RestartPutsTheBoardBack()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        // The start goes to a move-right state that loops on colour 0 and follows colour 1 to a
        // second state with colour 2. The painted tile (2, 0) is colour 1, so it is repainted to
        // 2, and the robot then moves off the board.
        var program = Solution(new[] { 255, 3, 3 }, new[] { (0, 0, 1, 0), (1, 0, 1, 0), (1, 1, 2, 2), (2, 0, 2, 0) }, (2, 0, 1));
        Open(Level(Robot(0, 0), Switch(1, 0, Mode.OnOff, new[] { (5, 5) }), File(2, 0), Laser(5, 5, true),
                   Sentinel(0, 3, (2, 3)), Floor(1, 3), Floor(2, 3), File(4, 4)), program);
        Click("btnPlay");
        Wait(5);
        Assert.False(Alive(Robots()[0]));
        Assert.Equal(2, At<FloorBehaviour>(2, 0).Color);
        Assert.False(At<FileIconBehaviour>(2, 0).fileIcon.gameObject.activeSelf);

        // Restart must put back every piece of state the run changed: the file count and icon, the
        // step, the robot's cell and program state, the sentinel, the switch, the laser and the
        // tile's colour.
        Click("btnRestart");
        Wait(0.1f);
        Assert.Equal("0/2", TestHost.Text("txtFileCount"));
        Assert.True(At<FileIconBehaviour>(2, 0).fileIcon.gameObject.activeSelf);
        Assert.Equal(0, GameBehaviour.instance.gameStep);
        Assert.True(Alive(Robots()[0]));
        Assert.Equal(new Vector2(0, 0), Cell(Robots()[0]));
        Assert.Same(GameBehaviour.instance.startStates[1], Robots()[0].programPosition.CurrentState);
        Assert.Equal(new Vector2(0, 3), Cell(At<SentinelBehaviour>(0, 3)));
        Assert.False(At<SwitchBehaviour>(1, 0).state);
        Assert.True(At<SecurityWallBehaviour>(5, 5).state);
        Assert.Equal(1, At<FloorBehaviour>(2, 0).Color);
    }

    [Fact]
    public void DeathReportsItsAchievementOnce()
    {
        using var host = new TestHost();
        // Moving left in built-in level 7 kills the robot each run. reports logs every call, so a
        // count of 1 over two runs means the game itself reported only once.
        PlayerPrefs.SetString("LevelSolution_0_6", Always(2));
        host.Start("MainGame");
        host.Play(0, 6);
        for (int run = 0; run < 2; run++)
        {
            Click("btnPlay");
            Wait(4);
            Assert.False(Alive(Robots()[0]));
            Click("btnRestart");
        }

        var reports = GooglePlayGames.PlayGamesPlatform.Instance.reports;
        Assert.Equal(1, reports.Count(r => r == "ACHIEVEMENT_ID_CRASHED_ON_SECURITY_WALL"));
    }
}
