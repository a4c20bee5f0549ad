/*
 * Base behaviour for every moving thing in the world: it tracks health, runs attached tickables
 * each frame, and turns Unity 2D trigger and collision callbacks into WorldEvent objects. On tile
 * contact it sets drag from the tile's friction, then fires the enter and world event listeners
 * that fitness collectors watch. Start spawns a shadow under the board holder, so GameManager's
 * prefab and board managers must already exist. Subclasses add their listeners and change health
 * through ChangeHealth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public abstract class EntityObject : MonoBehaviour, ICTGameObject {
	public LayerMask blockingLayer;
	public string id;
	public BoxCollider2D boxCollider;
	public Rigidbody2D rigidbody2D;

	public bool hasBeenDestroyed;
	public Vector2 velosity = new Vector2 (0, 0);
	public int health = 100;

	/**
	 * These are watched by the gene score infomation collectors. 
	 * They are immutable events, and can only be added & not overridden. 
	 */
	public class WorldEventListener : UnityEvent<WorldEvent> { }
	/// <summary>
	/// Subclasses and fitness code add listeners to these; hasBeenDestroyed keeps onDestroy from
	/// firing more than once per entity.
	/// </summary>
	public WorldEventListener onHealthChange = new WorldEventListener ();
	public WorldEventListener onEnterTile = new WorldEventListener ();
	public WorldEventListener onLeaveTile = new WorldEventListener ();
	public WorldEventListener onStayTile = new WorldEventListener ();
	public WorldEventListener onTouchEntity = new WorldEventListener ();
	public WorldEventListener onDestroy = new WorldEventListener ();
	public WorldEventListener onWorldEvent = new WorldEventListener ();

	// TickableData
	protected IList<ITickable> tickables = new List<ITickable> ();

	public string _object_base_type {
		get {
			return "entity";
		}
	}


	/**
	 * INIT
	 */
	protected void Start () {
		boxCollider = GetComponent<BoxCollider2D> ();
		rigidbody2D = GetComponent<Rigidbody2D> ();

		var shadowObject = GameManager.instance.prefabManager.shadowObject;

		var shadowGameObject = Instantiate( shadowObject, transform.position, Quaternion.identity );
		var shadowObjectCript = shadowGameObject.GetComponent<ShadowObject>();


		// The shadow is created at the entity's position, parented under the board holder with
		// worldPositionStays false, then attached to this entity.
		shadowObjectCript.transform.SetParent( GameManager.instance.boardManager.boardHolder, false );

		shadowObjectCript.Attach( this );
		
	}

	public void AttachTickable( ITickable tickable ) {
		this.tickables.Add( tickable );
	}

	/**
	 * Helper function to ensure we can trigger actions for lower or higher health.
	 */
	public void ChangeHealth( int change ) {
		// Health is clamped at zero, and reaching zero returns without a HEALTH_CHANGE event.
		// Example: health 5 with change -7 gives -2, which is clamped to 0 and fires I_DIED once.
		health += change;

		// reset everything. health can never go below 0
		WorldEvent worldEvent = null;
		if ( health <= 0 ) {
			health = 0;
			if ( !hasBeenDestroyed ) {
				worldEvent = new WorldEvent( "I_DIED", this );

				// Invoke the "Destory", which will be triggered by what ever isA entity
				onDestroy.Invoke( worldEvent );
			}

			hasBeenDestroyed = true;
			
			return;
		}

		// The event value carries only the direction: +1 for a gain and -1 otherwise, so a change
		// of 0 also reports -1.
		worldEvent = new WorldEvent( "HEALTH_CHANGE", this );
		if ( change > 0 ) {
			worldEvent.value = 1;
		} else {
			worldEvent.value = -1;
		}
		onHealthChange.Invoke( worldEvent );

	}

	/**
	 * Trigger when you walk into
	 */
	protected virtual void OnTriggerEnter2D( Collider2D colider2d ) {
		
		var tile = colider2d.gameObject.GetComponent<TileObject>();
		if ( tile ) {

			// Drag follows the friction of the tile most recently entered, which sets how far the
			// body slides.
			rigidbody2D.drag = tile.friction;
			rigidbody2D.angularDrag = tile.friction;
			WorldEvent worldEvent = new WorldEvent( "TILE_ENTER", this );
			worldEvent.tileObject = tile;
			worldEvent.colider2d = colider2d;
			// The tile reacts before any listener runs, so fitness rules see the event after the
			// tile's own effect.
			worldEvent.tileObject.EntityEnter( worldEvent );
			onEnterTile.Invoke( worldEvent );
			onWorldEvent.Invoke( worldEvent );


			return;
		}
	}

	void OnTriggerStay2D( Collider2D colider2d ) {
		var tile = colider2d.gameObject.GetComponent<TileObject>();
		if ( tile ) {
			WorldEvent worldEvent = new WorldEvent( "TILE_STAY", this );
			worldEvent.tileObject = tile;
			worldEvent.colider2d = colider2d;
			// Stay contacts are passed to the tile, then to the stay listeners.
			worldEvent.tileObject.EntityStay( worldEvent );
			onStayTile.Invoke( worldEvent );
		}
	}

	void OnCollisionEnter2D( Collision2D collision2D ) {
		var entity = collision2D.gameObject.GetComponent<EntityObject>();
		if ( entity ) {
			WorldEvent worldEvent = new WorldEvent( "ENTITY_ENTER", this );
			worldEvent.entityObject = entity;
			onTouchEntity.Invoke( worldEvent );
			onWorldEvent.Invoke( worldEvent );
		}

		var tile = collision2D.gameObject.GetComponent<TileObject>();
		if ( tile ) {

			// A solid tile collision sets drag and fires the enter listeners, but does not call
			// the tile's EntityEnter.
			rigidbody2D.drag = tile.friction;
			rigidbody2D.angularDrag = tile.friction;
			WorldEvent worldEvent = new WorldEvent( "TILE_ENTER", this );
			worldEvent.collision2D = collision2D;
			worldEvent.tileObject = tile;
			onEnterTile.Invoke( worldEvent );
			onWorldEvent.Invoke( worldEvent );
			return;
		}
	}

	public bool isAlive() {
		if ( health <= 0 )
			return false;

		return true;
	}

	/**
	 * How to handle updated for everything 
	 */
	public virtual void Update() {
		// Simulation
		foreach ( var tickable in new List<ITickable>( tickables ) ) {
			// The loop runs over a copy, so ended tickables can be removed mid-loop without
			// breaking the enumeration. A tickable added during a Tick waits until the next frame.
			tickable.Tick();

			if ( tickable.HasEnded() ) {
				tickables.Remove( tickable );
			}
		}

	}

	/**
	 * Base functions
	 */
	public virtual TrainingRoomData.EntityData ToEntityData() {
		// The saved type is the object name without Unity's (Clone) suffix, so "Crate(Clone)" is
		// saved as "Crate".
		string entityType = GetRealType();
		var entityData = new TrainingRoomData.EntityData( transform.position.x, transform.position.y, entityType );
		return entityData;
	}

	public string GetRealType() {
		string type = this.name;
		if ( type.Contains( "(Clone)" ) )
			type = type.Replace( "(Clone)", string.Empty );
		return type;
	}
}
