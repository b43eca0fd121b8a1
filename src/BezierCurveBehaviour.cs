/*
 * Each link is drawn as a quadratic curve sampled into a LineRenderer, with an arrow head near its
 * target end and, while it is the selected link, the two colour buttons placed along it.
 * InstantiateMe takes a link from the pool or clones this prefab, resets it under the parent, sets
 * its ends and colours, picks a first control point and draws it once. Nothing moves the line by
 * itself, so redraw has to be called again whenever the ends or cp change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A transition link on the program grid: a quadratic curve from obj1 through the control point cp
/// to obj2, all in the parent's local space. Links are deactivated, never destroyed, and OnDisable
/// puts them back on the shared static pool.
/// </summary>
public class BezierCurveBehaviour : MonoBehaviour {
    /// <summary>
    /// redraw sets positions 0 to 16, so the LineRenderer needs at least 17 positions; SetPosition
    /// does not add any.
    /// </summary>
    private const int SEGMENTS = 16;
    private const float HIGHLIGHT_TIME = 0.5f;

    public static Stack<GameObject> pool = new Stack<GameObject>();

    public GameObject obj1;
    public GameObject obj2;
    public int color;
    public int colorTo;
    public Vector3 cp;
    public GameObject arrowPrefab;

    private GameObject arrow;
    /// <summary>
    /// A value of -1 means no highlight is pending.
    /// </summary>
    private float highlightTime = -1;

    public GameObject InstantiateMe(Transform parent, GameObject obj1, GameObject obj2, int color, int colorTo) {
        GameObject curveObj;

        if (pool.Count > 0) {
            curveObj = pool.Pop();
            curveObj.SetActive(true);
        } else {
            curveObj = Instantiate(gameObject);
        }

        // The parent must be set before the ends are computed, since LocalEnd works in the
        // parent's space.
        curveObj.transform.SetParent(parent, false);
        curveObj.transform.localPosition = Vector3.zero;
        curveObj.transform.localRotation = Quaternion.identity;
        curveObj.transform.localScale = Vector3.one;

        BezierCurveBehaviour curve = curveObj.GetComponent<BezierCurveBehaviour>();
        curve.obj1 = obj1;
        curve.obj2 = obj2;
        curve.color = color;
        curve.colorTo = colorTo;
        Vector3 p1 = curve.LocalEnd(obj1), p2 = curve.LocalEnd(obj2);
        // A self-loop gets its control point above the state; otherwise the midpoint gives a
        // straight line, so ends (0,0) and (4,2) give cp (2,1).
        if (obj1 == obj2) {
            curve.cp = p1 + Vector3.up * GUIBehaviour.MIN_BEZIER_LOOP_DISTANCE;
        } else {
            curve.cp = (p1 + p2) / 2f;
        }
        curve.redraw();
        return curveObj;
    }

    Vector3 LocalEnd(GameObject obj) {
        Vector3 p = transform.parent.InverseTransformPoint(obj.transform.position);
        return new Vector3(p.x, p.y, 0f);
    }

    Vector3 PointAt(Vector3 p1, Vector3 p2, float t) {
        // t = 0 gives p1, t = 1 gives p2, and t = 0.5 gives (p1 + 2cp + p2) / 4.
        return (1 - t) * (1 - t) * p1 + 2 * (1 - t) * t * cp + t * t * p2;
    }

    public void redraw() {
        Vector3 p1 = LocalEnd(obj1), p2 = LocalEnd(obj2);
        LineRenderer lr = GetComponent<LineRenderer>();
        for (int i = 0; i <= SEGMENTS; i++) {
            lr.SetPosition(i, PointAt(p1, p2, i / (float)SEGMENTS));
        }
        lr.material.color = Time.time < highlightTime + HIGHLIGHT_TIME ? Color.white : GUIBehaviour.colors[color];

        transform.GetChild(0).localPosition = cp;

        if (arrowPrefab != null) {
            // A new arrow is taken when the old one was deactivated, since it then sits on the
            // arrow pool and may serve another link.
            if (!arrow || !arrow.activeSelf) {
                arrow = arrowPrefab.GetComponent<BezierArrowBehaviour>().InstantiateMe(transform);
            }
            arrow.transform.localPosition = PointAt(p1, p2, 0.9f);
            // The arrow turns about z to point from t = 0.9 toward p2.
            Vector3 dir = p2 - PointAt(p1, p2, 0.9f);
            arrow.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
        }

        GUIBehaviour gui = GUIBehaviour.instance;
        if (gui != null && gui.bezier == this) {
            gui.btnColorLinkFrom.gameObject.SetActive(true);
            gui.btnColorLinkFrom.transform.position = transform.TransformPoint(PointAt(p1, p2, 0.25f));
            gui.btnColorLinkFrom.color = GUIBehaviour.colors[color];
            gui.btnColorLinkTo.gameObject.SetActive(true);
            gui.btnColorLinkTo.transform.position = transform.TransformPoint(PointAt(p1, p2, 0.75f));
            gui.btnColorLinkTo.color = GUIBehaviour.colors[colorTo];
        }
    }

    /// <summary>
    /// A short highlight when a robot takes this link.
    /// </summary>
    public void TriggerTranspositionAnimation() {
        highlightTime = Time.time;
        redraw();
    }

    void Update() {
        // Redraws once after the highlight lapses to restore the colour; resetting to -1 stops
        // further redraws.
        if (highlightTime >= 0 && Time.time > highlightTime + HIGHLIGHT_TIME) {
            highlightTime = -1;
            redraw();
        }
    }

    void OnDisable() {
        if (arrow) {
            arrow.SetActive(false);
        }
        arrow = null;
        pool.Push(gameObject);
    }
}
