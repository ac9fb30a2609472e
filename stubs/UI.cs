// Stand-in for the Unity engine: UI graphics, the event system's hit tests, and UnityEvent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class InputField : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() { current = this; }

        void OnDisable()
        {
            if (current == this) current = null;
        }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        /// <summary>Whether a raycast target is under the mouse (-1) or under the touch with that finger id.</summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            Vector2 position = pointerId < 0 ? (Vector2)Input.mousePosition
                : Enumerable.Range(0, Input.touchCount).Select(Input.GetTouch).FirstOrDefault(t => t.fingerId == pointerId).position;
            var results = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = position }, results);
            return results.Count > 0;
        }

        /// <summary>The active raycast-target graphics under the point, the one drawn last first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // Tests each active graphic's rectangle directly, with no Canvas, GraphicRaycaster or
            // CanvasGroup involved. Unity's RaycastAll asks the registered raycasters instead, so
            // there a graphic with no GraphicRaycaster above it is never hit.
            foreach (var graphic in FindObjectsOfType<UI.Graphic>().Reverse())
                if (graphic.enabled && graphic.raycastTarget && ((RectTransform)graphic.transform).Contains(eventData.position))
                    raycastResults.Add(new RaycastResult { gameObject = graphic.gameObject });
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (var call in listeners.ToList()) call();
        }
    }
}
