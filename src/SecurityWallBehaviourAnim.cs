using UnityEngine;

public class SecurityWallBehaviourAnim : MonoBehaviour {
	private Renderer r;
	private Light l;

	// Use this for initialization
	void Start () {
		r = GetComponent<Renderer>();
		l = GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update () {
		// Scrolls the texture along the beam at about two units per second.
		r.material.mainTextureOffset += new Vector2(0f, Time.deltaTime * 2 % 1);
		// Light range pulses between 1.1 and 1.4.
		l.range = Mathf.Sin(Time.time * 10f) * 0.15f + 1.25f;
	}
}
