// Stand-in for the Unity engine (UnityEngine.dll and its UI module), not the engine itself: the
// cameras, canvases and UI widgets hold their state, UnityEvents really call their listeners, and
// pointer handlers are called by whoever simulates the pointer. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() => listeners.Clear();
        /// <summary>
        /// Always 0 in this stub, unlike Unity, which counts the listeners set in the inspector.
        /// </summary>
        public int GetPersistentEventCount() => 0;
        protected void Call(params object[] args)
        {
            foreach (var l in listeners.ToArray()) l.DynamicInvoke(args);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() => Call();
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void Invoke(T0 arg0) => Call(arg0);
    }

    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => listeners.Remove(call);
        public void Invoke(T0 arg0, T1 arg1) => Call(arg0, arg1);
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
        public GameObject selectedObject { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public int pointerId { get; set; }
        public int clickCount { get; set; } = 1;
        public GameObject pointerPress { get; set; }
        public GameObject pointerEnter { get; set; }
    }

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
        /// <summary>
        /// Always false in this stub, unlike Unity, which raycasts the pointer against the UI.
        /// </summary>
        public bool IsPointerOverGameObject() => false;
        protected override void OnEnable() { current = this; }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
    }

    public abstract class BaseInputModule : UIBehaviour { }
    public class StandaloneInputModule : BaseInputModule { }
    public abstract class BaseRaycaster : UIBehaviour { }
}

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value;
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | (1 << i));
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Camera : Behaviour
    {
        static Camera mainCamera;
        public static Camera main
        {
            get => mainCamera != null ? mainCamera : mainCamera = FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
            set => mainCamera = value;
        }
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;
        public int cullingMask = -1;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public float aspect => (float)Screen.width / Screen.height;
        /// <summary>
        /// Both conversions give the point back unchanged, unlike Unity, which projects it through
        /// the camera's position and lens.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public bool pixelPerfect;
        public bool overrideSorting;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public float planeDistance = 100f;
        public float scaleFactor = 1f;
    }

    [RequireComponent(typeof(RectTransform))]
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }

    /// <summary>No physics runs here: colliders mark what a trigger or tap would meet.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>A box collider is its box, axis-aligned about its object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    /// <summary>Rays meet the box colliders of active objects on the masked layers.</summary>
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction query)
        {
            hitInfo = default;
            bool found = false;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled || (box.isTrigger && query == QueryTriggerInteraction.Ignore) || ((1 << box.gameObject.layer) & layerMask) == 0) continue;
                // The box is built from position, center and size only, unlike Unity, which also
                // applies the transform's rotation and scale.
                Vector3 min = box.transform.position + box.center - box.size / 2f, max = box.transform.position + box.center + box.size / 2f;
                // Starting near at 0 makes a ray whose origin is inside a box hit it at distance
                // 0, unlike Unity, whose raycasts miss colliders that enclose the origin.
                float near = 0f, far = maxDistance;
                bool miss = false;
                for (int a = 0; a < 3 && !miss; a++)
                {
                    float o = origin[a], d = direction[a];
                    if (Mathf.Abs(d) < 1e-6f) { miss = o < min[a] || o > max[a]; continue; }
                    float t1 = (min[a] - o) / d, t2 = (max[a] - o) / d;
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                    miss = near > far;
                }
                if (miss || (found && near >= hitInfo.distance)) continue;
                found = true;
                hitInfo = new RaycastHit { point = origin + direction * near, distance = near, collider = box };
            }
            return found;
        }
    }

    /// <summary>No input device here: the pointer stays where a test puts it.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }
        public static bool GetMouseButtonDown(int button) => false;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        /// <summary>A graphic has a material of its own until one is set, as Unity's default.</summary>
        public Material material = new Material();
        public RectTransform rectTransform => transform as RectTransform;
        public virtual void SetNativeSize() { }
        public void SetAllDirty() { }
    }

    public class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite;
        /// <summary>
        /// Setting overrideSprite replaces sprite here, unlike Unity, which keeps the two apart and
        /// falls back to sprite only while the override is null.
        /// </summary>
        public Sprite overrideSprite { get => sprite; set => sprite = value; }
        public Type type;
        public FillMethod fillMethod;
        public float fillAmount = 1f;
        public bool preserveAspect;

        public override void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        protected string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value; }
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment;
        public bool supportRichText = true;
        /// <summary>
        /// Estimated as half the font size per character, unlike Unity, which measures the glyphs
        /// of the font.
        /// </summary>
        public float preferredWidth => text.Length * fontSize * 0.5f;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        /// <summary>
        /// Only the own flag counts here, unlike Unity, which also honours parent CanvasGroups that
        /// turn interaction off.
        /// </summary>
        public bool IsInteractable() => interactable;
        /// <summary>The target graphic, by default the selectable's own, as a new button's is.</summary>
        public Image image { get => (targetGraphic != null ? targetGraphic : targetGraphic = GetComponent<Graphic>()) as Image; set => targetGraphic = value; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>
        /// eventData is never read, so null works here, unlike Unity, which checks that the left
        /// button was used.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !interactable) return;
            EventSystem.current?.SetSelectedGameObject(gameObject);
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        bool m_isOn;
        public bool isOn
        {
            get => m_isOn;
            set
            {
                // group is never consulted here, so turning one toggle on leaves the others in its
                // ToggleGroup on, unlike Unity.
                if (m_isOn == value) return;
                m_isOn = value;
                onValueChanged.Invoke(value);
            }
        }
        public void SetIsOnWithoutNotify(bool value) { m_isOn = value; }
        public void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && interactable) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        float m_value;
        public float value
        {
            get => m_value;
            set
            {
                var v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue);
                if (v == m_value) return;
                m_value = v;
                onValueChanged.Invoke(v);
            }
        }
        public float normalizedValue { get => Mathf.InverseLerp(minValue, maxValue, value); set => this.value = Mathf.Lerp(minValue, maxValue, value); }
        /// <summary>
        /// No rounding for wholeNumbers here, unlike Unity, which applies the same clamping and
        /// rounding as the value setter.
        /// </summary>
        public void SetValueWithoutNotify(float v) { m_value = Mathf.Clamp(v, minValue, maxValue); }
    }

    public class Scrollbar : Selectable
    {
        public float value;
        public float size;
    }

    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public MovementType movementType = MovementType.Elastic;
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        Vector2 m_normalized;
        public Vector2 normalizedPosition
        {
            get => m_normalized;
            // Listeners are called on every set, even with an unchanged value, and content is not
            // moved, unlike Unity, which moves the content and reports the change later.
            set { m_normalized = value; onValueChanged.Invoke(value); }
        }
        public float horizontalNormalizedPosition { get => m_normalized.x; set => normalizedPosition = new Vector2(value, m_normalized.y); }
        public float verticalNormalizedPosition { get => m_normalized.y; set => normalizedPosition = new Vector2(m_normalized.x, value); }
        public void StopMovement() { }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string m_text = "";
        public string text
        {
            get => m_text;
            // Listeners are called on every set, even when the text is unchanged, unlike Unity,
            // which returns early when the text is unchanged.
            set { m_text = value ?? ""; onValueChanged.Invoke(m_text); }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
        public bool childControlWidth, childControlHeight, childForceExpandWidth = true, childForceExpandHeight = true;
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
    }

    public class ContentSizeFitter : UIBehaviour { }
    public class LayoutElement : UIBehaviour { public float preferredWidth = -1, preferredHeight = -1; }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    public class Mask : UIBehaviour { public bool showMaskGraphic = true; }
    public class RectMask2D : UIBehaviour { }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode;
        public ScreenMatchMode screenMatchMode;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
        public float scaleFactor = 1f;
    }

    public class GraphicRaycaster : BaseRaycaster { }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }
}
