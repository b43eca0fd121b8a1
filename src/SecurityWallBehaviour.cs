/*
 * Places a laser barrier between the two nearest walls on either side of its tile, and sizes its
 * collider and beam lines to that span. It switches the beams on or off with sounds. The on/off
 * setting at level start is stored in the level file after the base tile data and applied at the
 * end of setup. When disabled, the barrier removes itself from every switch's list of walls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class SecurityWallBehaviour : FloorBehaviour {
	public GameObject[] laserObjects;
	public GameObject laserBeginObj;
	public GameObject laserEndObj;
	private Collider securityWallCollider;
	public LayerMask wallLayerMask;
	public AudioSource sndPowerOn;
	public AudioSource sndPowerOff;
	/// <summary>
	/// One entry per laser object, matched by position in laserObjects.
	/// </summary>
	private float[] laserOffsets = {-0.5f, -0.37695f, -0.34793f};
	private float[] laserHeights = {-0.74f, -0.44891f, -0.14971f};
	private bool _state;
	public bool initState = true;

	public bool state {
		get {
			return _state;
		}

		set {
			_state = value;
			// Sounds play only while a GameBehaviour instance exists.
			if(GameBehaviour.instance) (value ? sndPowerOn : sndPowerOff).Play();
			foreach(GameObject o in laserObjects) o.SetActive(value);
		}
	}

	// Use this for initialization
	void Start() {
		securityWallCollider = laserBeginObj.GetComponent<Collider>();
	}

	public override void setup() {
		base.setup();

		Vector3 shootDir = laserBeginObj.transform.right;
		// Swapping x and y turns the beam's right axis into the axis across the gap, e.g. (1,0,0)
		// into (0,1,0).
		shootDir = new Vector3(shootDir.y, shootDir.x, 0f);
		Vector3 rayPosition = transform.position - laserBeginObj.transform.forward;
		bool vertical = laserBeginObj.transform.rotation.eulerAngles.z == 0f;
		RaycastHit hit1, hit2;

		if(Physics.Raycast(new Ray(rayPosition, shootDir), out hit1, 100f, wallLayerMask)) {
			if(Physics.Raycast(new Ray(rayPosition, -shootDir), out hit2, 100f, wallLayerMask)) {

				// Each end sits one unit in from its wall; which hit counts as the start depends
				// on whether the wall has zero z rotation.
				laserBeginObj.transform.position = vertical ? hit2.transform.position + shootDir : hit1.transform.position - shootDir;
				laserEndObj.transform.position = vertical ? hit1.transform.position - shootDir : hit2.transform.position + shootDir;

				BoxCollider bc = laserBeginObj.GetComponent<BoxCollider>();
				float distance = (hit1.transform.position - hit2.transform.position).magnitude;
				rayPosition = vertical ? hit2.transform.position : hit1.transform.position;
				// For walls 5 apart the box is 4 long and centred at 1.5, covering -0.5 to 3.5
				// along its local y.
				bc.center = new Vector3(0f, (distance - 2) / 2f, -0.4477931f);
				bc.size = new Vector3(0.5f, distance - 1, 0.7179402f);
				for(int i = 0; i < laserObjects.Length; ++i) {
					laserObjects[i].transform.position = new Vector3(rayPosition.x, rayPosition.y, laserHeights[i]);
					laserObjects[i].transform.Translate(0f, -laserOffsets[i], 0f);
					LineRenderer lr = laserObjects[i].GetComponent<LineRenderer>();
					// Line length is the span shortened by the offset at each end: offset -0.5 and
					// distance 5 give 4.
					lr.SetPosition(1, new Vector3(0, distance + laserOffsets[i] * 2, 0));
				}
			}
		}
		// Runs even if either raycast misses, leaving the lasers where they were.
		state = initState;
	}

	private void OnDisable() {
		foreach(var s in LevelConstructorBehaviour.instance.transform.GetComponentsInChildren<SwitchBehaviour>()) {
			s.securityWalls.Remove(this);
		}
	}

	public override byte TileType {
		get {
			// Zero z rotation marks the variant saved as 7; any other rotation is saved as 6.
			return (byte)(laserBeginObj.transform.rotation.eulerAngles.z == 0 ? 7 : 6);
		}
	}

	public override void serialize(BinaryWriter bw) {
		base.serialize(bw);
		bw.Write((byte)(initState ? 1 : 0));
	}

	public override void deserialize(BinaryReader br) {
		base.deserialize(br);
		// Only a byte of 1 reads as on, matching what serialize writes.
		initState = br.ReadByte() == 1;
	}

	public override void setActiveSelectionGizmos(bool active) {
		LevelEditorGUIBehaviour instance = LevelEditorGUIBehaviour.instance;
		instance.panelSecurityWallOptions.SetActive(active);
		if(active) instance.txtTooltip.text = TS.T(TS.ID.LVLEDT_CONFLASER);
	}
}
