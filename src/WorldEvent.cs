/*
 * Something that happened in an entity's world: a tile entered or stayed on, another entity
 * touched, a health change, a death or a noise heard. Entities raise these to their listeners,
 * and a bot keeps those of its body for one tick so its inputs and fitness rules can read them.
 */
using UnityEngine;

public class WorldEvent : TickEvent
{
    public EntityObject self;
    public TileObject tileObject;
    public EntityObject entityObject;
    public Collider2D colider2d;
    public Collision2D collision2D;
    public float value;

    public WorldEvent(string _eventType, EntityObject _self) : base(_eventType)
    {
        self = _self;
    }
}
