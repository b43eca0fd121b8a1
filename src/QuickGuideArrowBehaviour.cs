/*
 * Draws a fading arrow between two points. setup places, turns and stretches it and starts a
 * fade-in. Update eases the alpha toward alphaTo and switches the object off once it has faded to
 * zero. Start must run before setup, since it assigns t, r and o.
 */
using UnityEngine;

public class QuickGuideArrowBehaviour : MonoBehaviour {
    Transform t;
    Renderer r;
    GameObject o;

    float _alpha;
    public float alphaTo;

    float alpha {
        get {
            return _alpha;
        }
        set {
            _alpha = value;
            // The material gets half the alpha, so a fully shown arrow has alpha 0.5.
            r.material.color = new Color(1, 1, 1, _alpha * 0.5f);
        }
    }
    // Use this for initialization
    void Start() {
        t = transform;
        r = GetComponent<Renderer>();
        o = gameObject;
        alpha = alphaTo = 0;
        o.SetActive(false);
    }

    public void setup(Vector3 from, Vector3 to) {
        to = new Vector3(to.x, to.y, t.position.z);
        from = new Vector3(from.x, from.y, t.position.z);
        o.SetActive(true);
        alpha = 0;
        alphaTo = 1;
        t.position = (to + from) / 2;
        // Example: from (0,0) to (0,4) gives Atan2(0,-4) = π, so the z rotation is 0. The length 4
        // - 1 = 3 sets the y scale to -3 and the texture tiling to 1.5.
        float ang = Mathf.Atan2(from.x - to.x, from.y - to.y);
        t.rotation = Quaternion.Euler(0, 0, 180f - ang * Mathf.Rad2Deg);
        float dist = (from - to).magnitude - 1f;
        t.localScale = new Vector3(2f, -dist, 2f);
        r.material.mainTextureScale = new Vector2(1f, dist / 2f);
    }

    // Update is called once per frame
    void Update() {
        // Easing is scaled by frame time, and the object is hidden only when fading out, that is,
        // when alphaTo is 0.
        alpha = Mathf.Lerp(alpha, alphaTo, Time.deltaTime * 2f);
        if (Mathf.Abs(alpha - alphaTo) < 0.01f && alphaTo == 0)
            o.SetActive(false);
    }
}
