/*
 * Moves one program piece over the floor grid in discrete steps and resolves what it runs into.
 * nextStep picks the next target. A ray along +z finds the floor tile, and the current state of
 * the ProgramPositionBehaviour may repaint that tile and switch to another state. A teleport may
 * then relocate the piece, and the state's positionChange sets the end position and rotation.
 * FixedUpdate blends from frameStartPosition to frameEndPosition by
 * GameBehaviour.instance.stepFrame. midStep applies what the physics callbacks gathered: lit
 * security wall beams destroy the piece and a touched file icon is collected, while walls and
 * sentinels destroy it at once through Die.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProgramBehaviour : AnimatedGameObjectBehaviour {
    /// <summary>
    /// Starts at 1, which maps to the zero texture offset in programNumber.
    /// </summary>
    private int _programNumber = 1;

    public ProgramPositionBehaviour programPosition;
    public GameObject ColorChangeMarkerPrefab;
    public AudioSource sndCollect;

    public FileIconBehaviour iconTriggered;

    /// <summary>
    /// These three achievement flags are static, so every program piece shares them; Start clears
    /// them again.
    /// </summary>
    private static bool bSteamCrashedOnWallSet;
	private static bool bSteamCrashedOnSentinelSet = false;
	private static bool bSteamCrashedOnSecurityWallSet;
    /// <summary>
    /// Per-piece flags that keep the teleport and repaint achievement branches from running again
    /// for this piece.
    /// </summary>
    private bool bSteamBeamMeUpScottySet = false;
    private bool bSteamPainterAutomatonSet = false;

	public int programNumber {
        get {
            return _programNumber;
        }
        // Shifts both the main texture and _BumpMap by 0.25 per number above 1: number 1 gives
        // offset 0, 3 gives 0.5, and 4 gives 0.75.
        set {
            _programNumber = value;
            Material mat = GetComponent<Renderer>().material;
            Vector2 offset = new Vector2(0.25f * (_programNumber - 1), 0);
            GetComponent<Renderer>().material.mainTextureOffset = offset;
            mat.SetTextureOffset("_BumpMap", offset);
        }
    }

	public void Start() {
		// Clearing the shared flags here means that whenever any piece starts, those three
		// achievements can be requested once more.
		bSteamCrashedOnSecurityWallSet = bSteamCrashedOnWallSet = bSteamCrashedOnSentinelSet = false;
		resetStartAndEndPositions ();
	}

	public void Die() {
        // Dropping the icon first keeps midStep from collecting a file for a dead piece. The
        // object is only deactivated, so ProgramFloorBehaviour.setup can switch it on again.
        iconTriggered = null;
        explosionPrefab.GetComponent<ExplosionBehaviour>().InstantiateMe(transform.position, transform.rotation, Color.white);
        gameObject.SetActive(false);

        // QuickGuide
        GUIBehaviour gui = GUIBehaviour.instance;
        // While a guide is running (page index 0 or above) and its condition is not yet met,
        // losing a piece moves the guide on by one page.
        if (gui.currentQuickGuidePage >= 0 && !gui.bQuickGuideConditionMet)
            gui.currentQuickGuidePage++;

        return;
    }

    /// <summary>
    /// Only Wall-tagged objects matter. A collider named laserBegin is a security wall beam, so its
    /// wall is listed once (also in initialSecurityWallsIntersecting during the init state) and
    /// midStep decides later whether it kills. Any other wall kills at once.
    /// </summary>
    private void HandleWallCollision(GameObject gameObject) {
        if (gameObject.tag == "Wall") {
            if (gameObject.name == "laserBegin") {
                SecurityWallBehaviour wall = gameObject.transform.parent.GetComponent<SecurityWallBehaviour>();
                if (GameBehaviour.instance.IsInitState) {
                    if (!initialSecurityWallsIntersecting.Contains(wall))
                        initialSecurityWallsIntersecting.Add(wall);
                }
                if (!securityWallsIntersecting.Contains(wall))
                    securityWallsIntersecting.Add(wall);
                return;
            }
            // The crash-on-wall achievement is requested only in built-in levels, and only once
            // until Start clears the flag.
            if (!bSteamCrashedOnWallSet && GameBehaviour.gameLevelMode == GameBehaviour.GameLevelMode.BuiltinLevel) {
                SteamStatsAndAchievements.instance.UnlockAchievement(SteamStatsAndAchievements.Achievement.CRASHED_ON_WALL, 100);
                bSteamCrashedOnWallSet = true;
            }
            Die();
        }
    }

	void OnCollisionEnter(Collision collision) {
        // Returns early only when no GameBehaviour instance exists while this object is active.
        if (!GameBehaviour.instance && gameObject.activeSelf)
            return;

        if (collision.gameObject.tag == "Sentinel") {
			if (!bSteamCrashedOnSentinelSet && GameBehaviour.gameLevelMode == GameBehaviour.GameLevelMode.BuiltinLevel) {
                SteamStatsAndAchievements.instance.UnlockAchievement(SteamStatsAndAchievements.Achievement.CRASHED_ON_SENTINEL, 100);
                bSteamCrashedOnSentinelSet = true;
            }
            Die();
        }

        // Runs for every collision, but after a Sentinel hit it does nothing more, because
        // HandleWallCollision ignores objects not tagged Wall.
        HandleWallCollision(collision.gameObject);
    }

    void OnTriggerEnter(Collider other) {
        if (!GameBehaviour.instance)
            return;

        // The file icon's collider sits on a child, so the behaviour is read from its parent; the
        // actual collection waits for midStep.
        if (other.tag == "Document")
			iconTriggered = other.transform.parent.GetComponent<FileIconBehaviour>();
        else
            HandleWallCollision(other.gameObject);
    }

    void OnTriggerExit(Collider collider) {
        // Leaving a beam before midStep runs removes its wall, so that wall can no longer kill the
        // piece.
        if (collider.gameObject.name == "laserBegin")
            securityWallsIntersecting.Remove(collider.gameObject.transform.parent.GetComponent<SecurityWallBehaviour>());
    }

    void FixedUpdate() {
        if (!GameBehaviour.instance)    // Happens e.g. at level editor when program gets deleted
            return;

        // Blends only x and y and keeps z. For example, start (2,3), end (3,3) and stepFrame 0.5
        // give (2.5,3); Mathf.Lerp clamps stepFrame to 0..1.
        transform.position = new Vector3(
            Mathf.Lerp(frameStartPosition.x, frameEndPosition.x, GameBehaviour.instance.stepFrame),
            Mathf.Lerp(frameStartPosition.y, frameEndPosition.y, GameBehaviour.instance.stepFrame),
            transform.position.z);

        transform.rotation = Quaternion.Lerp(frameStartRotation, frameEndRotation, GameBehaviour.instance.stepFrame);
    }

    override public void midStep() {
        // Only walls whose state is true kill, and walls that no longer exist fail the check. The
        // loop stops at the first kill because Die has already deactivated the piece.
        if (securityWallsIntersecting != null) {
            foreach (SecurityWallBehaviour wall in securityWallsIntersecting) {
                if (wall && wall.state) {
			        if (!bSteamCrashedOnSecurityWallSet && GameBehaviour.gameLevelMode == GameBehaviour.GameLevelMode.BuiltinLevel) {
                        SteamStatsAndAchievements.instance.UnlockAchievement(SteamStatsAndAchievements.Achievement.CRASHED_ON_SECURITY_WALL, 100);
                        bSteamCrashedOnSecurityWallSet = true;
                    }
                    Die();
                    break;
                }
            }
        }

        // This is a bit overhead, but collision detection on files is hardly repeatable, i.e.
        // if Update is called without Physics-update inbetween, the same collision can be detected
        // multiple times
        if (iconTriggered && iconTriggered.fileIconCollider.enabled && gameObject.activeSelf) {
            sndCollect.Play();
            FileCountBehaviour.instance.FileCount++;
            iconTriggered.Collect();
        }
        // Cleared unconditionally, so each trigger entry is handled at most once.
        iconTriggered = null;
    }

    override public void nextStep() {
        // The previous target becomes the new start, so each step continues from where the last
        // one ended.
        frameStartPosition = frameEndPosition;
        frameStartRotation = frameEndRotation;

        // Get items state's color
        RaycastHit hit;
        StateBehaviour programPositionState = programPosition.CurrentState;

        // Cast a Ray to the ground, see if floor is there
        if (Physics.Raycast(new Ray(transform.position, new Vector3(0, 0, 1)), out hit, 1000f, 1<<10)) {
            FloorBehaviour floor = hit.collider.GetComponent<FloorBehaviour>();
            int floorColor = floor.Color;

            // Check transitions for current floor color
            if (programPositionState.transforms.ContainsKey(floorColor)) {

                // Animate color change
                StateBehaviour.StateChangeCondition change = programPositionState.transforms[floorColor];
				change.bezier.TriggerTranspositionAnimation();
                floor.Color = change.colorTo;
                LevelStatsBehaviour.transitionsCount++;

                // Compares against the color read before repainting, so the marker and achievement
                // appear only on a real change. The achievement is requested only in built-in
                // levels whose entry has no quickGuideInit, yet the flag is set either way.
                if (floorColor != floor.Color) {
                    if (!bSteamPainterAutomatonSet) {
                        if (GameBehaviour.gameLevelMode == GameBehaviour.GameLevelMode.BuiltinLevel && GameBehaviour.chapters[GameBehaviour.currentChapterIndex].levels[GameBehaviour.currentLevelIndex].quickGuideInit == null)
                            SteamStatsAndAchievements.instance.UnlockAchievement(SteamStatsAndAchievements.Achievement.PAINTER_AUTOMATON, 100);
                        bSteamPainterAutomatonSet = true;
                    }
                    ColorChangeMarkerPrefab.GetComponent<ColorChangeMarkerBehaviour>().InstantiateMe(floor.transform.position);
                }

                StateBehaviour destination = change.destination;
                programPosition.CurrentState = destination;
                programPositionState = destination;
            }

            // Teleport detection
            TeleportBehaviour teleport = hit.collider.GetComponent<TeleportBehaviour>();
            // Only a teleport that has a destination acts. Start and end both take the
            // destination's x and y, so FixedUpdate shows no slide between the two auras, and this
            // step's movement begins from the new spot.
            if (teleport && teleport.destination) {
                if (!bSteamBeamMeUpScottySet && GameBehaviour.gameLevelMode == GameBehaviour.GameLevelMode.BuiltinLevel) {
                    SteamStatsAndAchievements.instance.UnlockAchievement(SteamStatsAndAchievements.Achievement.BEAM_ME_UP_SCOTTY, 100);
                    bSteamBeamMeUpScottySet = true;
                }
                teleport.GetComponent<AudioSource>().Play();

                auraPrefab.GetComponent<AuraBehaviour>().InstantiateMe(new Vector3(frameStartPosition.x, frameStartPosition.y, 0), Color.white, AuraBehaviour.AnimDirection.Backward);
                frameStartPosition = frameEndPosition = new Vector3(teleport.destination.position.x, teleport.destination.position.y, transform.position.z);
                auraPrefab.GetComponent<AuraBehaviour>().InstantiateMe(new Vector3(frameStartPosition.x, frameStartPosition.y, 0), Color.white, AuraBehaviour.AnimDirection.Forward);
            }
        } else {
            Die();
        }

        if (GameBehaviour.instance.gameMode == GameBehaviour.GameMode.Playing)
            programPosition.TriggerWorkAnimation();
                        
        frameEndPosition = frameStartPosition + (Vector3)programPositionState.positionChange;
        // A move with no x part flips 180 degrees about X per unit of y; any other move flips
        // about Y by -180 per unit of x. For example, (1,0) gives Euler(0,-180,0), (0,-1) gives
        // Euler(-180,0,0), and (0,0) leaves the rotation unchanged.
        if (programPositionState.positionChange.x == 0)
            frameEndRotation = frameStartRotation * Quaternion.Euler(180f * programPositionState.positionChange.y, 0, 0);
        else
            frameEndRotation = frameStartRotation * Quaternion.Euler(0, -180f * programPositionState.positionChange.x, 0);

        // Sound
        if (Mathf.Abs(frameStartPosition.x - frameEndPosition.x) > 0.001f || Mathf.Abs(frameStartPosition.y - frameEndPosition.y) > 0.001f) {
            if (GameBehaviour.instance.gameMode == GameBehaviour.GameMode.Playing)
                GetComponent<AudioSource>().Play();
        }
    }
}
