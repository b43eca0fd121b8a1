/*
 * Tests that opening built-in level 7 of the first chapter through Play(0, 6) builds its board,
 * description, start state and file counter. They also check what happens to a solution saved
 * under LevelSolution_0_6 before the scene starts: a good one is rebuilt in the program grid, and
 * a malformed one is dropped, leaving only the start state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OpenLevelTests
{
    /// <summary>
    /// Stored before the scene starts so the level picks it up. The test expects two states, with
    /// the start's first link going to the other state.
    /// </summary>
    const string FirstTurnSolution = "AwBg/hAAMP+QAGL+KwAAAAAA\nAQD/AQIAAAAAAAAAAAAAAAAAAAAAAAAA";

    static StateBehaviour[] GridStates() => GameBehaviour.instance.programGrid.GetComponentsInChildren<StateBehaviour>();

    [Fact]
    public void BuiltInLevelShowsItsTilesTitleStartStateAndFileCounter()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        host.Play(0, 6);

        var tiles = LevelConstructorBehaviour.instance.plansza;
        Assert.Equal(10, tiles.Count);
        // Every tile lies on row -1, and four of them are switches.
        Assert.All(tiles.Keys, k => Assert.Equal(-1, k.y));
        Assert.Single(tiles.Values, t => t.GetComponent<FileIconBehaviour>() != null);
        Assert.Equal(4, tiles.Values.Count(t => t.GetComponent<SwitchFloorBehaviour>() != null));
        Assert.Equal("Level 7: Back and forth and back again", TestHost.Text("txtLevelDescription"));
        // The level has one start state, program 1.
        Assert.Equal(new[] { 1 }, GameBehaviour.instance.startStates.Keys.ToArray());
        Assert.Equal("0/1", TestHost.Text("txtFileCount"));
        Assert.Single(GridStates());
    }

    [Fact]
    public void SavedSolutionIsRestoredIntoTheGrid()
    {
        using var host = new TestHost();
        PlayerPrefs.SetString("LevelSolution_0_6", FirstTurnSolution);
        host.Start("MainGame");
        host.Play(0, 6);

        Assert.Equal(FirstTurnSolution, GameBehaviour.instance.solution);
        var start = GameBehaviour.instance.startStates[1];
        Assert.Equal(2, GridStates().Length);
        var link = start.transforms[0];
        Assert.Equal(0, link.colorTo);
        Assert.NotSame(start, link.destination);
        Assert.True(link.bezier.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("not base64!")]
    [InlineData("AwAAAAAA\nAQD/BQAAAAAAAAAAAA==")]
    public void MalformedSolutionIsRejectedAndTheGridReset(string saved)
    {
        using var host = new TestHost();
        PlayerPrefs.SetString("LevelSolution_0_6", saved);
        host.Start("MainGame");
        host.Play(0, 6);

        // A rejected solution clears the stored text and resets the grid to the lone start state
        // with no links.
        Assert.Equal(string.Empty, GameBehaviour.instance.solution);
        var state = Assert.Single(GridStates());
        Assert.Same(GameBehaviour.instance.startStates[1], state);
        Assert.Empty(state.transforms);
    }
}
