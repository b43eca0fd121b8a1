/*
 * Pooled explosion effect: InstantiateMe either reuses a deactivated explosion from the static
 * pool or clones this object, then places and tints it. Activation records the time and plays the
 * sound. Update deactivates the object once TTL seconds have passed. Deactivation resets every
 * child rigidbody to the pose captured in Start and returns the object to the pool, so each reuse
 * starts from the assembled shape.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplosionBehaviour : MonoBehaviour {
    private const float TTL = 2;
    private float activationTime;
    private OriginalPositionAndRotation[] originalPositionsAndRotations;

    /// <summary>
    /// Shared by all instances, so any explosion's InstantiateMe can hand out an object pooled by
    /// another.
    /// </summary>
    public static Stack<GameObject> pool = new Stack<GameObject>();

    public GameObject InstantiateMe(Vector3 position, Quaternion rotation, Color color) {
        GameObject newExplosion;

        if (pool.Count > 0) {
            newExplosion = pool.Pop();
            // SetActive(true) runs OnEnable here, which restarts the timer and sound before the
            // new position is applied.
            newExplosion.SetActive(true);

        } else {
            newExplosion = Instantiate(gameObject);
        }

        newExplosion.transform.position = position;
        newExplosion.transform.rotation = rotation;

        foreach(Renderer r in newExplosion.GetComponentsInChildren<Renderer>()) {
            // Reading material gives each renderer its own material copy, so tinting one explosion
            // leaves the colors of other pooled explosions untouched.
            r.material.color = color;
        }

        return newExplosion;
    }

    void OnDisable() {
        RestoreOriginalPositionsAndRotations();
        pool.Push(gameObject);
    }

    void Start() {
        // The true argument includes inactive children, so pieces hidden at start are also
        // captured and later restored.
        Rigidbody[] originals = GetComponentsInChildren<Rigidbody>(true);

        originalPositionsAndRotations = new OriginalPositionAndRotation[originals.Length];

        int i = 0;
        foreach (Rigidbody original in originals) {
            Transform originalTransform = original.transform;
            originalPositionsAndRotations[i++] = new OriginalPositionAndRotation {
                original = original,
                position = originalTransform.localPosition,
                rotation = originalTransform.localRotation
            };
        }
    }

    public void RestoreOriginalPositionsAndRotations() {
        foreach(OriginalPositionAndRotation originalPositionAndRotation in originalPositionsAndRotations) {
            Transform originalTransform = originalPositionAndRotation.original.transform;
            originalTransform.localPosition = originalPositionAndRotation.position;
            originalTransform.localRotation = originalPositionAndRotation.rotation;
            originalPositionAndRotation.original.velocity = Vector3.zero;
            originalPositionAndRotation.original.angularVelocity = Vector3.zero;
        }
    }

    void OnEnable() {
        activationTime = Time.time;
        GetComponent<AudioSource>().Play();
    }

    void Update() {
        // Example: enabled at Time.time 10, the first Update after 12 deactivates it, which runs
        // OnDisable and pools it.
        if(Time.time > activationTime + TTL) {
            gameObject.SetActive(false);
        }
    }

    private class OriginalPositionAndRotation {
        public Rigidbody original;
        public Vector3 position;
        public Quaternion rotation;
    }
}
