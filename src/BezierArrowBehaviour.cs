using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The arrow head a link shows at its target end. Hidden with SetActive(false), it goes back on
/// the shared static pool.
/// </summary>
public class BezierArrowBehaviour : MonoBehaviour {
    public static Stack<GameObject> pool = new Stack<GameObject>();

    public GameObject InstantiateMe(Transform parent) {
        GameObject newArrow;

        if (pool.Count > 0) {
            newArrow = pool.Pop();
            newArrow.SetActive(true);
        } else {
            newArrow = Instantiate(gameObject);
        }

        newArrow.transform.SetParent(parent, false);
        return newArrow;
    }

    void OnDisable() {
        pool.Push(gameObject);
    }
}
