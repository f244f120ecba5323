/*
 * Routes game events through one static multicast delegate. Listeners register and unregister
 * here, and each dispatch wraps an ID and a payload in a new EventObject. It then calls every
 * registered handler at once, passing the caller's name. With no listener registered, a dispatch
 * does nothing.
 */
using System;
using UnityEngine;

public delegate void EventHandler(string p_callerName, EventObject p_event);

public static class EventManager {
	
	private static event EventHandler OnExternalHandler;

	public static void DispatchTriggerEvent (string p_callerName, GameTriggerConstant p_eventID, object p_eventData) {

		EventObject new_triggerEvent = new EventObject();
		new_triggerEvent.ID = p_eventID;
		new_triggerEvent.data = p_eventData;
		if (OnExternalHandler != null)
			OnExternalHandler(p_callerName, new_triggerEvent);
	}

	public static void DispatchTriggerEvent (string p_callerName, GameTriggerConstant p_eventID) {

		EventObject new_triggerEvent = new EventObject();
		new_triggerEvent.ID = p_eventID;
		// This overload sets data to an empty string, not null, so listeners reading data get a
		// string here.
		new_triggerEvent.data = string.Empty;
		if (OnExternalHandler != null)
			OnExternalHandler(p_callerName, new_triggerEvent);
	}

	public static void AddTriggerListener(EventHandler p_function) {
		OnExternalHandler += p_function;
	}

	public static void RemoveTriggerListener(EventHandler p_function) {
		OnExternalHandler -= p_function;
	}
}

public class EventObject {
	
	public GameTriggerConstant ID { get; set; }
	public object data { get; set; }
}
