/*
 * Credits panel that scrolls upward in a loop and starts hidden; other code reaches it through the
 * static instance.
 */
using UnityEngine;

public class CreditsBehaviour : MonoBehaviour {
	public static GameObject instance;

	private const float INIT_Y = -7.5f;
	private const float END_Y = 27;


	// Use this for initialization
	void Start () {
		instance = gameObject;
		transform.localPosition = new Vector3 (0, INIT_Y, 0);
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// Half a unit per second: the 34.5-unit climb takes 69 seconds before wrapping.
		transform.localPosition += Vector3.up * Time.deltaTime * 0.5f;
		if (transform.localPosition.y > END_Y) {
			transform.localPosition = new Vector3(0, INIT_Y, 0);
		}
	}
}
