using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled straight line for the editor gizmos. Callers hide it with SetActive(false), and
/// OnDisable puts it back on the shared static pool.
/// </summary>
public class LineRendererBehaviour : MonoBehaviour {
    public static Stack<GameObject> pool = new Stack<GameObject>();

    public GameObject InstantiateMe(Vector3 from, Vector3 to) {
        GameObject line;

        if (pool.Count > 0) {
            line = pool.Pop();
            line.SetActive(true);
        } else {
            line = Instantiate(gameObject);
        }

        LineRenderer lr = line.GetComponent<LineRenderer>();
        lr.SetPosition(0, from);
        lr.SetPosition(1, to);
        return line;
    }

    void OnDisable() {
        pool.Push(gameObject);
    }
}
