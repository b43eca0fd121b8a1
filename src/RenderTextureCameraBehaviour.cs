/*
 * Makes the attached camera draw into a new 256 by 256 texture with a 16-bit depth buffer, and
 * shows that texture on the target object's material.
 */
using UnityEngine;

public class RenderTextureCameraBehaviour : MonoBehaviour {
	public RenderTexture renderTexture;
	public Transform renderTextureTarget;

	// Use this for initialization
	void Start () {
		renderTexture = new RenderTexture(256, 256, 16, RenderTextureFormat.ARGB32);
		renderTexture.Create();
		GetComponent<Camera>().targetTexture = renderTexture;
		renderTextureTarget.GetComponent<Renderer>().material.mainTexture = renderTexture;
	}
}
