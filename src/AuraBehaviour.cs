using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Self-recycling teleport glow: it grows in (Forward) or shrinks away (Backward) over TTL seconds,
/// then turns itself off, and OnDisable puts it back on the shared static pool.
/// </summary>
public class AuraBehaviour : MonoBehaviour {
    private const float TTL = 0.5f;

    public enum AnimDirection { Forward, Backward }

    public static Stack<GameObject> pool = new Stack<GameObject>();

    private float activationTime;
    private AnimDirection direction;

    public GameObject InstantiateMe(Vector3 position, Color color, AnimDirection dir) {
        GameObject newAura;

        if (pool.Count > 0) {
            newAura = pool.Pop();
            newAura.SetActive(true);
        } else {
            newAura = Instantiate(gameObject);
        }

        newAura.transform.position = position;
        foreach (Renderer r in newAura.GetComponentsInChildren<Renderer>()) {
            r.material.color = color;
        }

        AuraBehaviour aura = newAura.GetComponent<AuraBehaviour>();
        aura.direction = dir;
        aura.activationTime = Time.time;
        aura.Animate();
        return newAura;
    }

    void Animate() {
        float t = Mathf.Clamp01((Time.time - activationTime) / TTL);
        transform.localScale = Vector3.one * (direction == AnimDirection.Forward ? t : 1f - t);
    }

    void OnDisable() {
        pool.Push(gameObject);
    }

    void Update() {
        Animate();
        if (Time.time > activationTime + TTL) {
            gameObject.SetActive(false);
        }
    }
}
