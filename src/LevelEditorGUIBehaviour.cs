/*
 * Runs the level editor screen. Each frame it turns touches either into camera control or into
 * edits of the grid held by LevelConstructorBehaviour. A touch starts in PreMoveView; moving past
 * a small threshold, or using two fingers, switches it to MoveView. In MoveView one finger pans
 * and two fingers rotate and zoom. Only a touch that ends while still in PreMoveView places,
 * clears or selects a tile. The activePiece, editMode and selectedFloorTile properties keep button
 * colours, the tooltip, the selection marker and decoration visibility in step with the state.
 * Option callbacks change the selected tile and set wasModified, and saving and loading go through
 * the file selector and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;


public class LevelEditorGUIBehaviour : GUIBaseBehaviour 
{
    public static LevelEditorGUIBehaviour instance = null;
    public string levelName = "New level";
    private Vector2 prevPosition1;
    private Vector2 prevPosition2;
    private Vector3 originalPosition;
    public Camera mainCamera;
    public Transform cameraCenter;
    private float cameraAngleZ = GUIBehaviour.CAMERA_START_ANGLE;
    private float cameraDistance = GUIBehaviour.CAMERA_START_DISTANCE;
    public LayerMask layerMask;
    public TooltipTextBehaviour txtTooltip;

    private bool _wasModified = false;
    private bool bSteamFirstElementSet = false;

    /// <summary>
    /// Setting it to true clears isSolvable on the custom level being tested, if there is one.
    /// </summary>
    public bool wasModified
    {
        get
        {
            return _wasModified;
        }
        set
        {
            _wasModified = value;
            if(value && GameBehaviour.customLevel != null)
                GameBehaviour.customLevel.isSolvable = false;
        }
    }

    public enum EditMode
    {
        InsertTiles, EditTile
    }

    public enum EditPhase
    {
        Nothing, PreMoveView, MoveView
    }

    [System.Serializable]
    public struct ShortcutDef
    {
        public KeyCode keyCode;
        public Button btn;
    }

    public static Color COLOR_BTN_SELECTED = Color.white;
    public static Color COLOR_BTN_UNSELECTED = Color.white * 0.8f;
    private Dictionary<int, string> piecesTooltipTexts;

    ////////////////////
    //
    //  UI
	//

    private int _activePiece = 0;
    public EventSystem eventSystem;
    public Button[] tilePiecesButtons;

    /// <summary>
    /// Button k is highlighted when value equals k - 1, because idx starts at -1. Piece 0 lights
    /// the second button, and -2 lights none. The tooltip changes only for values that have an
    /// entry.
    /// </summary>
    public int activePiece
    {
        get
        {
            return _activePiece;
        }
        set
        {
            _activePiece = value;
            int idx = -1;
            foreach (Button b in tilePiecesButtons)
            {
                b.image.color = (idx == value) ? COLOR_BTN_SELECTED : COLOR_BTN_UNSELECTED;
                idx++;
            }

            if(txtTooltip != null && piecesTooltipTexts.ContainsKey(value))
            {
                txtTooltip.text = piecesTooltipTexts[value];
            }
        }
    }

		

	private EditMode _editMode = EditMode.InsertTiles;

	public EditMode editMode
	{
		get
		{
			return _editMode;
		}
		set
		{
			_editMode = value;

			// Edit mode uses piece -2, which leaves every piece button unselected and shows the
			// wrench tooltip. Every mode change drops the current selection.
			if(_editMode == EditMode.EditTile)
			{
                activePiece = -2;
			}

			selectedFloorTile = null;
		}
	}


	public ShortcutDef[] shortcuts;
	public EditPhase editPhase = EditPhase.Nothing;

	public GameObject qTileSelection;
	private FloorBehaviour _selectedFloorTile = null;

	public FloorBehaviour selectedFloorTile
	{
		get
		{
			return _selectedFloorTile;
		}
		set
		{
			// The old tile's gizmos are switched off before the reference changes.
			if(_selectedFloorTile != null)
                _selectedFloorTile.setActiveSelectionGizmos(false);

			_selectedFloorTile = value;
            qTileSelection.SetActive(value != null);
			// Decorations are hidden while a tile is selected and shown again when the selection
			// is cleared.
			LevelConstructorBehaviour.instance.decorationContainer.gameObject.SetActive(value == null);

			if(value != null)
            {
				// The marker is offset 0.05 along negative z from the selected tile.
				qTileSelection.transform.position = _selectedFloorTile.transform.position + new Vector3(0,0,-0.05f);
                value.setActiveSelectionGizmos(true);
            }
   		}
	}

	public LayerMask UILayerMask;
    public GameObject panelMenu;
    public GameObject panelSwitchOptions;
    public Button[] btnSwitchModes;
	public Button btnSwitchInitState;
    public GameObject panelProgramOptions;
    public Button[] btnProgramNumbers;
    public GameObject panelSentinelOptions;
    public GameObject panelSecurityWallOptions;

    public void setupCameras()
    {
        // Places the camera on a circle of radius cameraDistance in the local x-y plane, at 1.3
        // times that distance along negative z. It then aims the camera at cameraCenter with
        // negative z as up. At angle 0 and distance 10 the local position is (0, -10, -13).
        var yrot = cameraAngleZ * Mathf.Deg2Rad;
        mainCamera.transform.localPosition = new Vector3(Mathf.Cos(yrot + Mathf.PI*0.5f) * -cameraDistance, Mathf.Sin(yrot + Mathf.PI * 0.5f) * -cameraDistance, -1.3f * cameraDistance);
        mainCamera.transform.rotation = Quaternion.LookRotation(cameraCenter.position - mainCamera.transform.position, -Vector3.forward);
    }

    public override void Start()
    {
        // The dictionary must exist before activePiece is assigned below, because that setter
        // reads it. Keys match piece indices, with -2 for the wrench and -1 for clearing.
        piecesTooltipTexts = new Dictionary<int, string>();
        piecesTooltipTexts.Add(-2, TS.T(TS.ID.LVLEDT_WRENCH));
        piecesTooltipTexts.Add(-1, TS.T(TS.ID.LVLEDT_CLEAR));
        piecesTooltipTexts.Add(0, TS.T(TS.ID.LVLEDT_FLOOR));
        piecesTooltipTexts.Add(1, TS.T(TS.ID.LVLEDT_PROGRAM));
        piecesTooltipTexts.Add(2, TS.T(TS.ID.LVLEDT_SENTINEL));
        piecesTooltipTexts.Add(3, TS.T(TS.ID.LVLEDT_DOCUMENT));
        piecesTooltipTexts.Add(4, TS.T(TS.ID.LVLEDT_SWITCH));
        piecesTooltipTexts.Add(5, TS.T(TS.ID.LVLEDT_TELEPORT));
        piecesTooltipTexts.Add(6, TS.T(TS.ID.LVLEDT_LASERS1));
        piecesTooltipTexts.Add(7, TS.T(TS.ID.LVLEDT_LASERS2));

        base.Start();

        // The gizmo pools outlive the scene; markers from a previous scene are gone.
        SentinelWayPointBehaviour.pool.Clear();
        LineRendererBehaviour.pool.Clear();

        LevelEditorGUIBehaviour.instance = this;
        GameBehaviour.instance = null;
        activePiece = 0;
        editMode = EditMode.InsertTiles;
        editPhase = EditPhase.Nothing;

        // When returning from a test run, the tested level and its title are loaded again.
        // Otherwise no custom level is kept.
        if(GameBehaviour.gameLevelMode == GameBehaviour.GameLevelMode.LevelEditorTest)
        {
            LevelConstructorBehaviour.instance.DeserializeLevel(GameBehaviour.customLevel.level);
            instance.levelName = GameBehaviour.customLevel.title;
        } else {
            GameBehaviour.customLevel = null;
        }

        setupCameras();
    }



    /////////////////////////////////
    //
    //  UPDATE
    //
    //  Begin

    private void handleTouchBegan(Vector2 p1, Vector2 p2, TouchPhase phase1, TouchPhase phase2)
    {
        // Each new touch starts as a possible tap. Its start point in world space is kept to
        // measure how far the finger travels. In edit mode a selected tile also receives the
        // touch.
        editPhase = EditPhase.PreMoveView;
        originalPosition = GetComponent<Camera>().ScreenToWorldPoint(p1);

        if(editMode == EditMode.EditTile)
        {
            if(selectedFloorTile != null)
            {
                selectedFloorTile.handleTouchBegan(p1, p2, phase1, phase2);
            }
        }
    } 

    private void handleTouchMoved(Vector2 p1, Vector2 p2, TouchPhase phase1, TouchPhase phase2)
    {
        if(editPhase == EditPhase.PreMoveView)
        {
            Vector3 currentPosition = GetComponent<Camera>().ScreenToWorldPoint(p1);
            // A squared distance over 0.1 (about 0.32 units) turns the touch into a view move, so
            // it makes no edit when it ends.
            if((currentPosition - originalPosition).sqrMagnitude > 0.1f)
            {
                editPhase = EditPhase.MoveView;
            }
        }

        if (editPhase == EditPhase.MoveView)
        {
            // With two fingers, the change in distance between them zooms and the change in their
            // angle rotates.
            if (p2 != -Vector2.one)
            {
                var v1 = prevPosition2 - prevPosition1;
                var v2 = p2 - p1;
                // For example, on a 1000-pixel-wide screen, fingers going from 200 to 300 pixels
                // apart give a delta of 5. The camera then comes 5 units closer, within the
                // distance limits.
                var delta = ((v2.magnitude - v1.magnitude) / Screen.width) * 50.0f;

                var angle_rad1 = Mathf.Atan2(v1.y, v1.x);
                var angle_rad2 = Mathf.Atan2(v2.y, v2.x);

                var angle_deg1 = angle_rad1 * Mathf.Rad2Deg;
                var angle_deg2 = angle_rad2 * Mathf.Rad2Deg;

                // DeltaAngle gives the signed shortest difference, so turning the fingers across
                // ±180 degrees does not jump.
                cameraAngleZ = Mathf.Clamp(cameraAngleZ - Mathf.DeltaAngle(angle_deg1, angle_deg2), -GUIBehaviour.CAMERA_MAX_ANGLE, GUIBehaviour.CAMERA_MAX_ANGLE);
                cameraDistance = Mathf.Clamp(cameraDistance - delta, GUIBehaviour.CAMERA_MIN_DISTANCE, GUIBehaviour.CAMERA_MAX_DISTANCE);
                setupCameras();
            }
            else
            {
                // One finger pans. The current and previous screen points are both projected onto
                // the level layer, and cameraCenter moves back by their difference, which keeps
                // the touched point under the finger. Nothing moves if either ray misses.
                RaycastHit currentP, prevP;
                if (Physics.Raycast(mainCamera.ScreenPointToRay(p1), out currentP, 1000, LevelConstructorBehaviour.instance.layerMask))
                    if (Physics.Raycast(mainCamera.ScreenPointToRay(prevPosition1), out prevP, 1000, LevelConstructorBehaviour.instance.layerMask))
                    {
                        var currentPoint = (Vector2)currentP.point;
                        var prevPoint = (Vector2)prevP.point;

                        var delta = currentPoint - prevPoint;

                        cameraCenter.localPosition -= (Vector3)delta;
                    }
            }
        }

        if (editMode == EditMode.EditTile)
        {
            if (selectedFloorTile != null)
            {
                selectedFloorTile.handleTouchMoved(p1, p2, phase1, phase2);
            }
        }
    } 

    public static IntPair TouchPositionToTilePosition(Vector2 p)
    {
        RaycastHit hit;
        if(Physics.Raycast(Camera.main.ScreenPointToRay(p), out hit, 1000, LevelEditorGUIBehaviour.instance.layerMask))
        {
            // Rounds the hit point to the nearest cell: x 2.4 gives 2, 2.6 gives 3, and -0.5 gives
            // 0. A miss returns the (-9999, -9999) marker.
            return new IntPair(Mathf.FloorToInt(hit.point.x + 0.5f), Mathf.FloorToInt(hit.point.y + 0.5f));
        }

        return new IntPair(-9999, -9999);
    }
    
    private void handleTouchEnded(Vector2 p1, Vector2 p2, TouchPhase phase1, TouchPhase phase2)
    {
        // Ending a pan or pinch makes no edit.
        if(editPhase == EditPhase.MoveView)
        {
        } 
        else if(editPhase == EditPhase.PreMoveView)
        {
            if(editMode == EditMode.InsertTiles)
            {
                IntPair wpos = TouchPositionToTilePosition(p1);

                // An existing tile is destroyed before anything else. With the clear piece (-1)
                // its cell is also removed; otherwise the new piece below overwrites the entry.
                if(LevelConstructorBehaviour.instance.plansza.ContainsKey(wpos))
                {
                    DestroyObject(LevelConstructorBehaviour.instance.plansza[wpos]);
                    if(activePiece == -1)
                    {
                        LevelConstructorBehaviour.instance.plansza.Remove(wpos);
                    }
                }
                
                // A miss (-9999, -9999) places no piece.
                if(activePiece >= 0 && wpos.x != -9999)
                {
                    // The first-element achievement is requested for the first placed piece only,
                    // tracked per instance of this component.
                    if (!bSteamFirstElementSet)
                    {
                        SteamStatsAndAchievements.instance.UnlockAchievement(SteamStatsAndAchievements.Achievement.FIRST_ELEMENT, 100);
                        bSteamFirstElementSet = true;
                    }
                    GameObject po = Instantiate(LevelConstructorBehaviour.instance.levelPieces[activePiece]);
                    po.transform.parent = LevelConstructorBehaviour.instance.transform;
                    po.transform.localPosition = new Vector3(wpos.x, wpos.y, 0);
                    LevelConstructorBehaviour.instance.plansza[wpos] = po;
                }

				// Decorations are rebuilt immediately, while tile setup is deferred through
				// Invoke.
				LevelConstructorBehaviour.instance.GenerateAllDecorations();

                LevelConstructorBehaviour.instance.Invoke("setupAllTiles", 0.0001f);
                wasModified = true;
                sndClick.Play();
            }

            if(editMode == EditMode.EditTile)
            { 
                // With nothing selected, a tap selects a switch, program, sentinel, security wall
                // or teleport tile, and plays the error sound for any other tile. Empty cells do
                // nothing. Once a tile is selected, taps go to that tile.
                if(selectedFloorTile == null)
                {
                    IntPair clickpos = TouchPositionToTilePosition(p1);

                    if(LevelConstructorBehaviour.instance.plansza.ContainsKey(clickpos))
                    {
                        var fl = LevelConstructorBehaviour.instance.plansza[clickpos].GetComponent<FloorBehaviour>();
                        if(fl is SwitchFloorBehaviour
                            || fl is ProgramFloorBehaviour
                            || fl is SentinelFloorBehaviour
                            || fl is SecurityWallBehaviour
                            || fl is TeleportBehaviour
                            )
                        {
                            sndClick.Play();
                            selectedFloorTile = fl;
                        } else {
                            sndError.Play();
                        }
                    }
                } else
                {
                    selectedFloorTile.handleTouchEnded(p1, p2, phase1, phase2);
                }
            }
        }

		// Resets the phase for the next touch.
		editPhase = EditPhase.Nothing;
	}

    private void handleTouch(Vector2 p1, Vector2 p2, TouchPhase phase1, TouchPhase phase2)
    {
        // A second position of -Vector2.one means only one finger. With two fingers the view
        // always moves and both fingers are treated as moving. A finger that is not moving this
        // frame gets its previous position set to its current one, so it causes no jump in zoom or
        // rotation.
        if(p2 != -Vector2.one)
        {
            editPhase = EditPhase.MoveView;

            if(phase1 != TouchPhase.Moved)
                prevPosition1 = p1;
            if(phase2 != TouchPhase.Moved)
                prevPosition2 = p2;

            phase1 = phase2 = TouchPhase.Moved;
        } 
        else if(prevPosition2 != -Vector2.one)
        {
            prevPosition1 = p1;
            prevPosition2 = p2;
        }

        // Stationary and Canceled phases are not handled. Two-finger input is always dispatched as
        // Moved, so the remaining finger's Ended finds MoveView and makes no edit.
        switch(phase1)
        {
            case TouchPhase.Began: handleTouchBegan(p1, p2, phase1, phase2); break;
            case TouchPhase.Moved: handleTouchMoved(p1, p2, phase1, phase2); break;
            case TouchPhase.Ended: handleTouchEnded(p1, p2, phase1, phase2); break;
        }

        prevPosition1 = p1;
        prevPosition2 = p2;
    }

    //
    //  Update
    //  End
    /////////////////////////////////
    
    public override void Update()
    {
        base.Update();

        // Touches over UI elements are left to the UI and do not reach the level.
        if (GUIBehaviour.IsPointerOverUIObject())
            return;

        if (Input.touchCount == 1)
        {
            handleTouch(Input.touches[0].position, -Vector2.one, Input.touches[0].phase, TouchPhase.Stationary);
        } else if (Input.touchCount > 1)
        {
            handleTouch(Input.touches[0].position, Input.touches[1].position, Input.touches[0].phase, Input.touches[1].phase);
        }
    }

    ////////////////////
    //  GUI
    //

    public void OnChangeActivePiece(int newPiece)
    {
        sndClick.Play();
        editMode = EditMode.InsertTiles;
        activePiece = newPiece;
    }

	public void OnSwitchEditTileMode()
	{
        sndClick.Play();
		editMode = EditMode.EditTile;
	}

	public void OnChangeSwitchMode(int newMode)
	{
        sndClick.Play();
        // The cast needs a switch tile to be selected. Modes outside 0 to 2 leave the switch
        // unchanged but still mark the level as modified.
        SwitchFloorBehaviour fp = (SwitchFloorBehaviour)selectedFloorTile;
        switch (newMode)
        {
            case 0: fp.switchMode = SwitchBehaviour.SwitchMode.Toggle; break;
            case 1: fp.switchMode = SwitchBehaviour.SwitchMode.OnOff; break;
            case 2: fp.switchMode = SwitchBehaviour.SwitchMode.PressAndHold; break;
        }

        wasModified = true;
	}

    public void OnChangeProgramNumber(int newNumber)
    {
        sndClick.Play();
        ProgramFloorBehaviour fp = (ProgramFloorBehaviour)selectedFloorTile;
        fp.programNumber = newNumber;

        wasModified = true;
    }

	public void OnToggleSwitchInitState()
	{
        sndClick.Play();
        SwitchFloorBehaviour fp = (SwitchFloorBehaviour)selectedFloorTile;
        var sw = fp.switchObj;
        // Flips the stored initial state and shows the new state on the switch at once.
        sw.setGraphicState(sw.initState = !sw.initState);

        wasModified = true;
	}

    public void OnSentinelAddWayPoint()
    {
        sndClick.Play();
        SentinelFloorBehaviour fp = (SentinelFloorBehaviour)selectedFloorTile;
        Vector3 p1, p2;

        // The first waypoint runs from the tile to one unit up. Each later one continues the last
        // segment by one unit in its direction; for example, after (0,0) to (0,2) the next runs
        // from (0,2) to (0,3). Each marker is numbered by its position, starting at 1.
        if (fp.wayPointObjs.Count == 0)
        {
            p1 = fp.transform.position;
            p2 = fp.transform.position + Vector3.up;
        } else
        {
            
            var lastWaypoint = fp.wayPointObjs[fp.wayPointObjs.Count - 1];
            p1 = lastWaypoint.p2;
            p2 = lastWaypoint.p2 + (lastWaypoint.p2 - lastWaypoint.p1).normalized;
        }
        // The sentinel's waypoint list and wayPointObjs stay index-aligned, which the removal
        // below relies on.
        fp.sentinel.wayPoints.Add(p2);
        var wo = fp.sentinelWayPointPrefab.GetComponent<SentinelWayPointBehaviour>().InstantiateMe(p1, p2, fp.wayPointObjs.Count + 1);
        fp.wayPointObjs.Add(wo.GetComponent<SentinelWayPointBehaviour>());

        wasModified = true;
    }

    public void OnSentinelRemoveWayPoint()
    {
        sndClick.Play();
        SentinelFloorBehaviour fp = (SentinelFloorBehaviour)selectedFloorTile;

        // Removes the last waypoint from both lists at the same index. The marker object is
        // deactivated rather than destroyed.
        if (fp.wayPointObjs.Count > 0)
        {
            int idx = fp.wayPointObjs.Count - 1;
            var wp = fp.wayPointObjs[idx];
            wp.gameObject.SetActive(false);
            fp.wayPointObjs.RemoveAt(idx);
            fp.sentinel.wayPoints.RemoveAt(idx);
        }

        wasModified = true;
    }

    public FileSelectorBehaviour fileSelector;

    /// <summary>
    /// Saves the level to the slot picked in the file selector; the new-file item (index -1) adds a
    /// slot at the end.
    /// </summary>
    public void OnSaveButtonClick()
    {
        sndClick.Play();
        fileSelector.ShowDialog(FileSelectorBehaviour.DialogType.SaveDialog, () =>
        {
            int index = fileSelector.fileindex;
            // A new file takes the current count as its slot and raises the count by one. With
            // UserLevelCount at 0 it saves to slot 0 and sets the count to 1.
            if (index == -1)
            {
                index = PlayerPrefs.GetInt("UserLevelCount");
                PlayerPrefs.SetInt("UserLevelCount", index + 1);
            }
            PlayerPrefs.SetString("UserLevelFilename" + index, fileSelector.filename);
            PlayerPrefs.SetString("UserLevel" + index, LevelConstructorBehaviour.instance.SerializeLevel());
            levelName = fileSelector.filename;
        });
    }

    public void OnLoadButtonClick()
    {
        sndClick.Play();
        fileSelector.ShowDialog(FileSelectorBehaviour.DialogType.LoadDialog, () =>
        {
            // Clearing the selection first switches off the old tile's gizmos before
            // DeserializeLevel destroys the tiles.
            selectedFloorTile = null;
            LevelConstructorBehaviour.instance.DeserializeLevel(PlayerPrefs.GetString("UserLevel" + fileSelector.fileindex));
            levelName = fileSelector.filename;
        });
    }

    public void OnToggleSecurityWallInitState()
    {
        sndClick.Play();
        SecurityWallBehaviour fp = (SecurityWallBehaviour)selectedFloorTile;
        // Both the initial state and the current state are set to the flipped value.
        fp.state = (fp.initState = !fp.initState);

        wasModified = true;
    }
}
