/*
 * Builds programs on level 7 through simulated taps and drags, then checks what the game does with
 * them. The tests cover running, painting tiles, saving and restoring solutions, and the tutorial
 * pages. Helpers turn world positions into screen coordinates for the command strings and open the
 * program panel. They also add states linked from the second start state. States are found as
 * StateBehaviour children of the program grid, and the start state is read from GameBehaviour
 * after each level load.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class TouchTests
{
    static void Run(string command) => Host.Run(command);
    static GUIBehaviour Gui => GUIBehaviour.instance;
    static StateBehaviour[] States() => Gui.programGridObj.GetComponentsInChildren<StateBehaviour>();
    static StateBehaviour Start1 => GameBehaviour.instance.startStates[1];
    static string At(Component c) => At(c.transform.position);
    /// <summary>
    /// Projects a world point through the GUI camera and formats it as whole pixels "x,y".
    /// InvariantCulture keeps the text in the form the command parser reads, whatever the machine's
    /// locale.
    /// </summary>
    static string At(Vector3 world)
    {
        var p = Gui.GetComponent<Camera>().WorldToScreenPoint(world);
        return string.Format(CultureInfo.InvariantCulture, "{0:F0},{1:F0}", p.x, p.y);
    }

    /// <summary>
    /// Chapter 0, level 6 is the level shown as "Poziom 7" in Polish, so the level index is
    /// zero-based. Dragging the corner slider to x 600 and waiting a second switches to program
    /// mode; dragging it to x 100 switches back to view mode. The caller owns and disposes the
    /// returned host.
    /// </summary>
    static TestHost OpenLevel7WithProgramPanel()
    {
        var host = new TestHost();
        host.Start("MainGame");
        host.Play(0, 6);
        Run("drag CornerSlider 600,300");
        Run("wait 1");
        Assert.Equal(GUIBehaviour.GUIMode.ProgramMode, Gui.guiMode);
        return host;
    }

    /// <summary>A state dragged from its button to the point, linked from the start state by colour 0.</summary>
    static StateBehaviour AddLinkedState(string button, string point)
    {
        Run($"drag {button} {point}");
        // The new state is the last one that is not the start state and has no links yet. It must
        // be found before the link is made, because afterwards only the start state's links
        // change.
        var state = States().Last(s => s != Start1 && !s.transforms.Any());
        // Tapping the start state selects it, so the colour button dropped on the new state makes
        // a link from the start state.
        Run($"tap {At(Start1)}");
        Run($"drag btnColor0 {At(state)}");
        return state;
    }

    [Fact]
    public void ProgramWrittenByTouchRunsTheRobot()
    {
        using var host = OpenLevel7WithProgramPanel();
        var left = AddLinkedState("btnStateLeft", "500,300");
        Assert.Same(left, Start1.transforms[0].destination);
        Assert.Equal(new Vector2(-1, 0), left.positionChange);

        // The program can only be run from view mode, so the panel is closed first.
        Run("drag CornerSlider 100,300");
        Run("wait 1");
        Assert.Equal(GUIBehaviour.GUIMode.ViewMode, Gui.guiMode);
        Run("click btnPlay");
        Run("wait 2.1");
        Assert.Equal(new Vector2(0, -1), Levels.Cell(Levels.Robots()[0]));
    }

    [Fact]
    public void TappedTileTakesThePaintColour()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        host.Play(0, 6);
        Run("click btnColorTile2");
        Run("tap tile:-4,-1");
        Assert.Equal(2, Levels.At<FloorBehaviour>(-4, -1).Color);
        Assert.Equal(0, Levels.At<FloorBehaviour>(-3, -1).Color);
    }

    [Fact]
    public void SolutionRoundTripsThroughPlayerPrefs()
    {
        using var host = OpenLevel7WithProgramPanel();
        var left = AddLinkedState("btnStateLeft", "500,300");
        Run($"tap {At(left)}");
        // Dropping colour 1 on the selected state itself makes a self-link, which is restored
        // below as transforms[1] pointing back at the same state with colorTo 1.
        Run($"drag btnColor1 {At(left)}");
        Run("drag CornerSlider 100,300");
        Run("click btnColorTile3");
        Run("tap tile:3,-1");
        Run("call Game.SerializeCurrentSolution");

        // Loading the level again restores the states, links and painted tile from the saved
        // solution. NotSame checks that the link leads to a new state and not back to the start.
        host.Play(0, 6);
        var start = Start1;
        var restored = start.transforms[0].destination;
        Assert.NotSame(start, restored);
        Assert.Equal(new Vector2(-1, 0), restored.positionChange);
        Assert.Same(restored, restored.transforms[1].destination);
        Assert.Equal(1, restored.transforms[1].colorTo);
        Assert.Equal(3, Levels.At<FloorBehaviour>(3, -1).Color);
        Assert.Equal(2, States().Length);
    }

    [Fact]
    public void SolutionOfAnotherVersionLeavesTheStartStatesSnapped()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        host.Play(0, 6);
        var snapped = Start1.transform.localPosition;
        // Writes a solution string straight under this level's key. After reloading, the start
        // state must keep the snapped position and no extra state may appear.
        PlayerPrefs.SetString("LevelSolution_0_6", "AgA=\nAAA=");
        host.Play(0, 6);

        Assert.Equal(snapped, Start1.transform.localPosition);
        Assert.Single(States());
    }

    [Theory]
    [InlineData(GameBehaviour.GameLevelMode.CommunityLevel, "CommunityLevelSolution_42")]
    [InlineData(GameBehaviour.GameLevelMode.LevelEditorTest, null)]
    public void SolutionIsKeptPerKindOfLevel(GameBehaviour.GameLevelMode mode, string key)
    {
        using var host = new TestHost();
        host.Start("MainGame");
        // A community level needs an author. For the level editor test the solution is written
        // back to customLevel.solution instead of PlayerPrefs, which is why its key is null.
        GameBehaviour.customLevel = new GameBehaviour.Level { levelId = 42, title = "T", author = mode == GameBehaviour.GameLevelMode.CommunityLevel ? "someone" : null, solution = string.Empty,
                                                             level = Levels.Level(Levels.Robot(0, 0), Levels.File(0, 1)) };
        GameBehaviour.gameLevelMode = mode;
        Engine.LoadScene("MainGame");
        Run("wait 0.1");
        Run("click btnColorTile1");
        Run("tap tile:0,1");
        Run("call Game.SerializeCurrentSolution");

        var saved = key == null ? GameBehaviour.customLevel.solution : PlayerPrefs.GetString(key);
        Engine.LoadScene("MainGame");
        Run("wait 0.1");
        Assert.NotEmpty(saved);
        Assert.Equal(1, Levels.At<FloorBehaviour>(0, 1).Color);
    }

    [Fact]
    public void TutorialAdvancesOnlyOnThePagesAction()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        host.Play(0, 0);
        Run("wait 1");
        // The first five pages advance only through the next button.
        for (int page = 0; page < 5; page++)
        {
            Assert.Equal(page, Gui.currentQuickGuidePage);
            Run("click btnQuickGuideNext");
        }
        // On page 5, Play is the wrong action: the page stays and the error sound plays once more.
        int errors = Gui.sndError.playCount;
        Run("click btnPlay");
        Assert.Equal(5, Gui.currentQuickGuidePage);
        Assert.Equal(errors + 1, Gui.sndError.playCount);

        Run("drag CornerSlider 600,300");
        Run("wait 1");
        Assert.Equal(6, Gui.currentQuickGuidePage);
        Run("drag ProgramGrid 400,300");
        Run("wait 1");
        Assert.Equal(7, Gui.currentQuickGuidePage);

        var page7 = Gui.QuickGuidePages[7];
        // Page 7 accepts only a down state dropped at its v1 offset from the program grid. An up
        // state there keeps the page, and a down state dropped off the grid must neither advance
        // nor log an exception.
        Run($"drag btnStateUp {At(Gui.programGridObj.transform.position + (Vector3)page7.v1)}");
        Assert.Equal(7, Gui.currentQuickGuidePage);
        var exceptions = new System.Collections.Generic.List<string>();
        Debug.output = line => { if (line.StartsWith("Exception")) exceptions.Add(line); };
        Run("drag btnStateDown 100,100");
        Assert.Equal(7, Gui.currentQuickGuidePage);
        Assert.Empty(exceptions);
        Assert.Single(States());
        Run($"drag btnStateDown {At(Gui.programGridObj.transform.position + (Vector3)page7.v1)}");
        Assert.Equal(8, Gui.currentQuickGuidePage);
        // The state dropped for the page is registered under the name NODE1.
        Assert.Equal(new Vector2(0, -1), Gui.namedStates["NODE1"].positionChange);
    }

    [Fact]
    public void TutorialPlayPageMovesOnToTheLastPageOnceTheLevelIsSolved()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        host.Play(0, 0);
        Run("wait 1");
        // Loads a solution that solves level 0 and jumps to the second-to-last page, the one that
        // asks for Play. After 2 seconds the run has not finished; after 8 the level is solved and
        // the guide moves to the last page.
        GameBehaviour.instance.DeserializeSolution(Levels.Always(0));
        int playPage = Gui.QuickGuidePages.Length - 2;
        Gui.currentQuickGuidePage = playPage;
        Run("click btnPlay");
        Run("wait 2");
        Assert.Equal(playPage, Gui.currentQuickGuidePage);
        Run("wait 6");

        Assert.Equal(GameBehaviour.GameMode.Success, GameBehaviour.instance.gameMode);
        Assert.Equal(playPage + 1, Gui.currentQuickGuidePage);
        Assert.True(Gui.txtQuickGuide.gameObject.activeSelf);
    }

    [Fact]
    public void StatesSnapToTheGridAndOneDroppedOffItIsRemoved()
    {
        using var host = OpenLevel7WithProgramPanel();
        // Dropped a few pixels away from 500,300, the state must still land on a multiple of 16 in
        // local coordinates.
        Run("drag btnStateUp 503,297");
        var up = States().Single(s => s.positionChange == new Vector2(0, 1));
        Assert.Equal(0, up.transform.localPosition.x % 16);
        Assert.Equal(0, up.transform.localPosition.y % 16);

        Run("drag btnStateDown 960,300");
        // A state dropped at x 960, off the grid, must be gone from the grid and from the whole
        // scene.
        Assert.DoesNotContain(States().Concat(Object.FindObjectsOfType<StateBehaviour>()), s => s.positionChange == new Vector2(0, -1));
    }

    [Fact]
    public void DeletingAStateRemovesTheLinksToIt()
    {
        using var host = OpenLevel7WithProgramPanel();
        var left = AddLinkedState("btnStateLeft", "500,300");
        // The link's curve is kept before deleting, so the test can check it is hidden once the
        // state it points to is removed.
        var link = Start1.transforms[0].bezier;
        Run($"tap {At(left)}");
        Run("tap btnDeleteState");

        Assert.Empty(Start1.transforms);
        Assert.False(link.gameObject.activeSelf);
        Assert.Single(States());
    }

    [Fact]
    public void EditingAfterARunAsksToRestartFirst()
    {
        using var host = OpenLevel7WithProgramPanel();
        Run("click btnPlay");
        Run("wait 0.5");
        // Dropping a state while the run is under way adds nothing and shows the restart hint.
        Run($"drag btnStateUp 500,300");
        Run("wait 1");

        Assert.Single(States());
        Assert.Equal(TS.T(TS.ID.PRESS_RESTART), Gui.txtQuickGuide.text);
        Assert.True(Gui.txtQuickGuide.gameObject.activeSelf);
    }

    [Fact]
    public void BackWithATutorialOpenAsksToCloseIt()
    {
        using var host = new TestHost();
        host.Start("MainGame");
        host.Play(0, 0);
        // With a tutorial open, Escape asks whether to close it. No keeps page 0, and Yes closes
        // the tutorial, setting the page to -1. With the tutorial closed, Escape toggles the main
        // panel on and then off.
        Run("key Escape");
        Assert.True(Gui.yesNoDialogBox.gameObject.activeSelf);
        Assert.Equal(TS.T(TS.ID.WANT_TO_CLOSE_TUTORIAL), Gui.yesNoDialogBox.txtMessage.text);
        Run("click btnNo");
        Assert.Equal(0, Gui.currentQuickGuidePage);

        Run("key Escape");
        Run("click btnYes");
        Assert.Equal(-1, Gui.currentQuickGuidePage);
        Assert.False(Gui.yesNoDialogBox.gameObject.activeSelf);
        Run("key Escape");
        Assert.True(Gui.pnlMain.activeSelf);
        Run("key Escape");
        Assert.False(Gui.pnlMain.activeSelf);
    }
}
