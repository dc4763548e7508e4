// Stand-in for Unity's UI (UnityEngine.UI Image, Text, Button), its pointer events
// (UnityEngine.EventSystems) and UnityEvent (UnityEngine.Events). Nothing is drawn: the host reads
// the values and presses buttons through Host.Click, Host.ButtonDown and Host.ButtonUp.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public enum InputButton
        {
            Left
        }

        /// <summary>
        /// The host's pointer is a finger: always the left button.
        /// </summary>
        public InputButton button;

        internal PointerEventData()
        {
        }
    }

    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : UIBehaviour
    {
        public Sprite sprite;

        /// <summary>
        /// No art to measure: the size stays as it is.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : UIBehaviour
    {
        public string text = string.Empty;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    /// <summary>
    /// A click runs onClick while the button is active and interactable.
    /// </summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }
}
