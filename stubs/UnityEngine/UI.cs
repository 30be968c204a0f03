// Stand-in for UnityEngine.UI and UnityEngine.Events: the components the game's views use, each
// keeping its state (text, sprite, fill, toggle, input, dropdown) and raising its events.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        /// <summary>"Class.Method" calls set in a prefab; they run on that class's component of the node or a parent.</summary>
        internal readonly List<string> persistentCalls = new List<string>();

        /// <summary>
        /// Unity persistent calls name a target object chosen in the Inspector, not a type looked
        /// up by name through the parents, and can pass a fixed argument; here every call gets
        /// none.
        /// </summary>
        internal void InvokePersistent(GameObject node)
        {
            foreach (string call in persistentCalls)
            {
                string[] parts = call.Split('.');
                Component target = null;
                for (Transform t = node.transform; t != null && target == null; t = t.parent)
                    target = t.gameObject.components.FirstOrDefault(c => c.GetType().Name == parts[0]);
                if (target == null) Debug.LogError("No " + parts[0] + " for " + call);
                else Messages.Send(target, parts[1]);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public int depth;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
        public RaycastResult pointerCurrentRaycast;
    }

    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        [SerializeField] float m_FillAmount = 1;
        Sprite m_OverrideSprite;

        public Sprite overrideSprite { get => m_OverrideSprite ?? sprite; set => m_OverrideSprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        public void SetNativeSize()
        {
            if (overrideSprite != null) rectTransform.sizeDelta = new Vector2(overrideSprite.rect.width, overrideSprite.rect.height);
        }

        public Rect GetPixelAdjustedRect() => rectTransform.rect;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A tap: the prefab's calls, then those added in code.</summary>
        internal void Press()
        {
            onClick.InvokePersistent(gameObject);
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        [SerializeField] int m_Value;

        public int value
        {
            get => m_Value;
            set
            {
                // There is no clamping to the options' range; Unity's Dropdown clamps the value to
                // 0..options.Count-1 and refreshes the option it shows.
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Mask : UIBehaviour
    {
        public RectTransform rectTransform => (RectTransform)transform;
        /// <summary>
        /// Always true; Unity's Mask accepts a point only when it lies inside its rectangle.
        /// </summary>
        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => true;
    }
}
