/*
 * Level tile that owns a sentinel and its waypoint path. It stores the path after the base tile
 * data and resets the sentinel when the level is set up. In the level editor it shows the path as
 * numbered segments whose end points can be dragged tile by tile, editing the sentinel's waypoints
 * in place.
 */
using UnityEngine;
using System.IO;

public class SentinelFloorBehaviour : FloorBehaviour {
	public SentinelBehaviour sentinel;
	public GameObject sentinelWayPointPrefab;
	public LayerMask wayPointLayerMask;
	/// <summary>
	/// Index into both wayPointObjs and sentinel.wayPoints of the dragged point, or -1 for none.
	/// </summary>
	private int selectedWayPointIndex = 0;
	private IntPair lastPos;
	public System.Collections.Generic.List<SentinelWayPointBehaviour> wayPointObjs = new System.Collections.Generic.List<SentinelWayPointBehaviour>();

	public override byte TileType {
		get {
			return 2;
		}
	}

	public override void setup() {
		sentinel.gameObject.SetActive(true);
		sentinel.currentWayPoint = 0;
		sentinel.resetStartAndEndPositions();
	}

	public override void deserialize(BinaryReader br) {
		base.deserialize(br);
		sentinel.wayPoints.Clear();
		// The count is an unsigned 16-bit value, followed by that many signed 16-bit x,y pairs;
		// serialize writes the same layout.
		int n = br.ReadUInt16();
		for(int i = 0; i < n; ++i) {
			int x = br.ReadInt16();
			int y = br.ReadInt16();
			sentinel.wayPoints.Add(new Vector2(x, y));
		}
	}

	public override void serialize(BinaryWriter bw) {
		base.serialize(bw);
		bw.Write((ushort)sentinel.wayPoints.Count);
		foreach(var i in sentinel.wayPoints) {
			// Coordinates are truncated to whole numbers in -32768..32767; 3.7 is saved as 3.
			bw.Write((short)i.x);
			bw.Write((short)i.y);
		}
	}

	public override void setActiveSelectionGizmos(bool active) {
		// Disabling each segment returns it to the shared pool before the list is rebuilt.
		foreach(var g in wayPointObjs) g.gameObject.SetActive(false);
		wayPointObjs.Clear();
		selectedWayPointIndex = -1;
		LevelEditorGUIBehaviour.instance.panelSentinelOptions.SetActive(active);
		if(active) {
			LevelEditorGUIBehaviour.instance.txtTooltip.text = TS.T(TS.ID.LVLEDT_CONFSENTINEL);
			// The first segment starts at the tile itself, and each later one at the previous
			// waypoint.
			Vector2 lastP = transform.position;
			int n = 0;
			foreach(var i in sentinel.wayPoints) {
				// Labels count from 1.
				GameObject o = sentinelWayPointPrefab.GetComponent<SentinelWayPointBehaviour>().InstantiateMe(lastP, i, ++n);
				wayPointObjs.Add(o.GetComponent<SentinelWayPointBehaviour>());
				lastP = i;
			}
		}
	}

	public override void handleTouchBegan(Vector2 p1, Vector2 p2, TouchPhase phase1, TouchPhase phase2) {
		selectedWayPointIndex = -1;
		LevelEditorGUIBehaviour instance = LevelEditorGUIBehaviour.instance;
		RaycastHit[] hits = Physics.RaycastAll(instance.mainCamera.ScreenPointToRay(p1), 1000f, this.wayPointLayerMask);
		if(hits != null & hits.Length > 0) {
			foreach(var h in hits) {
				// IndexOf gives -1 for hits not in this tile's list, so the highest matching index
				// wins, or -1 stays if none match.
				selectedWayPointIndex = System.Math.Max(selectedWayPointIndex, wayPointObjs.IndexOf(h.collider.gameObject.GetComponent<SentinelWayPointBehaviour>()));
			}
			instance.editPhase = LevelEditorGUIBehaviour.EditPhase.Nothing;
			// Remembers the touched tile so later moves are measured from it.
			lastPos = LevelEditorGUIBehaviour.TouchPositionToTilePosition(p1);
		} else {
			base.handleTouchBegan(p1, p2, phase1, phase2);
		}
	}

	public override void handleTouchMoved(Vector2 p1, Vector2 p2, TouchPhase phase1, TouchPhase phase2) {
		if(selectedWayPointIndex >= 0) {
			IntPair pos = LevelEditorGUIBehaviour.TouchPositionToTilePosition(p1);
			if(pos.x != lastPos.x || pos.y != lastPos.y) {
				var g = wayPointObjs[selectedWayPointIndex];
				// Moves by the change in tile: going from (2,3) to (3,3) shifts the point one unit
				// right.
				Vector3 nextP = g.transform.position + new Vector3(pos.x - lastPos.x, pos.y - lastPos.y);
				g.setPositions(g.p1, nextP);
				sentinel.wayPoints[selectedWayPointIndex] = nextP;
				// The following segment starts at this point, so its start moves too; the last
				// waypoint has no following segment.
				if(selectedWayPointIndex < wayPointObjs.Count - 1) {
					g = wayPointObjs[selectedWayPointIndex + 1];
					g.setPositions(nextP, g.p2);
				}
				lastPos = pos;
				LevelEditorGUIBehaviour.instance.wasModified = true;
			}
		} else {
			base.handleTouchMoved(p1, p2, phase1, phase2);
		}
	}

	public override void handleTouchEnded(Vector2 p1, Vector2 p2, TouchPhase phase1, TouchPhase phase2) {
		base.handleTouchEnded(p1, p2, phase1, phase2);
		// Selection ends with the touch, after the base handler runs.
		selectedWayPointIndex = -1;
	}
}
