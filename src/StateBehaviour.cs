/*
 * State node that caches its transform and game object on Start. It holds outgoing transitions
 * keyed by an integer, each naming a colour value, a destination state and a Bezier curve.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateBehaviour : MonoBehaviour {
	public Transform t;
	public GameObject o;
	public Vector2 positionChange;
	public Dictionary<int, StateChangeCondition> transforms = new Dictionary<int, StateChangeCondition>();

	public void Start() {
		t = transform;
		o = gameObject;
	}

	public class StateChangeCondition {
		public int colorTo;
		public StateBehaviour destination;
		public BezierCurveBehaviour bezier;

		/// <summary>
		/// Leaves colorTo at 0 and both references null.
		/// </summary>
		public StateChangeCondition() {}

		public StateChangeCondition(int colorTo, StateBehaviour destination, BezierCurveBehaviour bezier) {
			this.colorTo = colorTo;
			this.destination = destination;
			this.bezier = bezier;
		}
	}
}
