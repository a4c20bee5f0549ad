/*
 * A WorldEvent that also holds a NoiseObject; the constructor only forwards to the base.
 */
using UnityEngine;

public class WorldNoiseEvent : WorldEvent
{
    public NoiseObject noiseObject;
    public WorldNoiseEvent(string _eventType, EntityObject _self) : base(_eventType, _self)
    {
    }
}
