// Stand-in for the game engine's UI and event system. A changed graphic is rebuilt at the end of the
// frame as one quad the size of its RectTransform; its mesh effects then get ModifyMesh.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public delegate void UnityAction();

    /// <summary>Sets a graphic's drawn alpha at once.</summary>
    public class CanvasRenderer
    {
        readonly UI.Graphic graphic;
        internal CanvasRenderer(UI.Graphic graphic) { this.graphic = graphic; }
        public void SetAlpha(float alpha) { graphic.CrossFadeAlpha(alpha, 0f, false); }
    }

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }

        /// <summary>A copy whose listeners on components inside a cloned hierarchy call the copies.</summary>
        internal UnityEvent Rebind(Dictionary<object, object> map)
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (UnityAction a in listeners)
            {
                object target;
                copy.listeners.Add(a.Target != null && map.TryGetValue(a.Target, out target) ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, a.Method) : a);
            }
            return copy;
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;

        void Awake() { current = this; }

        /// <summary>Whether the pointer is over the UI is set by the host.</summary>
        public bool IsPointerOverGameObject(int pointerId) { return Host.PointerOverUI; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        Color tint = Color.white;
        float alphaFrom = 1f, alphaTo = 1f;
        double alphaAt;
        [NonSerialized] internal bool dirty = true;
        [NonSerialized] public UIVertex[] vertices = new UIVertex[0];

        public Color color { get { return tint; } set { tint = value; dirty = true; } }
        /// <summary>
        /// Each get wraps this graphic in a new CanvasRenderer, unlike Unity, which returns the
        /// same attached CanvasRenderer component every time.
        /// </summary>
        public CanvasRenderer canvasRenderer { get { return new CanvasRenderer(this); } }

        /// <summary>The drawn alpha, which CrossFadeAlpha moves to its target over the duration.</summary>
        public float alpha { get { return Time.timeAsDouble >= alphaAt ? alphaTo : alphaFrom; } }

        /// <summary>
        /// The alpha jumps from its old value to the target once the duration has passed, unlike
        /// Unity, which fades it smoothly over the duration; ignoreTimeScale is not used here, and
        /// the clock is Time.timeAsDouble.
        /// </summary>
        public void CrossFadeAlpha(float target, float duration, bool ignoreTimeScale)
        {
            alphaFrom = alpha;
            alphaTo = target;
            alphaAt = Time.timeAsDouble + duration;
        }

        internal void Rebuild()
        {
            dirty = false;
            RectTransform rt = transform as RectTransform;
            Vector2 half = rt != null ? rt.sizeDelta / 2f : Vector2.zero;
            VertexHelper vh = new VertexHelper();
            foreach (Vector2 corner in new[] { new Vector2(-half.x, -half.y), new Vector2(-half.x, half.y), new Vector2(half.x, half.y), new Vector2(half.x, -half.y) })
            {
                vh.verts.Add(new UIVertex { position = corner, color = tint });
            }
            foreach (BaseMeshEffect effect in gameObject.GetComponents<BaseMeshEffect>()) if (effect.IsActive()) effect.ModifyMesh(vh);
            vertices = vh.verts.ToArray();
        }
    }

    public class Text : Graphic
    {
        string value = "";
        public string text { get { return value; } set { this.value = value; dirty = true; } }
    }

    public class Image : Graphic { }

    public class Button : EventSystems.UIBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class VertexHelper
    {
        internal readonly List<UIVertex> verts = new List<UIVertex>();
        public int currentVertCount { get { return verts.Count; } }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { verts[i] = vertex; }

        /// <summary>The quad as two triangles.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in new[] { 0, 1, 2, 2, 3, 0 }) stream.Add(verts[i]);
        }
    }

    public abstract class BaseMeshEffect : EventSystems.UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
