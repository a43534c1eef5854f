/*
 * Extension methods that attach and detach callbacks for one EventTriggerType on a component's
 * EventTrigger. AddListener adds an EventTrigger to the component's GameObject when none exists,
 * then appends the action to the callback of the entry for that event type, registering a new
 * entry when none matches. RemoveListener does nothing when there is no trigger or no matching
 * entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Zalrevik {
    public static class ComponentEventExtensions {

        /// <summary>
        /// 为组件添加指定类型的事件监听
        /// </summary>
        /// <param name="component"></param>
        /// <param name="eventTriggerType"></param>
        /// <param name="action"></param>
        public static void AddListener(this Component component, EventTriggerType eventTriggerType, UnityAction<BaseEventData> action) {

            EventTrigger eventTrigger = component.GetComponent<EventTrigger>();
            if (null == eventTrigger) eventTrigger = component.gameObject.AddComponent<EventTrigger>();

            List<EventTrigger.Entry> triggers = eventTrigger.triggers;
            if (null == triggers) triggers = new List<EventTrigger.Entry>();

            EventTrigger.Entry entry = new EventTrigger.Entry();
            bool existsEntry = false;
            // The loop does not break, so when several entries share the event type the last of
            // them receives the action.
            for (int i = 0; i < triggers.Count; i++) {
                if (triggers[i].eventID == eventTriggerType) {
                    entry = triggers[i];
                    existsEntry = true;
                }
            }
            entry.callback.AddListener(action);
            // Only a newly created entry is added to the trigger; an existing entry already lives
            // in the triggers list and is changed in place.
            if (!existsEntry) {
                eventTrigger.triggers.Add(entry);
            }
        }


        /// <summary>
        /// 移除事件，需要和添加的事件相同，比如使用了lambda表达式，那么移除的时候就无法移除了
        /// </summary>
        /// <param name="component"></param>
        /// <param name="eventTriggerType"></param>
        /// <param name="action"></param>
        public static void RemoveListener(this Component component, EventTriggerType eventTriggerType, UnityAction<BaseEventData> action) {
            EventTrigger eventTrigger = component.GetComponent<EventTrigger>();
            if (null == eventTrigger) return;
            List<EventTrigger.Entry> triggers = eventTrigger.triggers;
            if (null == triggers) return;

            EventTrigger.Entry entry = null;
            // Stops at the first entry with the event type. The action must be the same delegate
            // that was added: a lambda written again elsewhere will not match.
            for (int i = 0; i < triggers.Count; i++) {
                if (triggers[i].eventID == eventTriggerType) {
                    entry = triggers[i];
                    break;
                }
            }
            if(entry != null)
                entry.callback.RemoveListener(action);
        }
    }

}
