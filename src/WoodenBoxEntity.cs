/*
 * Pushable box that, when resting on a lava tile, snaps onto it, stops moving and cools the lava.
 */
using UnityEngine;
using UnityEngine.Events;


/**
* Blocking Entity IE - Can walk into
*/

public class WoodenBoxEntity : EntityObject {

	// Use this for initialization
	protected new void Start() {
		base.Start();
		onStayTile.AddListener( TriggerTileStayEvent );
	}


	protected void TriggerTileStayEvent( WorldEvent worldEvent ) {

		var lavaTile = worldEvent.tileObject.GetComponent<LavaTileObject>();
		if ( lavaTile ) {
			// The box acts only when its centre is within half a unit of the lava tile's centre.
			// It then turns kinematic and becomes a trigger so bodies stop colliding with it,
			// snaps to the tile and zeroes all motion.
			if ( ( ( Vector2 ) ( worldEvent.tileObject.transform.position - this.transform.position ) ).magnitude < 0.5 ) {
				rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
				boxCollider.isTrigger = true;
				rigidbody2D.MovePosition( worldEvent.tileObject.gameObject.transform.position );
				rigidbody2D.velocity = new Vector2( 0, 0 );
				rigidbody2D.angularVelocity = 0;
				rigidbody2D.MoveRotation( 0 );

				lavaTile.CoolOff();
			}
		}

	}

}
