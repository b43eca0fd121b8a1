/*
 * Shows a marker that fades in while shrinking onto the position given to setup, and hides itself
 * once it has faded back out to zero.
 */
using UnityEngine;

public class QuickGuideVizierBehaviour : MonoBehaviour {
	const float MIN_SCALE = 50f;
	const float MAX_SCALE = 300f;
	private Renderer r;
	public Transform t;
	public GameObject o;
	private float _alpha;
	public float alphaTo;

	float alpha {
		get {
			return _alpha;
		}

		set {
			_alpha = value;
			if(r) r.material.color = new Color(1f, 1f, 1f, _alpha * 0.8f);
			// Alpha 0 gives scale 300 and a transparent colour; alpha 0.5 gives 175 and colour
			// alpha 0.4; alpha 1 gives 50 and 0.8.
			if(t) t.localScale = Vector3.one * (MIN_SCALE + (1f - _alpha) * (MAX_SCALE - MIN_SCALE));
		}
	}

	// Use this for initialization
	void Start () {
		r = GetComponent<Renderer>();
		o = gameObject;
		t = transform;
		alpha = alphaTo = 0f;
		o.SetActive(false);
	}

	public void setup(Vector3 pos) {
		o.SetActive(true);
		alpha = 0f;
		alphaTo = 1f;
		t.position = new Vector3(pos.x, pos.y, t.position.z);
	}

	// Update is called once per frame
	void Update () {
		alpha = Mathf.Lerp(alpha, alphaTo, Time.deltaTime * 2f);
		// Lerping by twice the frame time closes only a fraction of the gap each frame, so the
		// 0.01 tolerance is what lets the fade-out finish.
		if(Mathf.Abs(alpha - alphaTo) < 0.01f && alphaTo == 0f) {
			o.SetActive(false);
		}
	}
}
