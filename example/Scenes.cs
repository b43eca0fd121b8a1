// The host's scene registry: each scene built in code with the objects and fields its scripts
// touch, buttons wired to their handlers as the engine's inspector would. Screen: 1000x600 pixels;
// the GUI camera shows 60 pixels a world unit and the canvas counts in pixels.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static Kit;

/// <summary>
/// Each builder is registered by name and creates its whole scene in code: cameras, canvas, panels
/// and behaviours, with their fields set directly.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The GUI camera sits at z -110 and the canvas 10 in front of it, at -100. MainGame's
    /// quick-guide helpers at GuiZ - 1 sit at -101, nearer the camera than the canvas.
    /// </summary>
    public const float GuiZ = -100;

    /// <summary>
    /// The screen size is set before any scene builds, because GuiBase and Panel read it.
    /// </summary>
    public static void Register()
    {
        Screen.width = 1000;
        Screen.height = 600;
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("Title", Title);
        Engine.RegisterScene("MainGame", MainGame);
        Engine.RegisterScene("LevelEditor", EditorScene.LevelEditor);
    }

    /// <summary>The achievements object, created once and kept across scenes.</summary>
    public static void Achievements()
    {
        // Every scene builder calls this first. An existing instance makes it return without a
        // second object.
        if (SteamStatsAndAchievements.instance) return;
        Go("Achievements").With<SteamStatsAndAchievements>();
    }

    /// <summary>The logo, then its outro, then the title.</summary>
    static void Splash()
    {
        Achievements();
        var cam = Go("MainCamera", null, new Vector3(0, 0, -10));
        cam.tag = "MainCamera";
        cam.With<Camera>();
        cam.With<MotionBlur>();
        // The logo's states last 3 seconds and 1 second, and the first is played at once.
        var logo = Go("Logo").With<Animator>(a =>
        {
            a.stateNames.AddRange(new[] { "mhlogo1", "mhlogo2" });
            a.stateLengths.AddRange(new[] { 3f, 1f });
        });
        logo.Play("mhlogo1");
        Go("Splash").With<SplashBehaviour>(b =>
        {
            b.animatedObject = logo;
            b.finalObject = Go("Final");
            b.btnStartGame = Go("btnStartGame");
            b.txtAuthorizing = Go("txtAuthorizing");
            // The next scene is named "Title", one of the names registered above.
            b.nextScene = "Title";
        });
    }

    /// <summary>The title menu: community levels, level stats, credits, thank-you, yes/no dialog.</summary>
    static void Title()
    {
        Achievements();
        var board = BoardCamera();
        var g = GuiBase();
        var root = g.root;
        // The title controller sits on the GUI camera's object, like the GUI controllers in the
        // other scenes.
        var title = g.camera.gameObject.With<TitleScreenBehaviour>();
        Settings(title, g, board.camera);
        title.pnlMain = Panel("pnlMain", root);
        var stats = Panel("pnlLevelStats", root);
        // The stats panel shows a count label that starts at "0".
        var levelStats = stats.With<LevelStatsBehaviour>(s => s.txtTransitionsCount = Label("txtTransitionsCount", stats.transform, 0, 60, "0"));
        Button("btnStartGame", stats.transform, 0, -100, 160, 50, levelStats, "OnStartGameButtonClick", label: "CONTINUE");
        // The community list gets the stats behaviour in its pnlLevelStats field.
        var community = Community.LevelsPanel(root, levelStats);
        // Credits is not a Panel: it is 600x600 with no image, and UI leaves it active.
        var credits = UI("Credits", root, 0, 0, 600, 600, false);
        credits.With<CreditsBehaviour>();
        Label("txtCredits", credits.transform, 0, 0, "Credits", 600, 600);
        var thanks = Panel("pnlThankYou", root);
        var thankYou = thanks.With<ThankYouBehaviour>();
        Button("btnGreenlight", thanks.transform, 0, 90, 300, 50, thankYou, "OnSteamGreenlightClick");
        Button("btnHomepage", thanks.transform, 0, 30, 300, 50, thankYou, "OnHomepageClick");
        Button("btnBackToMenu", thanks.transform, 0, -30, 300, 50, thankYou, "OnBackToMenuClick");
        Button("btnExitGame", thanks.transform, 0, -90, 300, 50, thankYou, "OnExitGameClick");
        // Each menu button passes a GameObject to SetCurrentPanel: the community panel, the
        // credits or the thank-you panel. The buttons sit at y = 60, 0 and -60.
        Button("btnCommunityLevels", root, 0, 60, 300, 50, title, "SetCurrentPanel", community.gameObject);
        Button("btnCredits", root, 0, 0, 300, 50, title, "SetCurrentPanel", credits);
        Button("btnThankYou", root, 0, -60, 300, 50, title, "SetCurrentPanel", thanks);
        Button("btnBack", root, 40, -40, 50, 50, title, "OnBackButtonClick", ax: 0, ay: 1);
        // These two fields are set after LevelsPanel, which leaves them for its caller.
        community.yesNoDialogBox = YesNoDialog(root);
        community.pnlProgress = Panel("pnlProgress", root);
    }

    /// <summary>
    /// Groups what GuiBase makes, so that Settings and the scene builders can take it as one value.
    /// </summary>
    public class Gui
    {
        public Camera camera;
        public Canvas canvas;
        public Transform root;
        public AudioSource click, error;
    }

    /// <summary>GUI camera and canvas; the GUI controller sits on the camera's object.</summary>
    public static Gui GuiBase()
    {
        var g = new Gui();
        var cam = Go("GUICamera", null, new Vector3(0, 0, GuiZ - 10));
        // An orthographic size of 600 / 2 / 60 = 5 makes the view 10 units tall, which is 600
        // pixels at 60 pixels a unit.
        g.camera = cam.With<Camera>(c => { c.orthographic = true; c.orthographicSize = Screen.height / 2f / 60f; });
        // under the camera, so that the GUI controller on it translates the labels
        var canvasObj = UI("Canvas", cam.transform, 0, 0, Screen.width, Screen.height, false);
        // At local z 10 with scale 1/60, the 1000x600 pixel canvas spans about 16.67 by 10 world
        // units, which fills the camera's view.
        canvasObj.transform.localPosition = new Vector3(0, 0, 10);
        canvasObj.transform.localScale = Vector3.one / 60f;
        g.canvas = canvasObj.With<Canvas>(c => c.worldCamera = g.camera);
        g.root = canvasObj.transform;
        // Two AudioSources on the camera: the first becomes click and the second error.
        g.click = cam.With<AudioSource>();
        g.error = cam.With<AudioSource>();
        return g;
    }

    /// <summary>A full-screen panel, inactive until a script opens it.</summary>
    public static GameObject Panel(string name, Transform parent, bool active = false)
    {
        // Every panel is 1000x600 with an Image, centred on its parent.
        var p = UI(name, parent, 0, 0, Screen.width, Screen.height);
        p.SetActive(active);
        return p;
    }

    public static YesNoDialogBoxBehaviour YesNoDialog(Transform parent)
    {
        var p = Panel("pnlYesNoDialog", parent);
        var dlg = p.With<YesNoDialogBoxBehaviour>();
        dlg.txtMessage = Label("txtMessage", p.transform, 0, 60, "", 600, 80);
        Button("btnYes", p.transform, -80, -60, 120, 50, dlg, "OnYesClicked", label: "OK_BUTTON");
        // Only the No button is stored on the dialog. Yes is reached through its wired handler.
        dlg.btnNo = Button("btnNo", p.transform, 80, -60, 120, 50, dlg, "OnNoClicked", label: "No");
        return dlg;
    }

    /// <summary>The board's view: a centre the camera orbits and the perspective camera.</summary>
    public static (Transform center, Camera camera) BoardCamera()
    {
        var center = Go("CameraCenter");
        var camObj = Go("BoardCamera", center.transform);
        camObj.tag = "MainCamera";
        // The board camera has a 60° field of view and stays at the centre's origin, with no local
        // offset.
        var cam = camObj.With<Camera>(c => c.fieldOfView = 60);
        camObj.With<Bloom>();
        camObj.With<MotionBlur>();
        return (center.transform, cam);
    }

    public static void Settings(GUIBaseBehaviour gui, Gui g, Camera boardCamera)
    {
        // Shared by the title, game and editor controllers, which all derive from
        // GUIBaseBehaviour.
        gui.sndClick = g.click;
        gui.sndError = g.error;
        gui.audioMixer = new AudioMixer();
        // The TV effect sits 1 unit in front of the GUI camera, as its child.
        gui.tvEffect = Go("TVEffect", g.camera.transform, new Vector3(0, 0, 1));
        gui.tvEffect.With<TVBehaviour>();
        gui.mainCamera2 = boardCamera.gameObject;
        gui.directionalLight = Go("DirectionalLight").With<Light>();
        gui.pnlBackground = Panel("pnlBackground", g.root);
    }

    static void MainGame()
    {
        // Follows the same build order as the editor: shared objects first, then prefabs, ground,
        // board camera, constructor and GUI.
        Achievements();
        var pieces = Pieces.Build();
        Pieces.Ground();
        var board = BoardCamera();
        var level = pieces.BuildConstructor();
        var g = GuiBase();
        var root = g.root;

        // quick guide helpers (their Start runs before the game's, which may use them)
        var hand = Go("QuickGuideHand", g.camera.transform.parent, new Vector3(0, 0, GuiZ - 1)).With<QuickGuideHandBehaviour>();
        var arrowObj = Go("QuickGuideArrow", null, new Vector3(0, 0, GuiZ - 1));
        arrowObj.With<MeshRenderer>();
        var arrow = arrowObj.With<QuickGuideArrowBehaviour>();
        var vizierObj = Go("QuickGuideVizier", null, new Vector3(0, 0, GuiZ - 1));
        vizierObj.With<MeshRenderer>();
        var vizier = vizierObj.With<QuickGuideVizierBehaviour>();

        var quickText = Label("txtQuickGuide", root, 0, 170, "", 700, 100);
        // The quick-guide text's transmission sound lives on the text's own object.
        var quickGuideText = quickText.gameObject.With<QuickGuideTextBehaviour>(q => q.sndTransmission = quickText.gameObject.With<AudioSource>());

        var gui = g.camera.gameObject.With<GUIBehaviour>();
        gui.txtQuickGuide = quickGuideText;
        Settings(gui, g, board.camera);
        gui.canvas = g.canvas;
        gui.Canvas2 = root;
        gui.cameraCenter = board.center;
        gui.mainCamera = board.camera;
        gui.floorLayerMask = 1 << FloorLayer;
        gui.quickguideHand = hand;
        gui.quickguideArrow = arrow;
        gui.quickguideVizier = vizier;
        // the tutorial's picture per language (English keeps the scene's own)
        var codes = new[] { "EN", "PL", "IT", "DE", "ES", "PT", "RU", "FR" };
        // The array has eight slots. The loop starts at 1, so slot 0, English, stays null.
        gui.tutorialGraphicsReplacement = new GameObject[codes.Length];
        for (int i = 1; i < codes.Length; i++)
        {
            // Each iteration copies the code, so every builder uses its own code, for example
            // "pnlTutorialGraphics_PL" for slot 1.
            var code = codes[i];
            gui.tutorialGraphicsReplacement[i] = Engine.Prefab(() => UI("pnlTutorialGraphics_" + code, null, 0, 0, 800, 500));
        }

        // program panel: slides in from the left; its corner tab stays on screen
        var panel = UI("panelProgram", root, -1000, 0, 923.81f, Screen.height, true, 1, 0.5f, 1, 0.5f);
        gui.panelProgram = (RectTransform)panel.transform;
        var viewport = UI("ProgramScroll", panel.transform, 30, 20, 820, 520);
        // RectMask2D clips the 4000x4000 grid to the 820x520 viewport.
        viewport.With<RectMask2D>();
        var grid = UI("ProgramGrid", viewport.transform, 0, 0, 4000, 4000);
        var scroll = viewport.With<ProgramScrollAreaBehaviour>(s => { s.content = (RectTransform)grid.transform; s.viewport = (RectTransform)viewport.transform; });
        gui.programScrollRect = scroll;
        gui.programGridObj = grid;
        gui.dummyObj = UI("Dummy", viewport.transform, 0, 0, 1, 1, false);
        gui.btnColorLinkFrom = UI("btnColorLinkFrom", viewport.transform, 0, 0, 24, 24).GetComponent<Image>();
        gui.btnColorLinkTo = UI("btnColorLinkTo", viewport.transform, 0, 0, 24, 24).GetComponent<Image>();
        // Anchored at the panel's bottom-right but pivoted on its own bottom-left, so the 60x60
        // tab lies just outside the panel's right edge.
        gui.cornerSliderObj = UI("CornerSlider", panel.transform, 0, 20, 60, 60, true, 1, 0, 0, 0);
        // state buttons in the order of the solution's type codes: up, down, left, right, stay
        var moves = new[] { new Vector2(0, 1), new Vector2(0, -1), new Vector2(-1, 0), new Vector2(1, 0), Vector2.zero };
        var names = new[] { "Up", "Down", "Left", "Right", "Stay" };
        gui.stateButtons = new Button[5];
        gui.statePrefabs = new GameObject[5];
        // The state buttons have no target, so no click is wired here. They are stacked 80 apart
        // at y = 160, 80, 0, -80 and -160 from the panel's left edge.
        for (int i = 0; i < 5; i++)
        {
            gui.stateButtons[i] = Button("btnState" + names[i], panel.transform, 40, 160 - 80 * i, 56, 56, null, null, ax: 0);
            // Copied per iteration, so each prefab captures its own move vector.
            var move = moves[i];
            gui.statePrefabs[i] = Engine.Prefab(() =>
            {
                var s = UI("State" + names[i], null, 0, 0, 64, 64);
                s.tag = "State";
                s.With<StateBehaviour>(b => b.positionChange = move);
                return s;
            });
        }
        // The palette has no image and sits inside the grid. Colour buttons 0 to 3 sit 48 away to
        // the left, up, right and down, and the delete button sits at the (48,48) corner.
        var palette = UI("ColorPalette", grid.transform, 0, 0, 1, 1, false);
        gui.colorPaletteObj = palette;
        gui.colorButtons = new GameObject[4];
        var offsets = new[] { new Vector2(-48, 0), new Vector2(0, 48), new Vector2(48, 0), new Vector2(0, -48) };
        for (int i = 0; i < 4; i++)
            gui.colorButtons[i] = UI("btnColor" + i, palette.transform, offsets[i].x, offsets[i].y, 28, 28);
        gui.btnDeleteState = Button("btnDeleteState", palette.transform, 48, 48, 28, 28, gui, "OnDeleteStateBtnClicked");
        // The arrow-head prefab is made first because the curve prefab's behaviour references it.
        var arrowHead = Engine.Prefab(() => { var a = UI("BezierArrow", null, 0, 0, 16, 16, false); a.With<BezierArrowBehaviour>(); return a; });
        gui.BezierCurvePrefab = Engine.Prefab(() =>
        {
            var b = UI("BezierCurve", null, 0, 0, 1, 1, false);
            b.With<LineRenderer>();
            var handle = UI("Handle", b.transform, 0, 0, 24, 24);
            // The curve's handle is tagged "Bezier".
            handle.tag = "Bezier";
            b.With<BezierCurveBehaviour>(c => c.arrowPrefab = arrowHead);
            return b;
        });

        // paint buttons along the bottom, with the indicator on the chosen one
        gui.colorTileButtons = new Button[4];
        // Passes the colour index to the handler. The buttons sit at x = 40, 140, 240 and 340 from
        // the bottom-left.
        for (int i = 0; i < 4; i++)
            gui.colorTileButtons[i] = Button("btnColorTile" + i, root, 40 + 100 * i, 40, 60, 60, gui, "OnColorTileToButtonClicked", i, ax: 0, ay: 0);
        gui.colorTileIndicator = (RectTransform)UI("ColorTileIndicator", root, 0, 0, 20, 20, false).transform;

        // run controls
        gui.btnPlayButton = Button("btnPlay", root, -40, 40, 60, 60, gui, "OnPlayButtonClicked", ax: 1, ay: 0);
        gui.btnPauseButton = Button("btnPause", root, -40, 40, 60, 60, gui, "OnPauseButtonClicked", ax: 1, ay: 0);
        gui.btnStepButton = Button("btnStep", root, -110, 40, 60, 60, gui, "OnStepButtonClicked", ax: 1, ay: 0);
        // Restart passes true as its handler argument.
        gui.btnRestartButton = Button("btnRestart", root, -180, 40, 60, 60, gui, "OnRestartButtonClicked", true, ax: 1, ay: 0);
        var slider = UI("sldSpeed", root, -330, 40, 160, 30, true, 1, 0).With<Slider>(s => { s.minValue = 1; s.maxValue = 32; });
        // The value is set before the change listener is added, so this assignment is not wired to
        // OnSpeedSliderChange.
        slider.value = 1;
        slider.onValueChanged.AddPersistent(gui, "OnSpeedSliderChange");
        gui.sldSpeed = slider;
        // The slider's ends are at ±80, so the 30-wide plus and minus buttons, centred at ±100,
        // sit just outside it.
        Button("btnPlus", slider.transform, 100, 0, 30, 30, gui, "OnPlusButtonClicked");
        Button("btnMinus", slider.transform, -100, 0, 30, 30, gui, "OnMinusButtonClicked");
        gui.btnTutorial = Button("btnTutorial", root, -40, -40, 50, 50, gui, "OnTutorialButtonClicked", ax: 1, ay: 1);
        gui.btnCommunitySolutions = Button("btnCommunitySolutions", root, -100, -40, 50, 50, gui, "OnCommunitySolutionClick", ax: 1, ay: 1);
        Button("btnBack", root, 40, -40, 50, 50, gui, "OnBackButtonClick", ax: 0, ay: 1);

        gui.txtLevelDescription = Label("txtLevelDescription", root, 0, -90, "", 600, 60, ay: 1);
        var fileCount = Label("txtFileCount", root, 0, -30, "0/0", 100, 30, ay: 1);
        fileCount.gameObject.With<FileCountBehaviour>();

        gui.btnQuickGuideNext = Button("btnQuickGuideNext", root, 380, 120, 80, 40, gui, "OnQuickGuideNextButtonClicked");
        var blink = UI("btnBlink", root, 0, 0, 40, 40, false);
        gui.btnBlink = blink;
        gui.objQuickGuideFlower = UI("QuickGuideFlower", root, 0, 0, 40, 40, false);

        // panels, drawn over the rest
        gui.pnlMain = Panel("pnlMain", root);
        gui.pnlTutorial = Panel("pnlTutorial", root);
        gui.pnlTutorialGraphics = UI("pnlTutorialGraphics", gui.pnlTutorial.transform, 0, 0, 800, 500);
        gui.pnlLevelSummary = Panel("pnlLevelSummary", root);
        Label("txtSummary", gui.pnlLevelSummary.transform, 0, 100, "Solved");
        var stats = Panel("pnlLevelStats", root);
        gui.pnlLevelStats = stats;
        // In MainGame the GUI keeps only the stats panel's GameObject, not its behaviour.
        stats.With<LevelStatsBehaviour>(s => s.txtTransitionsCount = Label("txtTransitionsCount", stats.transform, 0, 60, "0"));
        // The next-level button is made without a target, so no click is wired here.
        gui.btnNextLevel = Button("btnNextLevel", stats.transform, 0, -100, 160, 50, null, null, label: "CONTINUE");
        gui.pnlProgress = Panel("pnlProgress", root);
        gui.pnlCommunitySolutions = Panel("pnlCommunitySolutions", root);
        gui.yesNoDialogBox = YesNoDialog(root);
        // Puts the solutions behaviour onto the GUI's panel, sharing the GUI's dialog and progress
        // panel. The returned behaviour is not kept.
        Community.SolutionsPanel(gui.pnlCommunitySolutions, gui.yesNoDialogBox, gui.pnlProgress);
        // ShareSolution's caller: a failed share asks to try again
        gui.failQuestionDelegate = yes => { if (yes) gui.StartCoroutine(gui.ShareSolution()); };

        // a camera showing the board on a monitor in the room
        var monitor = Go("Monitor", null, new Vector3(0, 10, 0));
        monitor.With<MeshRenderer>();
        var monitorCamera = Go("MonitorCamera", null, new Vector3(0, 0, -12));
        monitorCamera.With<Camera>();
        // The monitor camera stands at z -12 and gets the monitor's transform as its target.
        monitorCamera.With<RenderTextureCameraBehaviour>(r => r.renderTextureTarget = monitor.transform);

        var game = Go("Game").With<GameBehaviour>(gb =>
        {
            gb.gui = gui;
            gb.programGrid = (RectTransform)grid.transform;
            gb.pnlProgress = gui.pnlProgress;
            // No quick-guide prefabs are given, so the array is empty.
            gb.quickGuidePrefabs = new GameObject[0];
        });
        // The same ProgramPosition builder runs here with no parent, and below it runs as a child
        // of the start state.
        game.programPositionPrefab = Engine.Prefab(() => ProgramPosition(null));
        game.startStatePrefab = Engine.Prefab(() =>
        {
            var s = UI("StartState", null, 0, 0, 64, 64);
            s.tag = "State";
            var number = Label("txtProgramNumber", s.transform, 0, 20, "1", 40, 20);
            s.With<StartStateBehaviour>(b => b.txtProgramNumber = number);
            ProgramPosition(s.transform);
            return s;
        });
    }

    /// <summary>
    /// A 24x24 marker with no image, carrying an Animator and a number label that starts at "1".
    /// </summary>
    static GameObject ProgramPosition(Transform parent)
    {
        var p = UI("ProgramPosition", parent, 0, 0, 24, 24, false);
        p.With<Animator>();
        var number = Label("txtProgramNumber", p.transform, 0, 0, "1", 24, 24);
        p.With<ProgramPositionBehaviour>(b => b.txtProgramNumber = number);
        return p;
    }
}
