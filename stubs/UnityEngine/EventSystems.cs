// Stand-in for UnityEngine.EventSystems (pointer handler interfaces; the host plays the event system).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        public static bool pointerOverUI;
        static EventSystem cur;

        public static EventSystem current
        {
            // Creates one when unset; Unity returns null.
            get { if (cur == null) cur = new GameObject("EventSystem").AddComponent<EventSystem>(); return cur; }
            set { cur = value; }
        }

        /// <summary>
        /// Returns the host-set flag; Unity raycasts against UI.
        /// </summary>
        public bool IsPointerOverGameObject() { return pointerOverUI; }
    }

    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
}
