/*
 * Animates a guide hand that slides from one point to another over two seconds, eases in and out,
 * and then loops. Early in each pass it shrinks from 1.4 to normal size, and it tilts with its
 * horizontal progress. Start hides it; setup shows it and restarts the cycle.
 */
using UnityEngine;

public class QuickGuideHandBehaviour : MonoBehaviour {
	const float MIN_ANGLE = 197.6f;
	const float MAX_ANGLE = 231.1f;
	private Vector3 from;
	private Vector3 to;
	private Transform t;
	private GameObject o;
	private float alpha; 

	void Start() {
		t = transform;
		o = gameObject;
		from = to = t.position;
		o.SetActive(false);
	}

	float SmoothAsHellStep(float x) {
		// Sixth-power ease: x=0.25 gives about 0.0078, x=0.5 gives 0.5 and x=0.75 gives about
		// 0.992.
		return x < 0.5f ? Mathf.Pow(x / 0.5f, 6f) / 2f : 1f - Mathf.Pow((x - 1f) / 0.5f, 6f) / 2f;
	}

	// Update is called once per frame
	void Update () {
		alpha = Mathf.Clamp01(alpha + Time.deltaTime * 0.5f);
		float scale = SmoothAsHellStep(alpha);
		float scale2 = alpha * 4f;
		t.position = Vector3.Lerp(from, to, scale);
		// At alpha 0 the scale is 1.4; from alpha 1/7 on, the clamp holds it at 1, so the upper
		// bound of 2 is never reached.
		t.localScale = Vector3.one * Mathf.Clamp((2f - scale2) * 0.7f, 1f, 2f);
		if(alpha == 1f) alpha = 0f;
		scale = Mathf.Abs(from.x - to.x);
		t.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(MIN_ANGLE, MAX_ANGLE, scale > 0f ? (t.position.x - Mathf.Min(from.x, to.x)) / scale : 0f));
	}

	public void setup(Vector3 _from, Vector3 _to) {
		o.SetActive(true);
		t.position = from = new Vector3(_from.x, _from.y, t.position.z);
		to = new Vector3(_to.x, _to.y, t.position.z);
		alpha = 0;
	}
}
