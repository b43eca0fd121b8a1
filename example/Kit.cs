// Helpers the scene builders use to make objects as the engine's editor would: named objects with
// components, UI rectangles on a canvas, buttons wired to handlers, boxes with colliders.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene builders in Community, EditorScene, Pieces and Scenes all create their objects with
/// these helpers.
/// </summary>
public static class Kit
{
    /// <summary>
    /// The masks in the scenes are 1 &lt;&lt; layer: Ground 256, Wall 512, Floor 1024 and WayPoint
    /// 2048.
    /// </summary>
    public const int GroundLayer = 8, WallLayer = 9, FloorLayer = 10, WayPointLayer = 11;

    public static GameObject Go(string name, Transform parent = null, Vector3? local = null)
    {
        var go = new GameObject(name);
        // SetParent with false keeps the new object's local values instead of its world placement.
        if (parent != null) go.transform.SetParent(parent, false);
        if (local.HasValue) go.transform.localPosition = local.Value;
        return go;
    }

    /// <summary>A UI rectangle: position is the offset of its pivot from its anchor, in canvas units.</summary>
    public static GameObject UI(string name, Transform parent, float x, float y, float w, float h, bool image = true,
                                float ax = 0.5f, float ay = 0.5f, float px = 0.5f, float py = 0.5f)
    {
        var go = new GameObject(name);
        var rt = go.AddComponent<RectTransform>();
        // The same point (ax, ay) is used as the anchor, so the rectangle keeps a fixed size
        // rather than stretching with its parent.
        rt.anchor = new Vector2(ax, ay);
        rt.pivot = new Vector2(px, py);
        rt.sizeDelta = new Vector2(w, h);
        if (parent != null) rt.SetParent(parent, false);
        // Set after parenting, so the offset is measured from the new parent's anchor point.
        rt.anchoredPosition = new Vector2(x, y);
        if (image) go.AddComponent<Image>();
        return go;
    }

    public static Text Label(string name, Transform parent, float x, float y, string text, float w = 300, float h = 30,
                             float ax = 0.5f, float ay = 0.5f)
    {
        var t = UI(name, parent, x, y, w, h, false, ax, ay).AddComponent<Text>();
        t.text = text;
        // Labels do not take pointer hits, so a click on a button's text still reaches the
        // button's Image.
        t.raycastTarget = false;
        return t;
    }

    public static Button Button(string name, Transform parent, float x, float y, float w, float h,
                                UnityEngine.Object target, string method, object arg = null, float ax = 0.5f, float ay = 0.5f, string label = null)
    {
        var go = UI(name, parent, x, y, w, h, true, ax, ay);
        var b = go.AddComponent<Button>();
        // A null target adds no listener. The editor's delete button and MainGame's state buttons
        // rely on this.
        if (target != null) b.onClick.AddPersistent(target, method, arg);
        // The optional label child is centred and has the same size as the button.
        if (label != null) Label("Text", go.transform, 0, 0, label, w, h);
        return b;
    }

    public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
    {
        var c = go.AddComponent<BoxCollider>();
        c.center = center;
        c.size = size;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// Adds a new component and runs init on it. ComponentExtensions.With instead runs init on a
    /// component that already exists.
    /// </summary>
    public static T With<T>(this GameObject go, Action<T> init = null) where T : Component
    {
        var c = go.AddComponent<T>();
        init?.Invoke(c);
        return c;
    }
}
