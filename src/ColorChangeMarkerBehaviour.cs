using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Self-recycling marker shown briefly over a tile that a robot has repainted; OnDisable puts it
/// back on the shared static pool.
/// </summary>
public class ColorChangeMarkerBehaviour : MonoBehaviour {
    private const float TTL = 0.5f;
    private float activationTime;

    public static Stack<GameObject> pool = new Stack<GameObject>();

    public GameObject InstantiateMe(Vector3 position) {
        GameObject newMarker;

        if (pool.Count > 0) {
            newMarker = pool.Pop();
            newMarker.SetActive(true);
        } else {
            newMarker = Instantiate(gameObject);
        }

        newMarker.transform.position = position;
        newMarker.GetComponent<ColorChangeMarkerBehaviour>().activationTime = Time.time;
        return newMarker;
    }

    void OnDisable() {
        pool.Push(gameObject);
    }

    void Update() {
        if (Time.time > activationTime + TTL) {
            gameObject.SetActive(false);
        }
    }
}
