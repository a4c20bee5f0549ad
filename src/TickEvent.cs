/*
 * Carries a single event type string, set once through the constructor.
 */
using UnityEngine;

public class TickEvent
{
    public string eventType;

    public TickEvent(string _eventType)
    {
        eventType = _eventType;
    }
}
