// Stand-in for the engine's UI and event system: the UI components keep what they show, a
// Button's onClick is invoked by the host for a tap, and pointer events carry a screen position.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class RawImage : Component
    {
        public Texture2D texture;
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A clone gets its own event, holding the same listeners.
        protected override void OnCloned() { onClick = new ButtonClickedEvent(onClick); }

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners;

            public ButtonClickedEvent() { listeners = new List<Action>(); }
            internal ButtonClickedEvent(ButtonClickedEvent from) { listeners = new List<Action>(from.listeners); }

            public void AddListener(Action call) => listeners.Add(call);

            public void RemoveAllListeners() => listeners.Clear();

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray()) call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

// Named by the scripts' using lines only.
namespace UnityEngine.Networking { public static class UnityWebRequest { } }
namespace UnityEngine.SceneManagement { public static class SceneManager { } }
