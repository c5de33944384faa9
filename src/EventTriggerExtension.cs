using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UGUI
{
    public static class EventTriggerExtension
    {
        /// <summary>
        /// Adds an entry that calls action on events of the type.
        /// </summary>
        public static void BindEvent(this EventTrigger trigger, EventTriggerType type, UnityAction<BaseEventData> action)
        {
            var entry = new EventTrigger.Entry();
            entry.eventID = type;
            entry.callback.AddListener(action);
            trigger.triggers.Add(entry);
        }
    }
}
