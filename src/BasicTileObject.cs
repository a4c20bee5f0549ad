/*
 * Abstract base for tiles, which must handle an entity entering and staying on them.
 */
using UnityEngine;

public abstract class BasicTileObject : MonoBehaviour {

	public abstract void EntityEnter(WorldEvent worldEvent);
	public abstract void EntityStay(WorldEvent worldEvent);
}
