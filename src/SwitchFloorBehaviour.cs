/*
 * Editor and save-file side of a switch tile: it wraps a SwitchBehaviour child and keeps that
 * switch's links to security walls and other switches. serialize and deserialize write and read
 * the initial state, mode and links as tile positions, and deserialize resolves those positions
 * through LevelConstructorBehaviour.instance.plansza. In the editor, selecting the tile shows the
 * options panel and draws a line to each linked object, and tapping another tile toggles a link
 * and redraws. setup restores the initial state before play.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwitchFloorBehaviour : FloorBehaviour
{
    public SwitchBehaviour switchObj;
    /// <summary>
    /// Setting the mode also recolours the three mode buttons, index 0 to 2 in enum order Toggle,
    /// OnOff, PressAndHold, so LevelEditorGUIBehaviour.instance must exist.
    /// </summary>
    public SwitchBehaviour.SwitchMode switchMode
    {
        get
        {
            return switchObj.switchMode;
        }
        set
        {
            switchObj.switchMode = value;

            LevelEditorGUIBehaviour lgui = LevelEditorGUIBehaviour.instance;
            lgui.btnSwitchModes[0].image.color = (value == SwitchBehaviour.SwitchMode.Toggle) ? LevelEditorGUIBehaviour.COLOR_BTN_SELECTED : LevelEditorGUIBehaviour.COLOR_BTN_UNSELECTED;
            lgui.btnSwitchModes[1].image.color = (value == SwitchBehaviour.SwitchMode.OnOff) ? LevelEditorGUIBehaviour.COLOR_BTN_SELECTED : LevelEditorGUIBehaviour.COLOR_BTN_UNSELECTED;
            lgui.btnSwitchModes[2].image.color = (value == SwitchBehaviour.SwitchMode.PressAndHold) ? LevelEditorGUIBehaviour.COLOR_BTN_SELECTED : LevelEditorGUIBehaviour.COLOR_BTN_UNSELECTED;
        }
    }
    public GameObject lineRendererPrefab;

    /// <summary>
    /// Sets the initial state through setGraphicState, not the state setter, so no walls flip, and
    /// forgets any units left from an earlier run.
    /// </summary>
    public override void setup()
    {
        switchObj.setGraphicState(switchObj.initState);
        switchObj.programsStandingOn.Clear();
    }

    /// <summary>
    /// Drops this switch from every switch's otherSwitches under the level constructor so none
    /// keeps a link to a disabled tile; wall links are not touched here.
    /// </summary>
    void OnDisable()
    {
        //remove OUR switch from all switches
        foreach(SwitchBehaviour sw in LevelConstructorBehaviour.instance.transform.GetComponentsInChildren<SwitchBehaviour>())
        {
            sw.otherSwitches.Remove(switchObj);
        }
    }

    /// <summary>
    /// Tile type code 4 identifies this tile kind.
    /// </summary>
    public override byte TileType
    {
        get
        {
            return 4;
        }
    }

    /// <summary>
    /// Record after the base data: initState as byte 1 or 0, mode as one byte, a ushort wall count
    /// with an x,y short pair each, then a ushort switch count with an x,y pair each; deserialize
    /// reads the same order.
    /// </summary>
    public override void serialize(System.IO.BinaryWriter bw)
    {
        base.serialize(bw);

        bw.Write((byte)(switchObj.initState ? 1 : 0));

        bw.Write((byte)switchObj.switchMode);

        bw.Write((ushort)switchObj.securityWalls.Count);
        foreach (SecurityWallBehaviour swb in switchObj.securityWalls)
        {
            // Positions are floored: a wall at local x 2.0 writes 2, one at -0.5 writes -1.
            bw.Write((short)Mathf.FloorToInt(swb.transform.localPosition.x));
            bw.Write((short)Mathf.FloorToInt(swb.transform.localPosition.y));
        }

        bw.Write((ushort)switchObj.otherSwitches.Count);
        foreach (SwitchBehaviour sw in switchObj.otherSwitches)
        {
            // Uses the parent's position because the switch object sits inside its tile and its
            // own localPosition holds only the press offset.
            bw.Write((short)Mathf.FloorToInt(sw.transform.parent.localPosition.x));
            bw.Write((short)Mathf.FloorToInt(sw.transform.parent.localPosition.y));
        }
    }

    public override void deserialize(System.IO.BinaryReader br)
    {
        base.deserialize(br);

        // Only byte 1 means on; any other value reads as off.
        switchObj.initState = br.ReadByte() == 1;

        switchObj.switchMode = (SwitchBehaviour.SwitchMode)br.ReadByte();

        int count = br.ReadUInt16();
        switchObj.securityWalls.Clear();
        // Each pair is read even when no wall is found, so the stream stays aligned; positions not
        // yet in plansza or without a SecurityWallBehaviour are dropped.
        for (int i = 0; i < count; i++)
        {
            IntPair pos = new IntPair(br.ReadInt16(), br.ReadInt16());
            if (LevelConstructorBehaviour.instance.plansza.ContainsKey(pos))
            {
                SecurityWallBehaviour swb = LevelConstructorBehaviour.instance.plansza[pos].GetComponent<SecurityWallBehaviour>();
                if (swb != null)
                    switchObj.securityWalls.Add(swb);
            }
        }

        count = br.ReadUInt16();
        switchObj.otherSwitches.Clear();
        for (int i = 0; i < count; i++)
        {
            IntPair pos = new IntPair(br.ReadInt16(), br.ReadInt16());
            if (LevelConstructorBehaviour.instance.plansza.ContainsKey(pos))
            {
                // Links keep the target tile's switchObj, matching the parent position that
                // serialize writes.
                SwitchFloorBehaviour sfb = LevelConstructorBehaviour.instance.plansza[pos].GetComponent<SwitchFloorBehaviour>();
                if (sfb != null)
                    switchObj.otherSwitches.Add(sfb.switchObj);
            }
        }
    }

    /// <summary>
    /// Linked object to the line gizmo drawn to it while this tile is selected.
    /// </summary>
    private Dictionary<GameObject,GameObject> lines = new Dictionary<GameObject,GameObject>();

    public override void setActiveSelectionGizmos(bool active)
    {
        // Old lines are hidden and forgotten on every call, so repeated calls do not stack gizmos.
        foreach(KeyValuePair<GameObject,GameObject> pair in lines)
        {
            pair.Value.SetActive(false);
        }
        lines.Clear();

        LevelEditorGUIBehaviour lgui = LevelEditorGUIBehaviour.instance;

        lgui.panelSwitchOptions.SetActive(active);

        // Reassigning the current mode runs the setter only to refresh the button colours.
        switchMode = switchObj.switchMode;

        if (active)
        {
            foreach (SecurityWallBehaviour swb in switchObj.securityWalls)
            {
                // Lines to walls end at the wall's position; lines to switches end at their parent
                // tile, as in serialize.
                lines.Add(swb.gameObject, lineRendererPrefab.GetComponent<LineRendererBehaviour>().InstantiateMe(transform.position, swb.transform.position));
            }
            foreach (SwitchBehaviour sw in switchObj.otherSwitches)
            {
                lines.Add(sw.gameObject, lineRendererPrefab.GetComponent<LineRendererBehaviour>().InstantiateMe(transform.position, sw.transform.parent.position));
            }

            lgui.txtTooltip.text = TS.T(TS.ID.LVLEDT_CONFSWITCH);
        }
    }

    public override void handleTouchEnded(Vector2 p1, Vector2 p2, TouchPhase phase1, TouchPhase phase2)
    {
        // Only the first touch point picks the tile; a touch on an empty position does nothing,
        // not even a sound.
        IntPair pos = LevelEditorGUIBehaviour.TouchPositionToTilePosition(p1);
        if (LevelConstructorBehaviour.instance.plansza.ContainsKey(pos))
        {
            FloorBehaviour fb = LevelConstructorBehaviour.instance.plansza[pos].GetComponent<FloorBehaviour>();
            if (fb == this)
            {
                LevelEditorGUIBehaviour.instance.sndError.Play();
            }
            else if (fb is SwitchFloorBehaviour)
            {
                // Links are one-way: adding B here lets this switch reset B, but B resets this one
                // only if it links back.
                LevelEditorGUIBehaviour.instance.sndClick.Play();
                SwitchBehaviour sw2 = (fb as SwitchFloorBehaviour).switchObj;
                if (switchObj.otherSwitches.Contains(sw2))
                    switchObj.otherSwitches.Remove(sw2);
                else
                    switchObj.otherSwitches.Add(sw2);
                // Marks unsaved changes and redraws the lines to show the new link set.
                LevelEditorGUIBehaviour.instance.wasModified = true;
                setActiveSelectionGizmos(true);
                return;
            }
            else if (fb is SecurityWallBehaviour)
            {
                LevelEditorGUIBehaviour.instance.sndClick.Play();
                SecurityWallBehaviour swb = (fb as SecurityWallBehaviour);
                if (switchObj.securityWalls.Contains(swb))
                    switchObj.securityWalls.Remove(swb);
                else
                    switchObj.securityWalls.Add(swb);
                LevelEditorGUIBehaviour.instance.wasModified = true;
                setActiveSelectionGizmos(true);
                return;
            }
            else
                LevelEditorGUIBehaviour.instance.sndError.Play();
        }
    }
}
