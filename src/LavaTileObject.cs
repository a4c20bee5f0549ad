/*
 * Applies its damage value to an entity's health on entry, and again on each stay event while the
 * entity is within half a unit of the tile's center; CoolOff zeroes the damage and tints the tile
 * blue.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class LavaTileObject : TileObject {

	public int damage = -101;

    public LavaTileObject() {
		
	}

    public override void EntityEnter(WorldEvent worldEvent) {

		this.friction = 1;

        base.EntityEnter(worldEvent);

        worldEvent.self.ChangeHealth(damage);


    }

    public override void EntityStay(WorldEvent worldEvent) {
        base.EntityStay(worldEvent);

        if(((Vector2) (worldEvent.self.transform.position - this.transform.position)).magnitude < .5) {
            worldEvent.self.ChangeHealth(damage);
        }
    }


    public void CoolOff() {

        // Later enter and stay calls then pass 0 to ChangeHealth.
        damage = 0;

        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        sr.color = Color.blue;
    }

}
