/*
 * Scrolls this object vertically in a repeating loop driven by real time: yOffset grows by the
 * elapsed seconds, wraps once it passes 1, and is scaled by MARGIN into local Y.
 */
using UnityEngine;

public class TVBehaviour : MonoBehaviour {

	const float MARGIN = -4.6875f;

	private float lastTime;
	private float yOffset;
	void Start ()
	{
		lastTime = Time.realtimeSinceStartup;
		yOffset = 0;
	}
	// Update is called once per frame
	void Update ()
	{
		float timeNow = Time.realtimeSinceStartup;
		yOffset += ( timeNow - lastTime );
		if( yOffset > 1 )
		{
			yOffset -= 1;
		}
		this.transform.localPosition = new Vector3( 0, yOffset * MARGIN, 0 );
		lastTime = timeNow;
	}
}
