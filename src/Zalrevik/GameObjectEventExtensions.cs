/*
 * Extension methods that attach and detach callbacks for one EventTriggerType on a GameObject's
 * EventTrigger, adding the trigger component when missing. AddListener appends the action to the
 * callback of the entry for that event type, registering a new entry when none matches.
 * RemoveListener does nothing when there is no trigger or no matching entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Zalrevik {
    public static class GameObjectEventExtensions {

        public static void AddListener(this GameObject go, EventTriggerType eventTriggerType, UnityAction<BaseEventData> action) {

            EventTrigger eventTrigger = go.GetComponent<EventTrigger>();
            if (null == eventTrigger) eventTrigger = go.AddComponent<EventTrigger>();

            List<EventTrigger.Entry> triggers = eventTrigger.triggers;
            if (null == triggers) triggers = new List<EventTrigger.Entry>();

            EventTrigger.Entry entry = new EventTrigger.Entry();
            bool existsEntry = false;
            // Without a break, the last of several entries with the same event type receives the
            // action.
            for (int i = 0; i < triggers.Count; i++) {
                if (triggers[i].eventID == eventTriggerType) {
                    entry = triggers[i];
                    existsEntry = true;
                }
            }
            entry.callback.AddListener(action);
            if (!existsEntry) {
                eventTrigger.triggers.Add(entry);
            }
        }


        public static void RemoveListener(this GameObject go, EventTriggerType eventTriggerType,
                                          UnityAction<BaseEventData> action) {
            EventTrigger eventTrigger = go.GetComponent<EventTrigger>();
            if (null == eventTrigger) return;
            List<EventTrigger.Entry> triggers = eventTrigger.triggers;
            if (null == triggers) return;

            EventTrigger.Entry entry = null;
            // Removal looks only at the first entry with the event type and needs the same
            // delegate instance that was added.
            for (int i = 0; i < triggers.Count; i++) {
                if (triggers[i].eventID == eventTriggerType) {
                    entry = triggers[i];
                    break;
                }
            }
            if (entry != null)
                entry.callback.RemoveListener(action);
        }
    }

}
