/*
 * Editor path segment drawn as a line with a number label. Instances are recycled through a shared
 * static pool: disabling one pushes it, and InstantiateMe pops one or clones this object, then
 * sets its ends and number.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SentinelWayPointBehaviour : MonoBehaviour {
	public static Stack<GameObject> pool = new Stack<GameObject>();
	public Text txtNumber;
	private int _number;
	public Vector3 p1;
	public Vector3 p2;

	public GameObject InstantiateMe(Vector3 p1, Vector3 p2, int number) {
		GameObject x;
		if(pool.Count > 0) {
			x = pool.Pop();
			x.SetActive(true);
		} else {
			x = Instantiate(gameObject);
		}
		SentinelWayPointBehaviour swp = x.GetComponent<SentinelWayPointBehaviour>();
		swp.setPositions(p1, p2);
		swp.number = number;
		return x;
	}

	void OnDisable() {
		pool.Push(gameObject);
	}

	public int number {
		get {
			return _number;
		}

		set {
			_number = value;
			txtNumber.text = _number.ToString();
		}
	}

	public void setPositions(Vector3 p1, Vector3 p2) {
		LineRenderer lr = GetComponent<LineRenderer>();
		lr.SetPosition(0, this.p1 = p1);
		lr.SetPosition(1, this.p2 = p2);
		Vector3 v = p2 - p1;
		// The texture repeats five times per unit, so a 2-unit segment gets scale 10.
		lr.material.mainTextureScale = new Vector2(v.magnitude * 5f, 1f);
		// The object itself sits at the end point.
		transform.position = p2;
	}
}
