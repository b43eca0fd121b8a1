/*
 * Drives an enemy that steps one tile per game step toward its current waypoint, cycles through
 * the list and rolls as it moves. nextStep fixes the start and end pose of each step, FixedUpdate
 * interpolates between them by the game's step fraction, and midStep kills the enemy if it stands
 * in an active security wall. Touching other objects tagged "Wall" kills it. A teleport floor
 * beneath moves it, and no floor beneath kills it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SentinelBehaviour : AnimatedGameObjectBehaviour {
	/// <summary>
	/// Shared by all sentinels, so the achievement is granted at most once between resets; each
	/// sentinel's Start clears it.
	/// </summary>
	static bool bSteamAssassinSet = false;

	public int currentWayPoint = 0;
	public List<Vector2> wayPoints = new List<Vector2>();

	// Use this for initialization
	void Start () {
		bSteamAssassinSet = false;
		resetStartAndEndPositions();
	}
	
	public void Die() {
		explosionPrefab.GetComponent<ExplosionBehaviour>().InstantiateMe(transform.position, transform.rotation, Color.red);

		//SteamAchievements
		if(!bSteamAssassinSet && GameBehaviour.gameLevelMode == GameBehaviour.GameLevelMode.BuiltinLevel) {
			SteamStatsAndAchievements.instance.UnlockAchievement(SteamStatsAndAchievements.Achievement.ASSASSIN, 100);
			bSteamAssassinSet = true;
		}

		gameObject.SetActive(false);
	}

	void HandleWallCollision(GameObject gameObject) {
		if(gameObject.tag == "Wall") {
			// The object named laserBegin is a security wall's collider. Touching it only records
			// the wall, because whether the wall is lethal depends on its state at midStep.
			if(gameObject.name == "laserBegin") {
				SecurityWallBehaviour sw = gameObject.transform.parent.GetComponent<SecurityWallBehaviour>();
				// Walls met while the game is in its initial state are also kept in a separate
				// list.
				if(GameBehaviour.instance.IsInitState && !initialSecurityWallsIntersecting.Contains(sw)) {
					initialSecurityWallsIntersecting.Add(sw);
				}
				if(!securityWallsIntersecting.Contains(sw)) {
					securityWallsIntersecting.Add(sw);
				}
			} else {
				Die();
			}
		}
	}

	void OnTriggerEnter(Collider collider) {
		if(!GameBehaviour.instance) return;
		HandleWallCollision(collider.gameObject);
	}

	void OnTriggerExit(Collider collider) {
		if(collider.gameObject.name == "laserBegin") {
			securityWallsIntersecting.Remove(collider.transform.parent.GetComponent<SecurityWallBehaviour>());
		}
	}

	void OnCollisionEnter(Collision collision) {
		if(!GameBehaviour.instance || !gameObject.activeSelf) return;
		HandleWallCollision(collision.gameObject);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(!GameBehaviour.instance) return;
		// Only x and y are interpolated; z stays fixed.
		transform.position = new Vector3(Mathf.Lerp(frameStartPosition.x, frameEndPosition.x, GameBehaviour.instance.stepFrame), Mathf.Lerp(frameStartPosition.y, frameEndPosition.y, GameBehaviour.instance.stepFrame), transform.position.z);
		transform.rotation = Quaternion.Lerp(frameStartRotation, frameEndRotation, GameBehaviour.instance.stepFrame);
	}

	public override void midStep() {
		foreach(var sw in securityWallsIntersecting) {
			// A destroyed wall tests false and is skipped.
			if(sw && sw.state) {
				Die();
				break;
			}
		}
	}

	public override void nextStep() {
		frameStartPosition = frameEndPosition;
		frameStartRotation = frameEndRotation;

		//next waypoint calculations
		Vector2 v = Vector2.zero;
		if(wayPoints.Count > 0) {
			v = wayPoints[currentWayPoint] - (Vector2)transform.position;
			// Reaching a waypoint (within about 0.03 units) moves on to the next one, wrapping to
			// the first after the last.
			if(v.sqrMagnitude < 0.001f) {
				currentWayPoint = (currentWayPoint + 1) % wayPoints.Count;
			}
		}

		//teleport check
		RaycastHit hit;
		// Looks along +z, on layer 10 only, for the floor tile under the sentinel.
		if(Physics.Raycast(new Ray(transform.position, new Vector3(0, 0, 1)), out hit, 1000f, 1 << 10)) {
			TeleportBehaviour tp = hit.collider.GetComponent<TeleportBehaviour>();
			if(tp && tp.destination) {
				tp.GetComponent<AudioSource>().Play();
				//prepare aura showup
				auraPrefab.GetComponent<AuraBehaviour>().InstantiateMe(new Vector3(frameStartPosition.x, frameStartPosition.y, 0f), Color.red, AuraBehaviour.AnimDirection.Backward);
				// Start, end and current position all jump to the destination, so the step begins
				// there with no sliding.
				transform.position = frameStartPosition = frameEndPosition = new Vector3(tp.destination.position.x, tp.destination.position.y, transform.position.z);
				//prepare aura hideaway
				auraPrefab.GetComponent<AuraBehaviour>().InstantiateMe(new Vector3(frameStartPosition.x, frameStartPosition.y, 0f), Color.red, AuraBehaviour.AnimDirection.Forward);
			}
		} else {
			// With nothing found under it, the sentinel dies.
			Die();
		}

		//set up next step to wayPoints[currentWayPoint] or stay on place if there are no waypoints defined
		if(wayPoints.Count > 0) {
			v = wayPoints[currentWayPoint] - (Vector2)transform.position;
			// Steps one unit along the larger axis of the gap, and ties go to y: (2,-3) gives
			// (0,-1) and (2,2) gives (0,1). At the waypoint the step is zero.
			Vector2 dir = v.sqrMagnitude < 0.001f ? Vector2.zero : Mathf.Abs(v.x) > Mathf.Abs(v.y) ? new Vector2(Mathf.Sign(v.x), 0f) : new Vector2(0f, Mathf.Sign(v.y));
			frameEndPosition = frameStartPosition + (Vector3)dir;
			// A zero step produces a zero-degree turn, leaving the rotation unchanged.
			if(dir.x == 0f) {
				frameEndRotation = frameStartRotation * Quaternion.Euler(180f * dir.y, 0f, 0f);	//flip along X axis
			} else {
				frameEndRotation = frameStartRotation * Quaternion.Euler(0f, -180f * dir.x, 0f);	//flip along Y axis
			}
		}

		// With no waypoints the end pose equals the start pose, so no move sound plays.
		if(Mathf.Abs(frameStartPosition.x - frameEndPosition.x) > 0.001f || Mathf.Abs(frameStartPosition.y - frameEndPosition.y) > 0.001f) {
			GetComponent<AudioSource>().Play();
		}
	}
}
