// The LevelEditor scene: the editor's GUI with its piece buttons, wrench and option panels, the
// same level constructor and pieces as MainGame, the file selector and its dialogs.
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Builds the level-editor scene in code. It reuses the piece prefabs, ground, board camera and
/// level constructor that MainGame builds, and adds the editor GUI on top.
/// </summary>
public static class EditorScene
{
    /// <summary>
    /// Pieces.Build must run before BuildConstructor, because the constructor reads the prefab
    /// fields that Build fills. The GUI comes after the board so it can take the board camera.
    /// </summary>
    public static void LevelEditor()
    {
        Scenes.Achievements();
        var pieces = Pieces.Build();
        Pieces.Ground();
        var board = Scenes.BoardCamera();
        var level = pieces.BuildConstructor();
        var g = Scenes.GuiBase();
        var root = g.root;
        var gui = g.camera.gameObject.With<LevelEditorGUIBehaviour>();
        Scenes.Settings(gui, g, board.camera);
        gui.mainCamera = board.camera;
        gui.cameraCenter = board.center;
        // The mask has only layer 8 set (value 256), so the editor's rays can hit only the wide
        // plane that Pieces.Ground makes.
        gui.layerMask = 1 << GroundLayer;
        gui.pnlMain = Scenes.Panel("pnlMain", root);
        var tooltip = Label("txtTooltip", root, 0, -30, "", 700, 40, ay: 1);
        gui.txtTooltip = tooltip.gameObject.With<TooltipTextBehaviour>();
        // An empty, inactive object stored on the GUI with no components added.
        gui.qTileSelection = Go("TileSelection");
        gui.qTileSelection.SetActive(false);

        // clear, the eight pieces, then the wrench, down the left edge
        var names = new[] { "Clear", "Floor", "Program", "Sentinel", "Document", "Switch", "Teleport", "LasersH", "LasersV" };
        // Button i passes i - 1 to its handler, so "Clear" passes -1 and "Floor" through "LasersV"
        // pass 0 to 7. Those numbers are the indices into levelPieces. The buttons run down from
        // the top-left at y = -60, -110, … -460.
        gui.tilePiecesButtons = new Button[names.Length];
        for (int i = 0; i < names.Length; i++)
            gui.tilePiecesButtons[i] = Button("btnPiece" + names[i], root, 30, -60 - 50 * i, 44, 44, gui, "OnChangeActivePiece", i - 1, ax: 0, ay: 1);
        // With nine names, the wrench lands at y = -60 - 50 * 9 = -510, one step below the last
        // piece button.
        Button("btnWrench", root, 30, -60 - 50 * names.Length, 44, 44, gui, "OnSwitchEditTileMode", ax: 0, ay: 1);
        // Save and Load are anchored at the bottom-right (ax 1, ay 0) and sit 70 apart.
        Button("btnSave", root, -40, 40, 60, 40, gui, "OnSaveButtonClick", ax: 1, ay: 0);
        Button("btnLoad", root, -110, 40, 60, 40, gui, "OnLoadButtonClick", ax: 1, ay: 0);
        Button("btnBack", root, -40, -40, 50, 50, gui, "OnBackButtonClick", ax: 1, ay: 1);

        // option panels at the right edge
        GameObject Options(string name) { var p = UI(name, root, -60, 0, 100, 260, true, 1, 0.5f); p.SetActive(false); return p; }
        // Every options panel is 100x260 at the same right-edge spot and starts inactive.
        gui.panelSwitchOptions = Options("panelSwitchOptions");
        var modes = new[] { "Toggle", "OnOff", "PressAndHold" };
        gui.btnSwitchModes = new Button[3];
        // Passes the mode index to the handler: 0 is Toggle, 1 is OnOff and 2 is PressAndHold.
        for (int i = 0; i < 3; i++)
            gui.btnSwitchModes[i] = Button("btnSwitchMode" + modes[i], gui.panelSwitchOptions.transform, 0, 90 - 50 * i, 90, 40, gui, "OnChangeSwitchMode", i);
        gui.btnSwitchInitState = Button("btnSwitchInitState", gui.panelSwitchOptions.transform, 0, -90, 90, 40, gui, "OnToggleSwitchInitState");
        gui.panelProgramOptions = Options("panelProgramOptions");
        gui.btnProgramNumbers = new Button[4];
        // The handler argument is i + 1, so the four buttons send program numbers 1 to 4, and
        // their names end in 1 to 4.
        for (int i = 0; i < 4; i++)
            gui.btnProgramNumbers[i] = Button("btnProgramNumber" + (i + 1), gui.panelProgramOptions.transform, 0, 90 - 50 * i, 90, 40, gui, "OnChangeProgramNumber", i + 1);
        gui.panelSentinelOptions = Options("panelSentinelOptions");
        Button("btnAddWayPoint", gui.panelSentinelOptions.transform, 0, 30, 90, 40, gui, "OnSentinelAddWayPoint");
        Button("btnRemoveWayPoint", gui.panelSentinelOptions.transform, 0, -30, 90, 40, gui, "OnSentinelRemoveWayPoint");
        gui.panelSecurityWallOptions = Options("panelSecurityWallOptions");
        Button("btnLaserInitState", gui.panelSecurityWallOptions.transform, 0, 0, 90, 40, gui, "OnToggleSecurityWallInitState");

        // slots dialog and its dialogs
        var selectorPanel = Scenes.Panel("pnlFileSelector", root);
        // The file selector owns the slot list and both of its dialogs. The GUI reaches them only
        // through the fileSelector field.
        var selector = selectorPanel.With<FileSelectorBehaviour>();
        selector.txtMessage = Label("txtMessage", selectorPanel.transform, 0, 250, "", 400, 40);
        selector.scrollContent = (RectTransform)UI("ScrollContent", selectorPanel.transform, 0, 220, 500, 400, false, 0.5f, 1, 0.5f, 1).transform;
        // The delete button is made with a null target, so Kit.Button wires no click here. The
        // row's own Button has no listener either.
        selector.fileSelectorItemPrefab = Engine.Prefab(() =>
        {
            var item = UI("FileSelectorItem", null, 0, 0, 400, 40, true, 0, 1, 0, 1);
            item.With<Button>();
            Label("txtFileName", item.transform, 0, 0, "", 300, 40);
            Button("btnDelete", item.transform, 180, 0, 36, 36, null, null);
            return item;
        });
        var inputPanel = Scenes.Panel("pnlInputDialog", root);
        var input = inputPanel.With<InputDialogBoxBehaviour>();
        input.txtMessage = Label("txtMessage", inputPanel.transform, 0, 80, "", 400, 40);
        input.fldValue = UI("fldValue", inputPanel.transform, 0, 20, 300, 40).With<InputField>();
        // OK shows the text key "OK_BUTTON". Cancel has no label child.
        Button("btnOk", inputPanel.transform, -80, -60, 120, 50, input, "OnOkClicked", label: "OK_BUTTON");
        Button("btnCancel", inputPanel.transform, 80, -60, 120, 50, input, "OnCancelClicked");
        selector.inputDialogBoxBehaviour = input;
        selector.yesNoDialogBoxBehaviour = Scenes.YesNoDialog(root);
        gui.fileSelector = selector;
    }
}
