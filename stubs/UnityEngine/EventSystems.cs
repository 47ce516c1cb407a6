// Stand-in for Unity's UnityEngine.EventSystems (EventTrigger, pointer event data, IPointerClickHandler):
// a click is delivered by calling IPointerClickHandler.OnPointerClick on the clicked components.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public enum EventTriggerType { PointerClick = 4 }

    /// <summary>
    /// Only clicks are handled; Unity's EventTrigger also handles other pointer events.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        [System.Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [System.Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            foreach (var entry in triggers.ToArray())
                if (entry.eventID == EventTriggerType.PointerClick) entry.callback.Invoke(eventData);
        }
    }
}
