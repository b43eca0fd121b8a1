/*
 * Drives the touch controls of a level, in two modes. In view mode, one finger pans the 3D camera,
 * two fingers rotate and zoom it, and a tap on a floor tile paints it with the selected tile
 * color. In program mode, touches create, drag, link and delete state nodes on a zoomable program
 * grid, with each link drawn as a bezier curve. Update reads touches each frame, slides the
 * program panel toward the current mode and hands the touches to handleTouch, which dispatches on
 * guiMode, the touch phase and editPhase. A step-by-step quick guide, indexed by
 * currentQuickGuidePage (-1 when off), gates most input: a wrong action plays an error sound, a
 * correct one advances the page, and SetupQuickGuidePage places the hand, vizier and arrow
 * helpers. The play, step and restart handlers save and restore floor colors around a run, and
 * ShareSolution uploads the solution as an encoded form post.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;

public class GUIBehaviour : GUIBaseBehaviour {

	/// <summary>
	/// Four fully opaque colors in order: gray, red, green and blue.
	/// </summary>
	public static Color[] colors = {
		new Color(0.5f, 0.5f, 0.5f, 1),
		new Color(1, 0, 0, 1),
		new Color(0, 1, 0, 1),
		new Color(0, 0, 1, 1)
	};
	
	/// <summary>
	/// Starting orbit radius of the main camera; pinch zoom keeps cameraDistance between the next
	/// two constants.
	/// </summary>
	public const float CAMERA_START_DISTANCE = 7;
	/// <summary>
	/// Besides bounding zoom, this value is reused as the z depth of every quick guide helper
	/// position and as the radius of a self-loop control point while a link end is dragged.
	/// </summary>
	public const float CAMERA_MIN_DISTANCE = 2.5f;
	public const float CAMERA_MAX_DISTANCE = 15;
	/// <summary>
	/// cameraAngleZ is clamped to plus or minus this many degrees when the view is rotated with two
	/// fingers.
	/// </summary>
	public const float CAMERA_MAX_ANGLE = 45;
	public const float CAMERA_START_ANGLE = 15;
	/// <summary>
	/// Seconds the press-restart hint stays visible before Update hides it.
	/// </summary>
	public const float SHOW_PRESS_RESTART_FIRST_INTERVAL = 3;
	/// <summary>
	/// Smallest distance, in grid-local units, that a self-loop's control point may sit from its
	/// state while being dragged.
	/// </summary>
	public const float MIN_BEZIER_LOOP_DISTANCE = 100;
	/// <summary>
	/// State positions are rounded to multiples of this many grid-local units, both during a drag
	/// and on release.
	/// </summary>
	public const float GRID_SNAP_SIZE = 16f;

	[Header("QuickGuide")]
	public QuickGuidePage[] QuickGuidePages;
    /// <summary>
    /// -1 means no quick guide is running; SetupQuickGuidePage resets the index to -1 once it runs
    /// past the last page.
    /// </summary>
    private int _currentQuickGuidePage = -1;
    public int currentQuickGuidePage {
        get { return _currentQuickGuidePage; }
        set {
            // The check runs against the page that is still current, so that page's Failure or
            // Success condition must hold before any change is accepted; setting -1 from the
            // back-button dialog also goes through this check.
            if (!CheckQuickGuideAdvanceCondition()) {
                bQuickGuideConditionMet = false;
                DisableQuickGuideHelpers();
                return;
            }
            bQuickGuideConditionMet = true;
            // Only a real previous page clears its helper object and decides whether the next
            // setup waits; when leaving -1, the deferral flag keeps whatever value it already had.
            if (_currentQuickGuidePage >= 0) {
                var oldPage = QuickGuidePages[_currentQuickGuidePage];
                // Pages that open or close the program panel start a slide, so the next page's
                // helpers are positioned only after Update sees the panel reach its target.
                bSetupQuickGuidePageafterModeSwitch = (oldPage.type == QuickGuidePage.QuickGuidePageType.OpenProgram ||
                                                       oldPage.type == QuickGuidePage.QuickGuidePageType.CloseProgram);
                if (oldPage.objectToActivate != null) {
                    oldPage.objectToActivate.SetActive(false);
                }
            }
            _currentQuickGuidePage = value;
            // When setup is deferred, Update calls SetupQuickGuidePage once the panel stops moving
            // and clears the flag.
            if (!bSetupQuickGuidePageafterModeSwitch) {
                SetupQuickGuidePage();
            }
        }
    }
    /// <summary>
    /// False after a rejected page change. Most guided actions check it and refuse input until a
    /// page change is accepted again.
    /// </summary>
    public bool bQuickGuideConditionMet = true;
    /// <summary>
    /// Starts true, so the first guide page is laid out only after the panel animation in Update
    /// settles.
    /// </summary>
    private bool bSetupQuickGuidePageafterModeSwitch = true;
    public QuickGuideHandBehaviour quickguideHand;
    public QuickGuideArrowBehaviour quickguideArrow;
    public QuickGuideVizierBehaviour quickguideVizier;
    public Transform prevQuickGuideButtonParent;
    public Transform Canvas2;

    public Button btnQuickGuideNext;
    /// <summary>
    /// Guide pages refer to states and curves by the string keys s1 and s2. InstantiateState
    /// records each newly created state under the current page's s1, and a correctly finished
    /// guided link records its curve under s1.
    /// </summary>
    public Dictionary<string, BezierCurveBehaviour> namedBeziers = new Dictionary<string, BezierCurveBehaviour>();
    public Dictionary<string, StateBehaviour> namedStates = new Dictionary<string, StateBehaviour>();
    public QuickGuideTextBehaviour txtQuickGuide;
    public GameObject objQuickGuideFlower;

    /// <summary>
    /// Start position of the guided drag in progress. In program mode it holds the grid's or a
    /// state's world position; in view mode it holds cameraCenter's local position. Release
    /// handlers use it to snap to the expected end point or to test the drag's direction.
    /// </summary>
    private Vector3 vQuickGuideOriginalPosition;


    /// <summary>
    /// Set in Start; the last GUIBehaviour to start is the one other code reaches through this
    /// field.
    /// </summary>
    public static GUIBehaviour instance;
    /// <summary>
    /// One color per FloorBehaviour, in the order GetComponentsInChildren returns them under the
    /// level constructor.
    /// </summary>
    public int[] tileColorsBackup;
	public Canvas canvas;
	/// <summary>
	/// Canvas size seen in the previous frame; Update recomputes the slider bounds whenever it
	/// differs.
	/// </summary>
	private float currentCanvasPixelWidth, currentCanvasPixelHeight;
	/// <summary>
	/// Rotation of the camera orbit in degrees, changed by a two-finger twist in view mode.
	/// </summary>
	private float cameraAngleZ = CAMERA_START_ANGLE;
	private float cameraDistance = CAMERA_START_DISTANCE;
	public Transform cameraCenter;
	public Camera mainCamera;
	public Button btnPlayButton, btnPauseButton;
	public Slider sldSpeed;
	public Button btnStepButton, btnRestartButton;
	/// <summary>
	/// Bounds of the program panel's anchored x. On a canvas resize, maxXSlider becomes width * 600
	/// / height (1920x1080 gives about 1066.7) and minXSlider becomes -76.19. The panel rests at
	/// -maxXSlider in view mode and at minXSlider in program mode.
	/// </summary>
	public float minXSlider, maxXSlider;
	public GameObject cornerSliderObj;
	/// <summary>
	/// Horizontal world delta of the last slider drag frame. Its sign chooses the mode on release:
	/// greater than zero opens program mode. It is seeded with -1 in program mode and +1 in view
	/// mode, so a tap without movement closes or opens the panel accordingly.
	/// </summary>
	public float lastSliderDelta;

    public Transform StateContainerObj;
    public GameObject dummyObj;
    /// <summary>
    /// Index i creates statePrefabs[i] when pressed.
    /// </summary>
    public Button[] stateButtons;
    public RectTransform colorTileIndicator;
    public Button[] colorTileButtons;
    public GameObject colorPaletteObj;
    /// <summary>
    /// Buttons of the color palette shown on the selected state; a button's index is the color of
    /// the transition it starts.
    /// </summary>
    public GameObject[] colorButtons;
    public Button btnDeleteState;
    public GameObject btnBlink;
    public Image btnColorLinkFrom, btnColorLinkTo;
    public Text txtLevelDescription;
    private StateBehaviour stateFrom;
    private int _colorTileTo;
    /// <summary>
    /// Selected tile paint color. The setter moves the indicator under the chosen button, so the
    /// value must be a valid index into colorTileButtons.
    /// </summary>
    public int colorTileTo {
        get { return _colorTileTo; }
        set {
            _colorTileTo = value;
            colorTileIndicator.SetParent(colorTileButtons[value].transform, false);
        }
    }

    public GameObject[] statePrefabs;
    public GameObject BezierCurvePrefab;
    public RectTransform panelProgram;
    public GameObject programGridObj;
    public ScrollRect programScrollRect;
    public LayerMask floorLayerMask;

    /// <summary>
    /// Write-only switch that sets the enabled flag of every state kit button. InstantiateState
    /// turns them off while a new state is dragged; the end of any program-mode touch in the
    /// initial state, and a restart, turn them back on.
    /// </summary>
    public bool programKitEnabled {
        set {
            foreach (var btn in stateButtons) {
                btn.enabled = value;
            }
        }
    }

    /// <summary>
    /// Touch positions from the previous handleTouch call, used for frame deltas. A second position
    /// of -Vector2.one marks a one-finger touch.
    /// </summary>
    private Vector2 prevPosition1, prevPosition2;
    /// <summary>
    /// World point where a view-mode touch began on empty space. Moving more than 0.1 in squared
    /// distance from it turns the touch into a pan; otherwise its release is a tap.
    /// </summary>
    private Vector3 originalPosition;
    /// <summary>
    /// What the current touch gesture is doing. handleTouch sets it at the start of a touch,
    /// applies it while the touch moves and resets it to Nothing on release.
    /// </summary>
    public enum EditPhase {
        /// <summary>
        /// PreMoveView marks a view-mode touch on empty space that is not yet either a pan or a
        /// tap.
        /// </summary>
        Nothing = 0,
        PreMoveView,
        MoveView,
        MoveState,
        MoveLinkCP,
        MoveLinkFrom,
        MoveLinkTo,
        MoveSlider
    }
    public enum GUIMode {
        ViewMode = 0,
        ProgramMode,
    }

    /// <summary>
    /// Colors the selected curve had when it was selected. A dragged link end that leaves every
    /// target falls back to them.
    /// </summary>
    private int originalColor, originalColorTo;
    private BezierCurveBehaviour _bezier;
    public BezierCurveBehaviour bezier {
        get { return _bezier; }
        // Records the new curve's colors and redraws both the new curve and the one it replaced.
        // Clearing the selection hides the two link-end color buttons.
        set {
            var prev = _bezier;
            _bezier = value;
            if (_bezier) {
                originalColor = _bezier.color;
                originalColorTo = _bezier.colorTo;
                _bezier.redraw();
            } else {
                btnColorLinkFrom.gameObject.SetActive(false);
                btnColorLinkTo.gameObject.SetActive(false);
            }
            if (prev) {
                prev.redraw();
            }
        }
    }

    private StateBehaviour _state;
    public StateBehaviour state {
        get {
            return _state;
        }
        // The previous state goes back to unit scale. The new one is scaled by grid scale / parent
        // scale * 1.1. With grid scale 2 and the state inside the grid this gives 1.1. While a new
        // state still hangs on the outer container at scale 1, it gives 2.2, so it matches the
        // zoomed grid. The color palette moves onto the selected state and is shown only in the
        // initial state, and the state becomes the last sibling.
        set {
            if (_state) {
                _state.transform.localScale = Vector3.one;
            }
            _state = value;
            if (_state) {
                value.transform.localScale = Vector3.one * (programGridObj.transform.localScale.x / value.transform.parent.localScale.x * 1.1f);
                colorPaletteObj.transform.SetParent(_state.transform);
                colorPaletteObj.transform.localPosition = Vector3.zero;
                colorPaletteObj.transform.localScale = Vector3.one * 1f;
                colorPaletteObj.SetActive(GameBehaviour.instance.IsInitState);
                _state.transform.SetAsLastSibling();
                // The delete button appears only before the program has run and never for the
                // start state.
                btnDeleteState.gameObject.SetActive(GameBehaviour.instance.IsInitState && state.GetComponent<StartStateBehaviour>() == null);
                if (_currentQuickGuidePage >= 0) {
                    var currentPage = QuickGuidePages[_currentQuickGuidePage];
                    // On a CreateBezier page whose two colors differ, selecting the target state
                    // s2 moves the blinking marker to that state's palette button n2, the color
                    // the link must end on.
                    if (currentPage.type == QuickGuidePage.QuickGuidePageType.CreateBezier &&
                        currentPage.n1 != currentPage.n2 &&
                        namedStates.ContainsKey(currentPage.s2) && namedStates[currentPage.s2] == _state) {
                            btnBlink.SetActive(true);
                            btnBlink.transform.SetParent(colorButtons[currentPage.n2].transform, false);
                            btnBlink.transform.localPosition = Vector3.zero;
                        }
                }
            } else {
                // With nothing selected, the palette returns to the grid and is hidden together
                // with the blink marker.
                colorPaletteObj.transform.SetParent(programGridObj.transform);
                colorPaletteObj.SetActive(false);
                btnBlink.SetActive(false);
            }
        }
    }

    public EditPhase editPhase;
    public GUIMode guiMode;
    /// <summary>
    /// Unsnapped grid-local position of the dragged state. Deltas accumulate here while the visible
    /// position is snapped to GRID_SNAP_SIZE, so small finger moves still add up to a full step.
    /// </summary>
    private Vector3 realStatePosition;

    public GameObject pnlTutorial, pnlTutorialGraphics;
    public GameObject[] tutorialGraphicsReplacement;
    public Button btnTutorial;
    public GameObject pnlLevelSummary, pnlLevelStats;
    public Button btnNextLevel;
    public YesNoDialogBoxBehaviour yesNoDialogBox;
    /// <summary>
    /// pressRestartFirstShowTime is when ShowPressRestartFirst last ran; Update hides its hint
    /// SHOW_PRESS_RESTART_FIRST_INTERVAL seconds later while pressRestartFirstIsShown is true.
    /// </summary>
    private float pressRestartFirstShowTime;
    private bool pressRestartFirstIsShown;
    public GameObject pnlProgress, pnlCommunitySolutions;
    public Button btnCommunitySolutions;

    /// <summary>
    /// Returns true if any current touch is over an event-system object. Mouse input is not
    /// checked.
    /// </summary>
    public static bool IsPointerOverUIObject() {
        foreach (var touch in Input.touches) {
            if (EventSystem.current.IsPointerOverGameObject(touch.fingerId)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Places the main camera on its orbit and aims it at cameraCenter, with -forward as the up
    /// hint. With the start values (15 degrees, distance 7), cos(105°) * -7 ≈ 1.81 and sin(105°) *
    /// -7 ≈ -6.76, so the local position is about (1.81, -6.76, -9.1). Angle 0 gives (0, -d,
    /// -1.3d).
    /// </summary>
    public void setupCameras() {
        float ang = cameraAngleZ * Mathf.Deg2Rad;
        mainCamera.transform.localPosition =
            new Vector3(
                Mathf.Cos(ang + Mathf.PI / 2) * -cameraDistance,
                Mathf.Sin(ang + Mathf.PI / 2) * -cameraDistance,
                -1.3f * cameraDistance
            );
        mainCamera.transform.rotation = Quaternion.LookRotation(cameraCenter.position - mainCamera.transform.position, -Vector3.forward);
    }

    public override void Start() {
        base.Start();
        // If a tutorial graphic exists for the current language, it replaces the default panel.
        // The replacement takes the old panel's parent and anchored position, and the old panel is
        // destroyed.
        if (Translator.currentLangID < tutorialGraphicsReplacement.Length &&
            tutorialGraphicsReplacement[Translator.currentLangID] != null) {
            GameObject newpnlTutorialGraphics = Instantiate(tutorialGraphicsReplacement[Translator.currentLangID]);
            RectTransform newGraphicsRect = newpnlTutorialGraphics.GetComponent<RectTransform>();
            RectTransform oldGraphicsRect = pnlTutorialGraphics.GetComponent<RectTransform>();
            newGraphicsRect.SetParent(oldGraphicsRect.parent, false);
            newGraphicsRect.anchoredPosition = oldGraphicsRect.anchoredPosition;
            DestroyObject(pnlTutorialGraphics);
        }
		// Initial state: view mode, no gesture, first tile color selected, and only the play and
		// step controls visible.
		instance = this;
		setupCameras();
		colorTileTo = 0;
		editPhase = EditPhase.Nothing;
		guiMode = GUIMode.ViewMode;
		btnPauseButton.gameObject.SetActive(false);
		sldSpeed.gameObject.SetActive(false);
		btnRestartButton.gameObject.SetActive(false);

        colorPaletteObj.SetActive(false);
		btnColorLinkFrom.gameObject.SetActive(false);
		btnColorLinkTo.gameObject.SetActive(false);
        txtQuickGuide.gameObject.SetActive(false);
        // Community solutions are disabled while a level from the level editor is being tested.
        btnCommunitySolutions.interactable = (GameBehaviour.gameLevelMode != GameBehaviour.GameLevelMode.LevelEditorTest);
        LevelStatsBehaviour.transitionsCount = 0;
		// The level description is hidden after 5 seconds.
		Invoke("hideLevelDescription", 5);
	}
	
	private void hideLevelDescription() {
		txtLevelDescription.gameObject.SetActive(false);
	}

    /// <summary>
    /// Touch phases for the first and second finger. Update copies them from Input, and handleTouch
    /// overrides them for two-finger gestures.
    /// </summary>
    private TouchPhase phase1, phase2;

    /// <summary>
    /// p2 equal to -Vector2.one means a single finger. The method first normalises two-finger
    /// input, then acts on guiMode, phase1 and editPhase, and finally stores p1 and p2 as the
    /// previous positions.
    /// </summary>
    private void handleTouch(Vector2 p1, Vector2 p2) {
        if (p2 != -Vector2.one) {
            // A second finger during no edit or a view edit cancels any selection and becomes a
            // view gesture. A finger that was not already moving has its previous position seeded
            // with its current one, so the first pinch frame has zero delta.
            if (editPhase == EditPhase.Nothing || editPhase == EditPhase.MoveView || editPhase == EditPhase.PreMoveView) {
                state = null;
                bezier = null;
                editPhase = EditPhase.MoveView;
                if (phase1 != TouchPhase.Moved) {
                    prevPosition1 = p1;
                }
                if (phase2 != TouchPhase.Moved) {
                    prevPosition2 = p2;
                }
                phase1 = phase2 = TouchPhase.Moved;
            } else {
                // A second finger during a state or link drag forces the Ended phase, so the drag
                // is finished through the release branch below.
                phase1 = phase2 = TouchPhase.Ended;
            }
        } else if (prevPosition2 != -Vector2.one) { // transitioning
            prevPosition1 = p1;
            prevPosition2 = p2;
        }
        switch (guiMode) {
            case GUIMode.ProgramMode:
                switch (phase1) {
                    case TouchPhase.Began:
                        // Every UI object under the finger is tested in turn; the first one that
                        // matches a check below decides the action and breaks out of the loop.
                        var pointer = new PointerEventData(EventSystem.current) {
                            position = p1
                        };
                        var results = new List<RaycastResult>();
                        EventSystem.current.RaycastAll(pointer, results);
                        foreach (var result in results) {
                            // editPhase is reset for each result, so a result that matches no
                            // check leaves no gesture started.
                            editPhase = EditPhase.Nothing;
                            // Touching the tutorial button starts no edit.
                            if (result.gameObject == btnTutorial.gameObject) {
                                break;
                            }
                            // Touching the grid starts a pan. In the guide this is allowed only on
                            // a MoveView page whose condition holds, and the grid's start position
                            // is saved for the snap on release.
                            if (result.gameObject == programGridObj) {
                                if (_currentQuickGuidePage >= 0) {
                                    if (!bQuickGuideConditionMet ||
                                        QuickGuidePages[_currentQuickGuidePage].type != QuickGuidePage.QuickGuidePageType.MoveView) {
                                        return;
                                    }
                                    vQuickGuideOriginalPosition = programGridObj.transform.position;
                                    DisableQuickGuideHelpers();
                                }
                                state = null;
                                bezier = null;
                                editPhase = EditPhase.MoveView;
                                break;
                            }
                            // Grabbing the corner slider. In the guide, if the page's condition is
                            // Success and the program has already run, the slider is always
                            // allowed. Otherwise the page must be an OpenProgram or CloseProgram
                            // page whose condition holds. Seeding lastSliderDelta with -1 means a
                            // release without movement switches to view mode.
                            if (result.gameObject == cornerSliderObj) {
                                if (_currentQuickGuidePage >= 0) {
                                    QuickGuidePage curpage = QuickGuidePages[_currentQuickGuidePage];
                                    if (curpage.condition != QuickGuidePage.QuickGuideAdvancePageCondition.Success ||
                                        GameBehaviour.instance.IsInitState) {
                                        if (!bQuickGuideConditionMet ||
                                            (curpage.type != QuickGuidePage.QuickGuidePageType.OpenProgram &&
                                             curpage.type != QuickGuidePage.QuickGuidePageType.CloseProgram)) {
                                            GUIBaseBehaviour.instance.sndError.Play();
                                            return;
                                        }
                                    }
                                    DisableQuickGuideHelpers();
                                }
                                editPhase = EditPhase.MoveSlider;
                                lastSliderDelta = -1;
                                break;
                            }
                            if (result.gameObject == btnDeleteState.gameObject) {
                                OnDeleteStateBtnClicked();
                                break;
                            }
                            // Outside the guide, states cannot be moved once the program has left
                            // its initial state; the press-restart hint appears instead.
                            if (result.gameObject.tag == "State") {
                                if (!GameBehaviour.instance.IsInitState && _currentQuickGuidePage < 0) {
                                    ShowPressRestartFirst();
                                    return;
                                }
                                var newState = result.gameObject.GetComponent<StateBehaviour>();
                                // In the guide, only the page's named state s1 may be picked, and
                                // only on a SelectNode or CreateNode page.
                                if (_currentQuickGuidePage >= 0) {
                                    if (!bQuickGuideConditionMet ||
                                        ((QuickGuidePages[_currentQuickGuidePage].type != QuickGuidePage.QuickGuidePageType.SelectNode &&
                                          QuickGuidePages[_currentQuickGuidePage].type != QuickGuidePage.QuickGuidePageType.CreateNode) ||
                                         !namedStates.ContainsKey(QuickGuidePages[_currentQuickGuidePage].s1) ||
                                         namedStates[QuickGuidePages[_currentQuickGuidePage].s1] != newState)) {
                                        GUIBaseBehaviour.instance.sndError.Play();
                                        return;
                                    }
                                    vQuickGuideOriginalPosition = newState.transform.position;
                                }
                                state = newState;
                                // The drag accumulates from the state's current local position,
                                // and any curve selection is dropped.
                                realStatePosition = state.t.localPosition;
                                bezier = null;
                                editPhase = EditPhase.MoveState;
                                break;
                            }
                            // The hit object is a child of the curve. In the guide, only the named
                            // curve s1 on a SelectBezier page may be selected; any other choice is
                            // undone with an error sound.
                            if (result.gameObject.tag == "Bezier") {
                                if (!GameBehaviour.instance.IsInitState && _currentQuickGuidePage < 0) {
                                    ShowPressRestartFirst();
                                    return;
                                }
                                bezier = result.gameObject.transform.parent.GetComponent<BezierCurveBehaviour>();
                                if (_currentQuickGuidePage >= 0) {
                                    if (!bQuickGuideConditionMet ||
                                        QuickGuidePages[_currentQuickGuidePage].type != QuickGuidePage.QuickGuidePageType.SelectBezier ||
                                        !namedBeziers.ContainsKey(QuickGuidePages[_currentQuickGuidePage].s1) ||
                                        namedBeziers[QuickGuidePages[_currentQuickGuidePage].s1] != bezier) {
                                        bezier = null;
                                        GUIBaseBehaviour.instance.sndError.Play();
                                        return;
                                    }
                                }
                                state = null;
                                editPhase = EditPhase.MoveLinkCP;
                                break;
                            }
                            // Dragging a link-end button starts moving that end. The source
                            // state's transition for this color is removed now; releasing a moved
                            // source end re-adds it on the state it was dropped on.
                            if (result.gameObject == btnColorLinkFrom.gameObject ||
                                result.gameObject == btnColorLinkTo.gameObject) {
                                GUIBaseBehaviour.instance.sndClick.Play();
                                editPhase = result.gameObject == btnColorLinkFrom.gameObject ? EditPhase.MoveLinkFrom : EditPhase.MoveLinkTo;
                                bezier.obj1.GetComponent<StateBehaviour>().transforms.Remove(bezier.color);
                                break;
                            }
                            int idx;
                            // A kit button creates a new state from the prefab with the same
                            // index, starting at the button's position. In the guide it must be
                            // the CreateNode page's button; that check only hides the helpers, and
                            // the page advances when the new state is dropped.
                            if ((idx = Array.IndexOf(stateButtons, result.gameObject.GetComponent<Button>())) >= 0) {
                                if (_currentQuickGuidePage >= 0 &&
                                    !CheckAndAdvanceQuickGuideIfButton(stateButtons[idx], QuickGuidePage.QuickGuidePageType.CreateNode)) {
                                    return;
                                }
                                if (GameBehaviour.instance.IsInitState) {
                                    InstantiateState(statePrefabs[idx], stateButtons[idx].transform.position);
                                } else {
                                    ShowPressRestartFirst();
                                }
                                break;
                            }
                            // A palette button starts a new link from the selected state, with
                            // both colors set to the button's index. The free end is dummyObj,
                            // which follows the finger.
                            if ((idx = Array.IndexOf(colorButtons, result.gameObject)) >= 0) {
                                if (_currentQuickGuidePage >= 0) {
                                    var currentPage = QuickGuidePages[_currentQuickGuidePage];
                                    if (!bQuickGuideConditionMet ||
                                        currentPage.type != QuickGuidePage.QuickGuidePageType.CreateBezier ||
                                        !namedStates.ContainsKey(currentPage.s1) || namedStates[currentPage.s1] != state ||
                                        currentPage.n1 != idx) {
                                        GUIBaseBehaviour.instance.sndError.Play();
                                        return;
                                    }
                                    DisableQuickGuideHelpers();
                                }
                                GUIBaseBehaviour.instance.sndClick.Play();
                                dummyObj.transform.position = result.gameObject.transform.position;
                                var go = BezierCurvePrefab.GetComponent<BezierCurveBehaviour>().InstantiateMe(programGridObj.transform, state.gameObject, dummyObj, idx, idx);
                                bezier = go.GetComponent<BezierCurveBehaviour>();
                                originalColor = originalColorTo = idx;
                                editPhase = EditPhase.MoveLinkTo;
                                // A state holds at most one transition per color, so an existing
                                // transition with this color is hidden and removed before the new
                                // curve takes its place.
                                if (state.transforms.ContainsKey(idx)) {
                                    state.transforms[idx].bezier.gameObject.SetActive(false);
                                    state.transforms.Remove(idx);
                                }
                                // The state is deselected so its palette hides while the link is
                                // dragged.
                                state = null;
                                break;
                            }
                        }
                        // A touch that hits nothing clears both selections.
                        if (results.Count == 0) {
                            state = null;
                            bezier = null;
                        }
                        break;
                    case (TouchPhase.Moved):
                        // newp and prevp are world points on this object's camera: the midpoint of
                        // two fingers, or the single finger. Their difference is the frame's drag
                        // delta.
                        Vector3 newp, prevp;
                        if (p2 != -Vector2.one) {
                            // The scroll rect is disabled during a pinch; Update re-enables it
                            // once no finger is down. Pinching is refused while the guide runs.
                            programScrollRect.enabled = false;
                            if (_currentQuickGuidePage >= 0) {
                                GUIBaseBehaviour.instance.sndError.Play();
                                return;
                            }
                            newp = GetComponent<Camera>().ScreenToWorldPoint((p1 + p2) / 2f);
                            prevp = GetComponent<Camera>().ScreenToWorldPoint((prevPosition1 + prevPosition2) / 2f);
                            float pinchDiff = (p2 - p1).magnitude - (prevPosition2 - prevPosition1).magnitude;
                            float scale = programGridObj.transform.localScale.x;
                            // Zoom changes by the change in finger spread divided by 500, clamped
                            // to 0.25 through 3. Spreading the fingers 100 pixels apart at scale 1
                            // gives 1.2.
                            float nscale = Mathf.Clamp(scale + pinchDiff / 500, 0.25f, 3.0f);
                            // compute distance from center of the grid to center of screen
                            Vector3 touchPosition = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
                            Vector3 deltaPosition = programGridObj.transform.position - touchPosition;
                            deltaPosition = new Vector3(deltaPosition.x, deltaPosition.y, 0);
                            // The grid is shifted along its offset from the pointer by half the
                            // scale change, then moved by the midpoint delta, so the view follows
                            // both the zoom and the pan.
                            programGridObj.transform.position += deltaPosition * (nscale - scale) * 0.5f;
                            Vector3 diff = newp - prevp;
                            programGridObj.transform.localScale = Vector3.one * nscale;
                            programGridObj.transform.Translate(diff);
                        } else {
                            newp = GetComponent<Camera>().ScreenToWorldPoint(p1);
                            prevp = GetComponent<Camera>().ScreenToWorldPoint(prevPosition1);
                        }
                        Vector3 delta = newp - prevp;

                        switch (editPhase) {
                            // Panel x moves 60 units per world unit of drag and stays between
                            // -maxXSlider and minXSlider.
                            case EditPhase.MoveSlider:
                                lastSliderDelta = delta.x;
                                float newPos = Mathf.Clamp(panelProgram.anchoredPosition.x + delta.x * 60, -maxXSlider, minXSlider);
                                panelProgram.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, maxXSlider - 76.19f);
                                panelProgram.anchoredPosition = new Vector2(newPos, panelProgram.anchoredPosition.y);
                                break;
                            case EditPhase.MoveState:
                                // In the guide, states can be dragged only on a MoveNode or
                                // CreateNode page.
                                if (_currentQuickGuidePage >= 0) {
                                    var currentPage = QuickGuidePages[_currentQuickGuidePage];
                                    if (!bQuickGuideConditionMet ||
                                        (currentPage.type != QuickGuidePage.QuickGuidePageType.MoveNode &&
                                         currentPage.type != QuickGuidePage.QuickGuidePageType.CreateNode)) {
                                        return;
                                    }
                                }
                                // A state just taken from the kit sits outside the grid. It is
                                // placed in the grid only for the snap, so the math runs in
                                // grid-local units, and then put back.
                                bool stateIsOnProgramScrollRect = state.t.parent != programGridObj.transform;

                                if (stateIsOnProgramScrollRect) {
                                    state.t.SetParent(programGridObj.transform);
                                }
                                // The world delta is converted to grid units with * 60 / grid
                                // scale. Snapping then rounds to 16: a real x of 23 becomes 16 and
                                // 25 becomes 32.
                                realStatePosition += delta * 60 / programGridObj.transform.localScale.x;
                                var oldStatePosition = state.t.localPosition;
                                state.t.localPosition = new Vector3(Mathf.Round(realStatePosition.x / GRID_SNAP_SIZE) * GRID_SNAP_SIZE,
                                                                    Mathf.Round(realStatePosition.y / GRID_SNAP_SIZE) * GRID_SNAP_SIZE,
                                                                    realStatePosition.z);
                                // delta becomes the snapped step actually taken.
                                delta = state.t.localPosition - oldStatePosition;
                                if (stateIsOnProgramScrollRect) {
                                    state.t.SetParent(programGridObj.transform.parent.parent);
                                }

                                // Curves leaving this state shift their control point by the same
                                // step, so the bend keeps its shape. Curves arriving at it are
                                // only redrawn.
                                foreach (var bezier in programGridObj.GetComponentsInChildren<BezierCurveBehaviour>()) {
                                     if (bezier.obj1 == state.gameObject || bezier.obj2 == state.gameObject) {
                                        if (bezier.obj1 == state.gameObject) {
                                            bezier.cp += delta;
                                        }
                                        bezier.redraw();
                                     }
                                }
                                break;

                            case EditPhase.MoveLinkCP:
                                // The control point follows the finger in grid units. For a
                                // self-loop it is pushed out to at least 100 units from the state:
                                // a point 60 units to the right ends up 100 units to the right.
                                bezier.cp += delta * 60 / programGridObj.transform.localScale.x;
                                if (bezier.obj1 == bezier.obj2) {
                                    Vector3 diff = bezier.cp - bezier.obj1.transform.localPosition;
                                    if (diff.sqrMagnitude < MIN_BEZIER_LOOP_DISTANCE * MIN_BEZIER_LOOP_DISTANCE) {
                                        bezier.cp = bezier.obj1.transform.localPosition + diff.normalized * MIN_BEZIER_LOOP_DISTANCE;
                                    }
                                }
                                bezier.redraw();
                                break;

                            // Moving the source end. Hovering a state makes it the source and
                            // selects it, which shows its palette. Hovering one of that palette's
                            // buttons sets the source color.
                            case EditPhase.MoveLinkFrom:
                                {
                                    GameObject hoverState = null;
                                    pointer = new PointerEventData(EventSystem.current);
                                    pointer.position = p1;
                                    results = new List<RaycastResult>();
                                    EventSystem.current.RaycastAll(pointer, results);
                                    foreach (var result in results) {
                                        hoverState = result.gameObject;
                                        if (hoverState.tag == "State") {
                                            state = hoverState.GetComponent<StateBehaviour>();
                                            bezier.obj1 = hoverState.gameObject;
                                            break;
                                        }
                                        int idx;
                                        if ((idx = Array.IndexOf(colorButtons, hoverState)) >= 0) {
                                            bezier.color = idx;
                                            bezier.obj1 = state.gameObject;
                                            break;
                                        }
                                        hoverState = null;
                                    }
                                    // Off every target, the end follows the finger through
                                    // dummyObj and the curve's original color comes back.
                                    if (!hoverState) {
                                        bezier.obj1 = dummyObj;
                                        bezier.color = originalColor;
                                        dummyObj.transform.position = new Vector3(newp.x, newp.y, dummyObj.transform.position.z);
                                    }
                                    // When both ends are the same state, the control point is set
                                    // on the side away from the finger, CAMERA_MIN_DISTANCE * 60 /
                                    // grid scale from the state. Otherwise the control point moves
                                    // by half the finger delta, so the curve bends partway with
                                    // the end.
                                    if (bezier.obj1 == bezier.obj2) {
                                        Vector3 diff = bezier.obj1.transform.position - newp;
                                        diff = new Vector3(diff.x, diff.y, 0);
                                        bezier.cp = bezier.obj1.transform.localPosition - diff.normalized * CAMERA_MIN_DISTANCE * 60 / programGridObj.transform.localScale.x;
                                    } else {
                                        bezier.cp += delta / 2;
                                    }
                                    bezier.redraw();
                                }
                                break;

                            // Moving the target end. Hovering a state makes it the target, selects
                            // it and copies the source color as the target color. Hovering a
                            // palette button of the selected state sets the target color.
                            case EditPhase.MoveLinkTo:
                                {
                                    GameObject hoverState = null;
                                    pointer = new PointerEventData(EventSystem.current);
                                    pointer.position = p1;
                                    results = new List<RaycastResult>();
                                    EventSystem.current.RaycastAll(pointer, results);
                                    foreach (var result in results) {
                                        hoverState = result.gameObject;
                                        int idx;
                                        if (hoverState.tag == "State") {
                                            if ((bezier.obj2 = hoverState.gameObject)) {
                                                state = hoverState.GetComponent<StateBehaviour>();
                                                bezier.obj2 = hoverState.gameObject;
                                                bezier.colorTo = bezier.color;
                                                break;
                                            }
                                        } else if ((idx = Array.IndexOf(colorButtons, hoverState)) >= 0) {
                                            bezier.colorTo = idx;
                                            bezier.obj2 = state.gameObject;
                                            break;
                                        }
                                        hoverState = null;
                                    }
                                    // Off every target, the end follows the finger and the
                                    // original target color is restored.
                                    if (!hoverState) {
                                        bezier.obj2 = dummyObj;
                                        bezier.colorTo = originalColorTo;
                                        dummyObj.transform.position = new Vector3(newp.x, newp.y, dummyObj.transform.position.z);
                                    }
                                    if (bezier.obj1 == bezier.obj2) {
                                        Vector3 diff = bezier.obj1.transform.position - newp;
                                        diff = new Vector3(diff.x, diff.y, 0);
                                        bezier.cp = bezier.obj1.transform.localPosition - diff.normalized * CAMERA_MIN_DISTANCE * 60;
                                    } else {
                                       bezier.cp += delta / 2;
                                    }
                                    bezier.redraw();
                                }
                                break;
                        }
                        break;
                    case TouchPhase.Ended:
                        // The kit buttons are re-enabled at every program-mode release while the
                        // program is still in its initial state.
                        if (GameBehaviour.instance.IsInitState) {
                            programKitEnabled = true;
                        }
                        switch (editPhase) {
                            // A guided pan ends with the grid placed exactly at its start position
                            // plus the page's v1, whatever distance the finger moved, and the page
                            // advances.
                            case EditPhase.MoveView:
                                if (_currentQuickGuidePage >= 0) {
                                    programScrollRect.StopMovement();
                                    var currentPage = QuickGuidePages[_currentQuickGuidePage];
                                    programGridObj.transform.position = vQuickGuideOriginalPosition +
                                        (Vector3)currentPage.v1;
                                    ++currentQuickGuidePage;
                                }
                                break;
                            case EditPhase.MoveSlider:
                                // The sign of the last frame's slider delta picks the mode:
                                // rightward opens program mode.
                                var newGUIMode = lastSliderDelta > 0 ? GUIMode.ProgramMode : GUIMode.ViewMode;
                                if (_currentQuickGuidePage >= 0) {
                                    QuickGuidePage curpage = QuickGuidePages[_currentQuickGuidePage];
                                    // For a page whose condition is not Success, ending in the
                                    // wrong mode (program mode expected only for OpenProgram)
                                    // plays an error. The page is then set up again after the
                                    // panel settles. The mode still switches either way.
                                    if (curpage.condition != QuickGuidePage.QuickGuideAdvancePageCondition.Success &&
                                        (curpage.type == QuickGuidePage.QuickGuidePageType.OpenProgram)
                                        != (newGUIMode == GUIMode.ProgramMode)) {
                                            GUIBaseBehaviour.instance.sndError.Play();
                                            bSetupQuickGuidePageafterModeSwitch = true;
                                    } else {
                                        // Otherwise the page advances, subject to the setter's
                                        // condition check.
                                        ++currentQuickGuidePage;
                                    }
                                }
                                guiMode = newGUIMode;
                                break;
                            case EditPhase.MoveState:
                                bool isOnProgramGUI = false;
                                // toMove is the 2D vector from the state's current position back
                                // to where the drag started.
                                Vector2 toMove = (Vector2)vQuickGuideOriginalPosition - (Vector2)state.transform.position;
                                // On a SelectNode page the drop counts as valid. Otherwise a state
                                // that is not yet in the grid must be released over the grid: if
                                // it is, it joins the grid; if not, it is destroyed.
                                if (_currentQuickGuidePage >= 0 &&
                                    QuickGuidePages[_currentQuickGuidePage].type == QuickGuidePage.QuickGuidePageType.SelectNode) {
                                    isOnProgramGUI = true;
                                } else if (state.transform.parent != programGridObj.transform) {
                                    pointer = new PointerEventData(EventSystem.current);
                                    pointer.position = p1;
                                    results = new List<RaycastResult>();
                                    EventSystem.current.RaycastAll(pointer, results);
                                    foreach (var result in results) {
                                        if (result.gameObject == programGridObj) {
                                            isOnProgramGUI = true;
                                            break;
                                        }
                                    }
                                    if (!isOnProgramGUI) {
                                        GUIBaseBehaviour.instance.sndError.Play();
                                        Destroy(state.gameObject);
                                        editPhase = EditPhase.Nothing;
                                        state = null;
                                    } else {
                                        state.transform.SetParent(programGridObj.transform);
                                    }
                                }
                                if (_currentQuickGuidePage >= 0) {
                                    Vector3 endPosition = isOnProgramGUI ? state.transform.position : Vector3.zero;
                                    endPosition -= programGridObj.transform.position;
                                    var currentPage = QuickGuidePages[_currentQuickGuidePage];
                                    // offset is the grid-relative start position minus the page's
                                    // v1. For CreateNode, the directions of toMove and offset must
                                    // be within 60 degrees of each other, because the length of
                                    // the difference of two unit vectors exceeds 1 only beyond 60
                                    // degrees.
                                    Vector2 offset = (Vector2)(vQuickGuideOriginalPosition - programGridObj.transform.position) - currentPage.v1;
                                    if (!isOnProgramGUI || (
                                        currentPage.type == QuickGuidePage.QuickGuidePageType.CreateNode
                                        && (toMove.normalized - offset.normalized).magnitude > 1.0f)) {
                                        GUIBaseBehaviour.instance.sndError.Play();
                                        // A failed CreateNode removes the new state and its name.
                                        // Any other page puts the state back at its saved start.
                                        // Both cases then lay out the same page again.
                                        if (currentPage.type == QuickGuidePage.QuickGuidePageType.CreateNode) {
                                            namedStates.Remove(currentPage.s1);
                                            if (isOnProgramGUI) {
                                                Destroy(state.gameObject);
                                            }
                                            state = null;
                                        } else {
                                            state.t.localPosition = vQuickGuideOriginalPosition;
                                        }
                                        SetupQuickGuidePage();
                                    } else {
                                        if (currentPage.type == QuickGuidePage.QuickGuidePageType.CreateNode) {
                                            // A correct CreateNode drop is placed exactly at grid
                                            // position plus v1 before the page advances.
                                            state.t.position = programGridObj.transform.position + (Vector3)currentPage.v1;
                                        }
                                        ++currentQuickGuidePage;
                                    }
                                }
                                // A state that ends up in the grid is snapped once more, so its
                                // final local x and y are multiples of 16.
                                if (isOnProgramGUI && state) {
                                    state.t.localPosition = new Vector3(
                                        Mathf.Round(state.t.localPosition.x / GRID_SNAP_SIZE) * GRID_SNAP_SIZE,
                                        Mathf.Round(state.t.localPosition.y / GRID_SNAP_SIZE) * GRID_SNAP_SIZE,
                                        state.t.localPosition.z
                                    );
                                }
                                break;
                            case EditPhase.MoveLinkFrom:
                                // A source end dropped on a state replaces that state's transition
                                // for this color with one that goes to the curve's target with
                                // colorTo. Dropped nowhere, the curve is hidden and its target
                                // state is selected.
                                if (bezier.obj1 != dummyObj) {
                                    state = bezier.obj1.GetComponent<StateBehaviour>();
                                    GUIBaseBehaviour.instance.sndClick.Play();
                                    if (state.transforms.ContainsKey(bezier.color)) {
                                        state.transforms[bezier.color].bezier.gameObject.SetActive(false);
                                        state.transforms.Remove(bezier.color);
                                    }
                                    state.transforms[bezier.color] = new StateBehaviour.StateChangeCondition(bezier.colorTo, bezier.obj2.GetComponent<StateBehaviour>(), bezier);
                                } else {
                                    state = bezier.obj2.GetComponent<StateBehaviour>();
                                    bezier.gameObject.SetActive(false);
                                }
                                bezier = null;
                                break;
                            case EditPhase.MoveLinkTo:
                                // The guide accepts a link only if it ends on the named state s2
                                // with color n2. A wrong link is hidden, its source is reselected
                                // and the page is laid out again. A right one is recorded under s1
                                // and the page advances.
                                if (_currentQuickGuidePage >= 0) {
                                    var currentPage = QuickGuidePages[_currentQuickGuidePage];
                                    var toState = bezier.obj2.GetComponent<StateBehaviour>();
                                    if (bezier.colorTo != currentPage.n2 || namedStates[currentPage.s2] != toState) {
                                        GUIBaseBehaviour.instance.sndError.Play();
                                        state = bezier.obj1.GetComponent<StateBehaviour>();
                                        bezier.gameObject.SetActive(false);
                                        bezier = null;
                                        editPhase = EditPhase.Nothing;
                                        SetupQuickGuidePage();
                                        return;
                                    } else {
                                        namedBeziers[currentPage.s1] = bezier;
                                        ++currentQuickGuidePage;
                                    }
                                }
                                // A target end dropped on a state stores the transition in the
                                // source's dictionary, keyed by the source color. Dropped nowhere,
                                // the curve is hidden and the source is reselected.
                                if (bezier.obj2 != dummyObj) {
                                    GUIBaseBehaviour.instance.sndClick.Play();
                                    var fromState = bezier.obj1.GetComponent<StateBehaviour>();
                                    fromState.transforms[bezier.color] = new StateBehaviour.StateChangeCondition(bezier.colorTo, bezier.obj2.GetComponent<StateBehaviour>(), bezier);
                                } else {
                                    state = bezier.obj1.GetComponent<StateBehaviour>();
                                    bezier.gameObject.SetActive(false);
                                }
                                bezier = null;
                                break;
                        }
                        // Every program-mode release ends the gesture.
                        editPhase = EditPhase.Nothing;
                        if (bezier) {
                            bezier.redraw();
                        }
                        break;
                }
                break;
            case GUIMode.ViewMode:
                switch (phase1) {
                    // In view mode only the corner slider is recognised. Grabbing it switches to
                    // program mode at once, with lastSliderDelta at +1, so a release without
                    // movement keeps program mode open.
                    case TouchPhase.Began:
                        var pointer = new PointerEventData(EventSystem.current);
                        pointer.position = p1;
                        var results = new List<RaycastResult>();
                        EventSystem.current.RaycastAll(pointer, results);

                        foreach (var result in results) {
                            if (result.gameObject == cornerSliderObj) {
                                if (_currentQuickGuidePage >= 0) {
                                    QuickGuidePage curpage = QuickGuidePages[_currentQuickGuidePage];
                                    if (curpage.condition != QuickGuidePage.QuickGuideAdvancePageCondition.Success ||
                                        GameBehaviour.instance.IsInitState) {
                                        if (!bQuickGuideConditionMet ||
                                            (curpage.type != QuickGuidePage.QuickGuidePageType.OpenProgram &&
                                             curpage.type != QuickGuidePage.QuickGuidePageType.CloseProgram)) {
                                            GUIBaseBehaviour.instance.sndError.Play();
                                            return;
                                        }
                                    }
                                    DisableQuickGuideHelpers();
                                }
                                editPhase = EditPhase.MoveSlider;
                                guiMode = GUIMode.ProgramMode;
                                lastSliderDelta = 1;
                                break;
                            }
                        }
                        // A touch on no UI object is a possible pan or tap, remembered by its
                        // world point.
                        if (results.Count == 0) {
                            editPhase = EditPhase.PreMoveView;
                            originalPosition = GetComponent<Camera>().ScreenToWorldPoint(p1);
                        }
                        break;
                    case TouchPhase.Moved:
                        if (editPhase == EditPhase.PreMoveView) {
                            Vector3 newp = GetComponent<Camera>().ScreenToWorldPoint(p1);
                            // Beyond a squared distance of 0.1 (about 0.32 world units) the touch
                            // becomes a pan. In the guide this is allowed only on a MoveView page
                            // whose condition holds, and cameraCenter's position is saved.
                            if ((newp - originalPosition).sqrMagnitude > 0.1f) {
                                if (_currentQuickGuidePage >= 0) {
                                    var currentPage = QuickGuidePages[_currentQuickGuidePage];
                                    if (!bQuickGuideConditionMet ||
                                        currentPage.type != QuickGuidePage.QuickGuidePageType.MoveView) {
                                        return;
                                    }
                                    vQuickGuideOriginalPosition = cameraCenter.localPosition;
                                    DisableQuickGuideHelpers();
                                }
                                editPhase = EditPhase.MoveView;
                            }
                        }
                        if (editPhase == EditPhase.MoveView) {
                            // Two fingers rotate and zoom the camera, but not during the guide.
                            // Zoom is the change in finger spread divided by the screen width,
                            // times 50: on a 1000-pixel-wide screen, 20 pixels of spread gives 1
                            // unit closer. Rotation subtracts the change in the angle of the line
                            // between the fingers.
                            if (p2 != -Vector2.one) {
                                if (_currentQuickGuidePage >= 0) {
                                    return;
                                }
                                Vector2 oldOffset = prevPosition2 - prevPosition1;
                                Vector2 newOffset = p2 - p1;
                                float delta = (newOffset.magnitude - oldOffset.magnitude) / Screen.width * 50;
                                float oldAngle = Mathf.Atan2(oldOffset.y, oldOffset.x) * Mathf.Rad2Deg;
                                float newAngle = Mathf.Atan2(newOffset.y, newOffset.x) * Mathf.Rad2Deg;
                                cameraAngleZ = Mathf.Clamp(cameraAngleZ - Mathf.DeltaAngle(oldAngle, newAngle), -CAMERA_MAX_ANGLE, CAMERA_MAX_ANGLE);
                                cameraDistance = Mathf.Clamp(cameraDistance - delta, CAMERA_MIN_DISTANCE, CAMERA_MAX_DISTANCE);
                                setupCameras();
                            } else {
                                // One finger pans by casting the current and previous points onto
                                // the level layers and moving cameraCenter back by the difference
                                // of the hit points, so the ground under the finger stays under
                                // it. No pan happens unless both rays hit.
                                RaycastHit newHit, prevHit;
                                if (Physics.Raycast(mainCamera.ScreenPointToRay(p1), out newHit, 1000, LevelConstructorBehaviour.instance.layerMask)
                                    && Physics.Raycast(mainCamera.ScreenPointToRay(prevPosition1), out prevHit, 1000, LevelConstructorBehaviour.instance.layerMask)) {
                                    Vector2 newp = newHit.point;
                                    Vector2 prevp = prevHit.point;
                                    Vector2 diff = newp - prevp;
                                    cameraCenter.localPosition -= (Vector3)diff;
                                }
                            }
                        }
                        break;
                    case TouchPhase.Ended:
                        switch (editPhase) {
                            case EditPhase.MoveView:
                                // A guided pan ends with cameraCenter at its start minus the
                                // page's v1. The program grid uses plus v1 because there the grid
                                // moves, not the camera.
                                if (_currentQuickGuidePage >= 0) {
                                    var currentPage = QuickGuidePages[_currentQuickGuidePage];
                                    if (currentPage.type != QuickGuidePage.QuickGuidePageType.MoveView) {
                                        GUIBaseBehaviour.instance.sndError.Play();
                                        editPhase = EditPhase.Nothing;
                                        return;
                                    }
                                    cameraCenter.localPosition = vQuickGuideOriginalPosition -
                                        (Vector3)currentPage.v1;
                                    ++currentQuickGuidePage;
                                }
                                break;
                            // A release that never became a pan is a tap. A tap that hits a floor
                            // tile within 100 units paints it with colorTileTo.
                            case EditPhase.PreMoveView:
                                RaycastHit hit;
                                if (Physics.Raycast(mainCamera.ScreenPointToRay(p1), out hit, 100, floorLayerMask)) {
                                    // The guide requires a ColorFloor page and the tile whose
                                    // local x and y, truncated to integers, equal n1 and n2.
                                    if (_currentQuickGuidePage >= 0) {
                                        var currentPage = QuickGuidePages[_currentQuickGuidePage];
                                        if (currentPage.type != QuickGuidePage.QuickGuidePageType.ColorFloor) {
                                            GUIBaseBehaviour.instance.sndError.Play();
                                            editPhase = EditPhase.Nothing;
                                            return;
                                        }
                                        Vector3 floorPosition = hit.collider.transform.localPosition;
                                        if ((int)floorPosition.x != currentPage.n1 ||
                                            (int)floorPosition.y != currentPage.n2) {
                                            GUIBaseBehaviour.instance.sndError.Play();
                                            editPhase = EditPhase.Nothing;
                                            return;
                                        }
                                        ++currentQuickGuidePage;
                                    }
                                    // Outside the guide, painting is blocked once the program has
                                    // left its initial state.
                                    if (!GameBehaviour.instance.IsInitState && _currentQuickGuidePage < 0) {
                                        ShowPressRestartFirst();
                                        break;
                                    }
                                    GUIBaseBehaviour.instance.sndClick.Play();
                                    hit.collider.GetComponent<FloorBehaviour>().Color = colorTileTo;
                                }
                                break;
                        }
                        editPhase = EditPhase.Nothing;
                        break;
                }
                break;
        }
        // Saved even when the touch ends, so the next frame's deltas start from here.
        prevPosition1 = p1;
        prevPosition2 = p2;
    }

    /// <summary>
    /// Each frame this times out the press-restart hint, handles the back key, recomputes the
    /// slider bounds on a resize, animates the panel, lays out the tile-color buttons and finally
    /// passes touches to handleTouch.
    /// </summary>
    public override void Update () {
        if (pressRestartFirstIsShown &&
            Time.time > pressRestartFirstShowTime + SHOW_PRESS_RESTART_FIRST_INTERVAL)
        {
            DisableQuickGuideHelpers();
            pressRestartFirstIsShown = false;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
            OnBackButtonClick();
        // While a menu or a summary panel is open, the panel, the buttons and touch handling are
        // all frozen.
        if ((GUIBaseBehaviour.instance && GUIBaseBehaviour.instance.menuVisible)
            || pnlLevelSummary.activeSelf || pnlLevelStats.activeSelf) {
            return;
        }
        if (canvas.pixelRect.width != currentCanvasPixelWidth || canvas.pixelRect.height != currentCanvasPixelHeight) {
            maxXSlider = (canvas.pixelRect.width * 600)/canvas.pixelRect.height;
            minXSlider = -76.19f;
            // The panel width is set to maxXSlider - 76.19, matching its travel range.
            panelProgram.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, maxXSlider - 76.19f);
            currentCanvasPixelWidth = canvas.pixelRect.width;
            currentCanvasPixelHeight = canvas.pixelRect.height;
        }
        

        // During a slider drag the finger positions the panel. Otherwise Tab toggles the mode
        // outside the guide, and the panel eases toward its target, closing 10 * deltaTime of the
        // gap each frame.
        if (editPhase != EditPhase.MoveSlider) {
            if (Input.GetKeyDown(KeyCode.Tab) && _currentQuickGuidePage < 0) {
                guiMode = guiMode == GUIMode.ProgramMode ? GUIMode.ViewMode : GUIMode.ProgramMode;
            }
            float target = 0;
            switch (guiMode) {
                case GUIMode.ProgramMode:
                    target = minXSlider;
                    break;
                case GUIMode.ViewMode:
                    target = -maxXSlider;
                    break;
            }
            if (Mathf.Abs(panelProgram.anchoredPosition.x - target) > 0.01f) {
                panelProgram.anchoredPosition = new Vector2(Mathf.Lerp(panelProgram.anchoredPosition.x, target, 10f * Time.deltaTime), panelProgram.anchoredPosition.y);
            } else if (bSetupQuickGuidePageafterModeSwitch) {
                bSetupQuickGuidePageafterModeSwitch = false;
                SetupQuickGuidePage();
            }
        }
        // pos is 0 with the panel closed and close to 1 when open. Button j sits at x = 40 + pos *
        // j * 100: fully open gives about 140, 240, 340 and so on, and closed stacks them all at
        // 40.
        float pos = (panelProgram.anchoredPosition.x + maxXSlider) / maxXSlider;
        int j = 0;
        foreach (var tileColorButton in colorTileButtons) {
            ++j;
            var t = tileColorButton.GetComponent<RectTransform>();
            t.anchoredPosition3D = new Vector2(40 + pos * j * 100, t.anchoredPosition3D.y);
        }

        // Only the first two touches are used. With no touch down, the scroll rect is enabled
        // again after a pinch.
        if (Input.touchCount == 1) {
            phase1 = Input.touches[0].phase;
            handleTouch(Input.touches[0].position, -Vector2.one);
        } else if (Input.touchCount > 1) {
            phase1 = Input.touches[0].phase;
            phase2 = Input.touches[1].phase;
            handleTouch(Input.touches[0].position, Input.touches[1].position);
        } else
            programScrollRect.enabled = true;
	}

    /// <summary>
    /// Saves each floor tile's color. The array is reallocated only when the tile count changed.
    /// </summary>
    public void createTilesColorBackup() {
        var floors = LevelConstructorBehaviour.instance.GetComponentsInChildren<FloorBehaviour>();
        if (tileColorsBackup == null || tileColorsBackup.Length != floors.Length) {
            tileColorsBackup = new int[floors.Length];
        }
        int i = 0;
        foreach (var floor in floors) {
            tileColorsBackup[i++] = floor.Color;
        }
    }

    /// <summary>
    /// Writes the saved colors back in the same child order. It relies on the tile count being
    /// unchanged since the backup.
    /// </summary>
    public void restoreTilesColorBackup() {
        var floors = LevelConstructorBehaviour.instance.GetComponentsInChildren<FloorBehaviour>();
        int i = 0;
        foreach (var floor in floors) {
            floor.Color = tileColorsBackup[i++];
        }
    }
	/// <summary>
	/// In the guide the button must be the current ButtonPress page's button. A level already in
	/// Success ignores the press.
	/// </summary>
	public void OnPlayButtonClicked() {
        if (_currentQuickGuidePage >= 0 &&
            !CheckAndAdvanceQuickGuideIfButton(btnPlayButton)) {
            return;
        }
		GUIBaseBehaviour.instance.sndClick.Play();
        if (GameBehaviour.instance.gameMode == GameBehaviour.GameMode.Success)
            return;
        // The colors are saved only in the initial state, so resuming a paused run does not
        // overwrite the player's painted layout.
        if (GameBehaviour.instance.IsInitState)
            createTilesColorBackup();
		// Raising finalGameStep and switching to Playing starts the run. Selections are cleared
		// and the controls change to pause, speed and restart.
		GameBehaviour.instance.finalGameStep++;
		GameBehaviour.instance.gameMode = GameBehaviour.GameMode.Playing;
		bezier = null;
		state = null;
		btnRestartButton.gameObject.SetActive(true);
		btnPauseButton.gameObject.SetActive(true);
		sldSpeed.gameObject.SetActive(true);
		btnPlayButton.gameObject.SetActive(false);
	}
	public void OnPauseButtonClicked() {
        if (_currentQuickGuidePage >= 0 &&
            !CheckAndAdvanceQuickGuideIfButton(btnPauseButton)) {
            return;
        }
		GUIBaseBehaviour.instance.sndClick.Play();
        if (GameBehaviour.instance.gameMode == GameBehaviour.GameMode.Success)
            return;
		GameBehaviour.instance.gameMode = GameBehaviour.GameMode.Pause;
		btnPlayButton.gameObject.SetActive(true);
		btnPauseButton.gameObject.SetActive(false);
		sldSpeed.gameObject.SetActive(false);
	}
	/// <summary>
	/// A step pauses the game. When it is paused exactly at finalGameStep, one more step is allowed
	/// and every program on the level plays its work animation.
	/// </summary>
	public void OnStepButtonClicked() {
        if (_currentQuickGuidePage >= 0 &&
            !CheckAndAdvanceQuickGuideIfButton(btnStepButton)) {
            return;
        }
		GUIBaseBehaviour.instance.sndClick.Play();
        if (GameBehaviour.instance.gameMode == GameBehaviour.GameMode.Success)
            return;
        if (GameBehaviour.instance.IsInitState)
            createTilesColorBackup();
		if (GameBehaviour.instance.gameStep == GameBehaviour.instance.finalGameStep && GameBehaviour.instance.gameMode == GameBehaviour.GameMode.Pause) {
			GameBehaviour.instance.finalGameStep++;
            foreach (var pos in LevelConstructorBehaviour.instance.GetComponentsInChildren<ProgramBehaviour>()) {
                pos.programPosition.TriggerWorkAnimation();
            }
        }
		GameBehaviour.instance.gameMode = GameBehaviour.GameMode.Pause;
		bezier = null;
		state = null;
		btnRestartButton.gameObject.SetActive(true);
		btnPauseButton.gameObject.SetActive(false);
		sldSpeed.gameObject.SetActive(true);
		btnPlayButton.gameObject.SetActive(true);
	}
	/// <summary>
	/// click false skips the click sound for calls made from code. Resets speed, the counters and
	/// the tiles to the state before the run.
	/// </summary>
	public void OnRestartButtonClicked(bool click = true) {
        if (_currentQuickGuidePage >= 0 &&
            !CheckAndAdvanceQuickGuideIfButton(btnRestartButton)) {
            return;
        }
        if (pressRestartFirstIsShown) {
            DisableQuickGuideHelpers();
            pressRestartFirstIsShown = false;
        }
		if (click)
			GUIBaseBehaviour.instance.sndClick.Play();
        Time.timeScale = sldSpeed.value = 1f;
        FileCountBehaviour.instance.FileCount = 0;
        LevelStatsBehaviour.transitionsCount = 0;
        foreach (var explosion in GameObject.FindObjectsOfType<ExplosionBehaviour>()) {
            explosion.gameObject.SetActive(false);
        }
		// The tiles are set up first and the saved colors restored afterwards, so the player's
		// painted colors override the setup.
		LevelConstructorBehaviour.instance.setupAllTiles();
        restoreTilesColorBackup();
		GameBehaviour.instance.gameMode = GameBehaviour.GameMode.Pause;
		GameBehaviour.instance.gameStep = GameBehaviour.instance.finalGameStep = 0;
        GameBehaviour.instance.midFrameChecked = false;
        // Each program returns to the start state that matches its programNumber.
        foreach (var pos in LevelConstructorBehaviour.instance.GetComponentsInChildren<ProgramBehaviour>()) {
            pos.programPosition.CurrentState = GameBehaviour.instance.startStates[pos.programNumber];
        }
        programKitEnabled = true;
		btnPlayButton.gameObject.SetActive(true);
		btnPauseButton.gameObject.SetActive(false);
		sldSpeed.gameObject.SetActive(false);
		btnRestartButton.gameObject.SetActive(false);
	}

    /// <summary>
    /// Reuses the guide text, vizier and hand to point at the restart button, and starts the timer
    /// Update uses to hide them.
    /// </summary>
    private void ShowPressRestartFirst() {
        txtQuickGuide.text = TS.T(TS.ID.PRESS_RESTART);
        Vector3 pos = btnRestartButton.gameObject.transform.position;
        pos.z = CAMERA_MIN_DISTANCE;
        quickguideVizier.setup(pos);
        quickguideHand.setup(pos, pos);
        txtQuickGuide.gameObject.SetActive(true);
        pressRestartFirstIsShown = true;
        pressRestartFirstShowTime = Time.time;
        sndError.Play();
    }

    /// <summary>
    /// Creates a state at a screen position and starts dragging it at once. It joins the grid only
    /// long enough to read its grid-local position into realStatePosition, then waits on the grid's
    /// grandparent at z 0 until the MoveState release either adds it to the grid or destroys it.
    /// </summary>
    public StateBehaviour InstantiateState(GameObject prefab, Vector3 position) {
		GUIBaseBehaviour.instance.sndClick.Play();
		GameObject go = Instantiate(prefab);
        go.transform.position = position;
        go.transform.SetParent(programGridObj.transform);
        realStatePosition = go.transform.localPosition;
        go.transform.SetParent(programGridObj.transform.parent.parent);
        go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
        vQuickGuideOriginalPosition = go.transform.position;
        editPhase = EditPhase.MoveState;
        programKitEnabled = false;
        state = go.GetComponent<StateBehaviour>();
        // During the guide, the new state is named by the current page's s1 so later pages can
        // find it.
        if (_currentQuickGuidePage >= 0)
            namedStates[QuickGuidePages[_currentQuickGuidePage].s1] = state;
		return state;
	}

    public void OnColorTileToButtonClicked(int color) {
        if (_currentQuickGuidePage >= 0 &&
            !CheckAndAdvanceQuickGuideIfButton(colorTileButtons[color])) {
            return;
        }
		GUIBaseBehaviour.instance.sndClick.Play();
        colorTileTo = color;
    }

    /// <summary>
    /// Pressing the guide's Next button only advances a ButtonPress page that expects it.
    /// </summary>
    public void OnQuickGuideNextButtonClicked() {
        if (_currentQuickGuidePage >= 0 &&
            !CheckAndAdvanceQuickGuideIfButton(btnQuickGuideNext)) {
            return;
        }
        GUIBaseBehaviour.instance.sndClick.Play();
    }

    /// <summary>
    /// Deletes the selected state. First every incoming transition in the grid is hidden and
    /// removed; keys are collected before removal because a dictionary cannot change while it is
    /// being enumerated. Then the state's own outgoing curves are hidden.
    /// </summary>
    public void OnDeleteStateBtnClicked() {
        if (_currentQuickGuidePage >= 0 &&
            !CheckAndAdvanceQuickGuideIfButton(btnDeleteState)) {
            return;
        }
        GUIBaseBehaviour.instance.sndClick.Play();
        foreach (var other in programGridObj.GetComponentsInChildren<StateBehaviour>()) {
            List<int> removeThem = new List<int>();
            foreach (var bezier in other.transforms) {
                if (bezier.Value.destination == state) {
                    bezier.Value.bezier.gameObject.SetActive(false);
                    removeThem.Add(bezier.Key);
                }
            }
            foreach (var key in removeThem) {
                other.transforms.Remove(key);
            }
        }
        foreach (var bezier in state.transforms) {
            bezier.Value.bezier.gameObject.SetActive(false);
        }
        // Removes the first name that points to the state; the break keeps the loop from running
        // on after the dictionary has changed.
        foreach (var key in namedStates) {
            if (key.Value == state) {
                namedStates.Remove(key.Key);
                break;
            }
        }
        Destroy(state.gameObject);
        state = null;
    }
		
	public void OnSpeedSliderChange() {
		Time.timeScale = sldSpeed.value;
	}
	
	/// <summary>
	/// Speed rises by 1 per press, up to 32.
	/// </summary>
	public void OnPlusButtonClicked() {
		GUIBaseBehaviour.instance.sndClick.Play();
		Time.timeScale = Mathf.Min(32, Time.timeScale + 1);
	}
	
	/// <summary>
	/// Speed drops by 1 per press, down to 1.
	/// </summary>
	public void OnMinusButtonClicked() {
		GUIBaseBehaviour.instance.sndClick.Play();
		Time.timeScale = Mathf.Max(1, Time.timeScale - 1);
	}	
	/// <summary>
	/// Toggles the tutorial panel; when it is already open, the back handler closes it.
	/// </summary>
	public void OnTutorialButtonClicked() {
        if (_currentQuickGuidePage >= 0 &&
            !CheckAndAdvanceQuickGuideIfButton(btnTutorial)) {
            return;
        }
		GUIBaseBehaviour.instance.sndClick.Play();
		if (!pnlTutorial.activeSelf)
			SetCurrentPanel(pnlTutorial);
		else {
			OnBackButtonClick();
		}
	}

    /// <summary>
    /// Fades the vizier and arrow by setting their target alpha to 0, and hides the hand, guide
    /// text, Next button and blink marker.
    /// </summary>
    private void DisableQuickGuideHelpers() {
        btnBlink.SetActive(false);
        quickguideVizier.alphaTo = 0;
        quickguideHand.gameObject.SetActive(false);
        quickguideArrow.alphaTo = 0;
        txtQuickGuide.gameObject.SetActive(false);
        btnQuickGuideNext.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the current page's text and helper object. Pointers are skipped while the page waits
    /// for the panel slide. Every helper position uses z = CAMERA_MIN_DISTANCE.
    /// </summary>
    public void SetupQuickGuidePage() {
        DisableQuickGuideHelpers();
        // An index past the last page ends the guide by setting -1 directly, without going through
        // the property setter.
        if (_currentQuickGuidePage < 0 || _currentQuickGuidePage >= QuickGuidePages.Length) {
            _currentQuickGuidePage = -1;
            return;
        }

        txtQuickGuide.gameObject.SetActive(true);
        QuickGuidePage currentPage = QuickGuidePages[_currentQuickGuidePage];
        txtQuickGuide.text = currentPage.text;
        if (currentPage.objectToActivate != null) {
            currentPage.objectToActivate.SetActive(true);
        }
        if (bSetupQuickGuidePageafterModeSwitch) {
            return;
        }
        Vector3 vstart, vend;
        switch (currentPage.type) {
            case QuickGuidePage.QuickGuidePageType.OpenProgram:
            case QuickGuidePage.QuickGuidePageType.CloseProgram:
                // Open and close pages start 2.2 units below the slider and sweep 7 units right
                // for open or left for close.
                vstart = cornerSliderObj.transform.position + 2.2f * Vector3.down;
                vend = vstart + Vector3.right * (currentPage.type == QuickGuidePage.QuickGuidePageType.OpenProgram ? 7.0f : -7);
                quickguideHand.setup(vstart, vend);
                quickguideVizier.setup(vstart);
                quickguideArrow.setup(vstart, vend);
                break;
            case QuickGuidePage.QuickGuidePageType.MoveView:
                vstart = new Vector3(0, 5000, CAMERA_MIN_DISTANCE);
                // The hand demonstrates a drag by the page's v1.
                vend = vstart + (Vector3)currentPage.v1;
                quickguideHand.setup(vstart, vend);
                quickguideVizier.setup(vstart);
                break;
            case QuickGuidePage.QuickGuidePageType.ButtonPress:
                // A ButtonPress page with no button uses the Next button, shows it and stores it
                // on the page. The hand taps the button. If n1 is not 1000 and the button is Next,
                // the vizier moves to world point (n1, n2, 0), converted from the main camera's
                // screen to this camera's world.
                if (!currentPage.btn || currentPage.btn == btnQuickGuideNext) {
                    currentPage.btn = btnQuickGuideNext;
                    btnQuickGuideNext.gameObject.SetActive(true);
                }
                vstart = currentPage.btn.gameObject.transform.position;
                vstart.z = CAMERA_MIN_DISTANCE;
                quickguideHand.setup(vstart, vstart);
                if (currentPage.n1 != 1000) {
                    if (currentPage.btn == btnQuickGuideNext) {
                        vstart = GetComponent<Camera>().ScreenToWorldPoint(mainCamera.WorldToScreenPoint(new Vector3(currentPage.n1, currentPage.n2, 0)));
                        vstart.z = CAMERA_MIN_DISTANCE;
                    }
                }
                quickguideVizier.setup(vstart);
                break;
            case QuickGuidePage.QuickGuidePageType.SelectNode:
                // Points at the named state s1.
                vstart = namedStates[currentPage.s1].transform.position;
                vstart.z = CAMERA_MIN_DISTANCE;
                quickguideVizier.setup(vstart);
                quickguideHand.setup(vstart, vstart);
                break;
            case QuickGuidePage.QuickGuidePageType.CreateNode:
                // Drags from the kit button to grid position plus v1, the same point a correct
                // drop is placed at.
                vstart = currentPage.btn.gameObject.transform.position;
                vstart.z = CAMERA_MIN_DISTANCE;
                quickguideVizier.setup(vstart);
                vend = programGridObj.transform.position + (Vector3)currentPage.v1;
                vend.z = CAMERA_MIN_DISTANCE;
                quickguideHand.setup(vstart, vend);
                quickguideArrow.setup(vstart, vend);
                break;
            case QuickGuidePage.QuickGuidePageType.CreateBezier:
                // Drags from palette color n1 to the named state s2, with the blink marker on n1.
                vstart = colorButtons[currentPage.n1].transform.position;
                vstart.z = CAMERA_MIN_DISTANCE;
                vend = namedStates[currentPage.s2].transform.position;
                vend.z = CAMERA_MIN_DISTANCE;
                btnBlink.SetActive(true);
                btnBlink.transform.SetParent(colorButtons[currentPage.n1].transform, false);
                btnBlink.transform.localPosition = Vector3.zero;
                quickguideVizier.setup(vstart);
                quickguideArrow.setup(vstart, vend);
                quickguideHand.setup(vstart, vend);
                break;
            case QuickGuidePage.QuickGuidePageType.ColorFloor:
                // Points at the floor tile at world (n1, n2), mapped onto the UI camera's world.
                vstart = GetComponent<Camera>().ScreenToWorldPoint(mainCamera.WorldToScreenPoint(new Vector3(currentPage.n1, currentPage.n2, 0)));
                vstart.z = CAMERA_MIN_DISTANCE;
                quickguideVizier.setup(vstart);
                quickguideHand.setup(vstart, vstart);
                break;
        }
    }
    /// <summary>
    /// Checks a press against a ButtonPress page.
    /// </summary>
    public bool CheckAndAdvanceQuickGuideIfButton(Button btn) {
        return CheckAndAdvanceQuickGuideIfButton(btn, QuickGuidePage.QuickGuidePageType.ButtonPress);
    }
    /// <summary>
    /// Returns false with an error sound unless the guide text is visible, the condition holds, the
    /// page type matches and either the page's button is btn or the page has no button and btn is
    /// Next. It reads QuickGuidePages at the current index, so callers check for index -1 first. A
    /// ButtonPress page advances at once; other types only hide the helpers and wait for the
    /// gesture to finish.
    /// </summary>
    public bool CheckAndAdvanceQuickGuideIfButton(Button btn, QuickGuidePage.QuickGuidePageType type) {
        if (!txtQuickGuide.gameObject.activeSelf || !bQuickGuideConditionMet ||
            QuickGuidePages[_currentQuickGuidePage].type != type ||
            (QuickGuidePages[_currentQuickGuidePage].btn != btn &&
            (QuickGuidePages[_currentQuickGuidePage].btn != null || btn != btnQuickGuideNext))) {
            GUIBaseBehaviour.instance.sndError.Play();
            return false;
        }
        if (type == QuickGuidePage.QuickGuidePageType.ButtonPress) {
            ++currentQuickGuidePage;
        } else {
            DisableQuickGuideHelpers();
        }
        return true;
    }
    /// <summary>
    /// Decides whether the current page may be left. With no guide it always returns true. Failure
    /// holds once no ProgramBehaviour remains under the level, Success holds when FileCount equals
    /// FileTotal, and None always holds.
    /// </summary>
    private bool CheckQuickGuideAdvanceCondition() {
        if (_currentQuickGuidePage < 0) {
            return true;
        }
        QuickGuidePage currentPage = QuickGuidePages[_currentQuickGuidePage];
        switch (currentPage.condition) {
            case QuickGuidePage.QuickGuideAdvancePageCondition.Failure:
                return LevelConstructorBehaviour.instance.GetComponentInChildren<ProgramBehaviour>() == null;
            case QuickGuidePage.QuickGuideAdvancePageCondition.Success:
                return FileCountBehaviour.instance.FileCount == FileCountBehaviour.instance.FileTotal;
            case QuickGuidePage.QuickGuideAdvancePageCondition.None:
                return true;
        }
        return false; // Never happens
    }

    /// <summary>
    /// True while the close-tutorial question raised by the back button is open.
    /// </summary>
    private bool inBackButtonHandler = false;
    /// <summary>
    /// During the guide, the first back press hides the helpers and asks whether to leave the
    /// tutorial. Yes sets the page to -1 through the setter; No lays the page out again. A further
    /// back press while the flag is set lays the page out again, clears the flag and runs the base
    /// back handling.
    /// </summary>
    public override void OnBackButtonClick() {
        if (_currentQuickGuidePage >= 0 && !inBackButtonHandler) {
            inBackButtonHandler = true;
            DisableQuickGuideHelpers();
            yesNoDialogBox.ShowDialog(TS.T(TS.ID.WANT_TO_CLOSE_TUTORIAL),
                delegate(bool yes) {
                    if (yes) {
                        currentQuickGuidePage = -1;
                    } else {
                        SetupQuickGuidePage();
                    }
                }, false);

        } else {
            if (inBackButtonHandler) {
                SetupQuickGuidePage();
            }
            inBackButtonHandler = false;
            base.OnBackButtonClick();
        }
    }

	/// <summary>
	/// Refused during the guide. Otherwise the speed returns to 1 and the community panel opens
	/// sorted by score.
	/// </summary>
	public void OnCommunitySolutionClick() {
        if (_currentQuickGuidePage >= 0) {
            sndError.Play();
            return;
        }
        sndClick.Play();
        Time.timeScale = sldSpeed.value = 1f;
		GUIBaseBehaviour.instance.SetCurrentPanel(pnlCommunitySolutions);
		pnlCommunitySolutions.GetComponent<CommunitySolutionsBehaviour>().sortType = CommunitySolutionsBehaviour.SortType.ByScore;
	}

    /// <summary>
    /// Callback given to the failure dialog. It is assigned elsewhere, and replaced by an empty one
    /// for the duplicate-solution reply.
    /// </summary>
    public YesNoDialogBoxBehaviour.OnYesNoClickDelegate failQuestionDelegate;
    
    private void HideProgress() {
        GUIBaseBehaviour.instance.enabled = true;
		pnlProgress.SetActive(false);
	}

    /// <summary>
    /// Hides the progress panel, re-enables input and shows the failure question, connection error
    /// by default.
    /// </summary>
    private void OnFailQuestion(TS.ID message = TS.ID.CONNECTION_ERROR, bool oneBtn = false) {
        HideProgress();
		yesNoDialogBox.ShowDialog(TS.T(message), failQuestionDelegate, oneBtn);
    }

    /// <summary>
    /// Coroutine that publishes the current solution. It blocks the base GUI and shows progress
    /// while it waits. It fetches a hash first, which becomes the key for MyEncrypt.Encrypt, then
    /// posts the encoded record.
    /// </summary>
    public IEnumerator ShareSolution() {
        GUIBaseBehaviour.instance.enabled = false;
        pnlProgress.SetActive(true);
        WWW w = new WWW("http://cybersentinel.example/CyberSentinel/ajax/init");
        yield return w;
        string hash = w.text;
        // A request error or an empty reply stops here with the connection-error question.
        if (!String.IsNullOrEmpty(w.error) || hash.Length == 0) {
			OnFailQuestion();
            yield break;
        }
        string levelName = String.Empty;
        int chapterIdx = 0;
        int levelIdx = 0;
        // Built-in levels send their chapter index plus 1 with the level index. Custom levels send
        // chapter 0 and their levelId, so chapter 0 always means a custom level.
        if (GameBehaviour.gameLevelMode == GameBehaviour.GameLevelMode.BuiltinLevel) {
            chapterIdx = GameBehaviour.currentChapterIndex;
            levelIdx = GameBehaviour.currentLevelIndex;
            levelName = GameBehaviour.chapters[chapterIdx].levels[levelIdx].title;
            ++chapterIdx;
        } else {
            levelName = GameBehaviour.customLevel.title;
            chapterIdx = 0;
            levelIdx = GameBehaviour.customLevel.levelId;
        }

        // The fields are separated by NUL characters: title plus " solution", the solution, the
        // local time as whole seconds counted from DateTime's zero tick, the chapter, and the
        // level, with a trailing NUL.
        string data = levelName + " solution"
                      + '\0'
                      + GameBehaviour.instance.solution
                      + '\0'
                      + Math.Floor(new TimeSpan(DateTime.Now.Ticks).TotalSeconds).ToString()
                      + '\0'
                      + chapterIdx.ToString()
                      + '\0'
                      + levelIdx.ToString()
                      + '\0';
        
        data = MyEncrypt.Encrypt(data, hash);
        
        WWWForm form = new WWWForm();
        form.AddField("data", data);
        w = new WWW("http://cybersentinel.example/CyberSentinel/ajax/publishsolution", form);
        yield return w;
        // The reply is split into lines: the first must be OK and the second a positive solution
        // id.
        string[] result = w.text.Split('\n');
		
		int solutionId;
		if (result[0] != "OK" || (solutionId = int.Parse(result[1])) <= 0)  {
			// A NO4 reply shows the duplicate-solution message with a single button and a callback
			// that does nothing; any other failure shows the connection error.
			if (result[0] == "NO4") {
				failQuestionDelegate = delegate(bool yes) {
				};
				OnFailQuestion(TS.ID.DUPLICATE_SOLUTION, true);
			} else {
				OnFailQuestion();
			}
			yield break;
		}
		
		// On success the publishing page for the new id opens in the browser and the
		// FIRST_SOLUTION achievement is unlocked.
		Application.OpenURL(string.Format("http://cybersentinel.example/CyberSentinel/oauth/publishsolution/{0}", solutionId));
        SteamStatsAndAchievements.instance.UnlockAchievement(SteamStatsAndAchievements.Achievement.FIRST_SOLUTION, 100d);
        // The progress panel stays up for 5 more seconds before input returns.
        Invoke("HideProgress", 5);
    }
}
