// Stand-in for the Unity engine's UI: canvas, graphics (Text, Image, RawImage), Button, Slider,
// ScrollRect, InputField and the event system's raycast over the active graphics. Nothing is
// drawn; a graphic is hit where its rectangle lies under the screen point.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
    }
}

namespace UnityEngine.Events
{
    /// <summary>Listeners wired in the scene (kept by Instantiate, target pointed at the clone)
    /// and listeners added at runtime.</summary>
    public class UnityEvent
    {
        public List<Object> targets = new List<Object>();
        public List<string> methods = new List<string>();
        public List<object> args = new List<object>();
        [NonSerialized] List<Action> runtime = new List<Action>();
        public void AddListener(Action a) => (runtime ??= new List<Action>()).Add(a);
        public void AddPersistent(Object target, string method, object arg = null)
        {
            targets.Add(target); methods.Add(method); args.Add(arg);
        }
        public void Invoke()
        {
            for (int i = 0; i < targets.Count; i++)
            {
                var t = targets[i];
                if (!t) continue;
                var m = Engine.FindMethod(t.GetType(), methods[i]);
                var ps = m.GetParameters();
                object arg = args[i];
                if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg))
                    arg = ps[0].ParameterType.IsEnum ? Enum.ToObject(ps[0].ParameterType, arg) : Convert.ChangeType(arg, ps[0].ParameterType);
                object[] a = ps.Length == 0 ? null : new object[] { arg };
                var r = m.Invoke(t, a);
                if (r is System.Collections.IEnumerator e && t is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            foreach (var a in (runtime ?? new List<Action>()).ToArray()) a();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        /// <summary>
        /// Unity measures text with its font and wraps it to the width; here only line breaks
        /// count, so "a\nb" at size 14 gives 2 × 14 × 1.2 = 33.6.
        /// </summary>
        public float preferredHeight => Math.Max(1, (text ?? "").Split('\n').Length) * fontSize * 1.2f;
    }

    public class Image : Graphic { public Sprite sprite; }
    /// <summary>Clips what lies below it: graphics outside its rectangle are not hit.</summary>
    public class RectMask2D : Behaviour { }
    public class RawImage : Graphic { public Texture texture; }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Unity's Selectable.image is its target graphic as an Image; here it is any Image on the
        /// same object.
        /// </summary>
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        /// <summary>What a click does: runs onClick when the button can be pressed.</summary>
        public bool Press()
        {
            if (!interactable || !enabled || !gameObject.activeInHierarchy) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Slider : Selectable
    {
        public float minValue = 0, maxValue = 1;
        float val;
        /// <summary>
        /// Unity's Slider passes the new value to its listeners; these get none and must read
        /// value.
        /// </summary>
        public UnityEvent onValueChanged = new UnityEvent();
        public float value
        {
            get => val;
            set { float v = Mathf.Clamp(value, minValue, maxValue); if (v != val) { val = v; onValueChanged.Invoke(); } }
        }
    }

    public class InputField : Selectable { public string text = ""; }

    public class ScrollRect : Behaviour
    {
        public RectTransform content, viewport;
        public bool horizontal = true, vertical = true;
        public void StopMovement() { }
        public virtual void OnDrag(EventSystems.PointerEventData eventData)
        {
            // The content moves by the full delta on both axes, ignoring the horizontal and
            // vertical flags and the movement limits that Unity's ScrollRect applies.
            if (content != null) content.anchoredPosition += eventData.delta;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem es) { }
        public Vector2 position, delta;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public float distance;
    }

    static class Parents
    {
        public static IEnumerable<T> GetComponentsInParentAll<T>(this Component c)
        {
            for (var t = c.transform; t != null; t = t.parent)
                foreach (var x in t.gameObject.GetComponents<T>()) yield return x;
        }
    }

    public class EventSystem : Behaviour
    {
        static EventSystem shared;
        public static EventSystem current
        {
            get
            {
                var found = Object.FindObjectsOfType<EventSystem>().FirstOrDefault();
                if (found) return found;
                // Unity gives null when no event system exists; here one is made on a new object
                // and kept for later calls.
                if (!shared) shared = new GameObject("EventSystem").AddComponent<EventSystem>();
                return shared;
            }
        }

        /// <summary>The active graphics under the point, topmost (drawn last) first.</summary>
        public void RaycastAll(PointerEventData data, List<RaycastResult> results)
        {
            foreach (var canvas in Object.FindObjectsOfType<Canvas>().Reverse())
            {
                var cam = canvas.worldCamera;
                var graphics = canvas.GetComponentsInChildren<Graphic>();
                foreach (var g in graphics.Reverse())
                {
                    if (!g.enabled || !g.raycastTarget || g.rectTransform == null) continue;
                    var world = cam ? cam.ScreenToWorldPoint(new Vector3(data.position.x, data.position.y, 0)) : (Vector3)data.position;
                    var ray = cam ? cam.ScreenPointToRay(data.position) : new Ray(world, Vector3.forward);
                    // intersect the ray with the graphic's plane
                    var n = g.transform.forward;
                    float den = Vector3.Dot(n, ray.direction);
                    if (Math.Abs(den) < 1e-6f) continue;
                    float t = Vector3.Dot(g.transform.position - ray.origin, n) / den;
                    var point = ray.GetPoint(t);
                    if (g.rectTransform.ContainsWorld(point) &&
                        g.GetComponentsInParentAll<RectMask2D>().All(m => !m.enabled || ((RectTransform)m.transform).ContainsWorld(point)))
                        results.Add(new RaycastResult { gameObject = g.gameObject, distance = t });
                }
            }
        }

        static readonly Dictionary<int, (ScrollRect target, Vector2 last)> drags = new Dictionary<int, (ScrollRect, Vector2)>();

        /// <summary>Sends drags to the scroll rect a touch began on, as the event system's input module does.</summary>
        internal static void ProcessTouches()
        {
            foreach (var t in Input.touches)
            {
                if (t.phase == TouchPhase.Began)
                {
                    var hits = new List<RaycastResult>();
                    current.RaycastAll(new PointerEventData(current) { position = t.position }, hits);
                    var target = hits.Count > 0 ? hits[0].gameObject.GetComponentInParent<ScrollRect>() : null;
                    if (target != null) drags[t.fingerId] = (target, t.position); else drags.Remove(t.fingerId);
                }
                else if (drags.TryGetValue(t.fingerId, out var d) && d.target)
                {
                    if (t.phase == TouchPhase.Moved && d.target.enabled)
                        d.target.OnDrag(new PointerEventData(current) { position = t.position, delta = t.position - d.last });
                    drags[t.fingerId] = (d.target, t.position);
                    if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) drags.Remove(t.fingerId);
                }
            }
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            var touch = Input.touches.FirstOrDefault(t => t.fingerId == pointerId);
            var list = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = touch.position }, list);
            return list.Count > 0;
        }
        /// <summary>
        /// Unity's no-argument form asks about the mouse pointer; this one looks at touch finger 0
        /// and ignores mousePosition.
        /// </summary>
        public bool IsPointerOverGameObject() => IsPointerOverGameObject(0);
    }
}
