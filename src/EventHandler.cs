/// <summary>
/// The callback signature for game events, receiving the caller's name and the event data.
/// </summary>
public delegate void EventHandler(string p_callerName, EventObject p_eventData);
