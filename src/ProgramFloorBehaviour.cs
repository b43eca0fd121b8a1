/*
 * Floor tile that carries a program piece. setup reactivates the piece. Serialization writes one
 * byte for the program number after the base floor data. Setting programNumber also highlights the
 * matching level editor button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class ProgramFloorBehaviour : FloorBehaviour {
    public ProgramBehaviour program;

    public int programNumber {
        get {
            return program.programNumber;
        }
        set {
            program.programNumber = value;
            LevelEditorGUIBehaviour gui = LevelEditorGUIBehaviour.instance;
            int i = 0;
            // Buttons are matched by their 1-based position: with value 2, the first button turns
            // unselected and the second selected.
            foreach (Button btn in gui.btnProgramNumbers)
                btn.image.color = (++i == value) ? LevelEditorGUIBehaviour.COLOR_BTN_SELECTED : LevelEditorGUIBehaviour.COLOR_BTN_UNSELECTED;
        }
    }

    override public void setup() {
        program.gameObject.SetActive(true);
        program.resetStartAndEndPositions();
    }

    override public byte TileType {
        get {
            return (byte)LevelBehaviour.FloorType.program;
        }
    }

    /*
     * Serialization
     */
    override public void serialize(BinaryWriter bw) {
        base.serialize(bw);
        bw.Write((byte)program.programNumber);
    }

    /// <summary>
    /// Reads in the same order serialize writes: first the base data, then the number byte.
    /// </summary>
    override public void deserialize(BinaryReader br) {
        base.deserialize(br);
        program.programNumber = br.ReadByte();
    }

    // Selection gizmos
    override public void setActiveSelectionGizmos(bool active) {
        LevelEditorGUIBehaviour gui = LevelEditorGUIBehaviour.instance;
        gui.panelProgramOptions.SetActive(active);
        // Assigning the number to itself refreshes the button highlight.
        programNumber = program.programNumber;
        if (active)
            gui.txtTooltip.text = TS.T(TS.ID.LVLEDT_CONFPROGRAM);
    }
}
