// Stand-in for Unity's UnityEngine.EventSystems event data (plain C# replacement, not Unity).
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }

        /// <summary>Overlay canvases need no camera.</summary>
        public Camera pressEventCamera
        {
            get { return null; }
        }
    }
}
