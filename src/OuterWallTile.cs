/*
 * A wall tile that keeps the base tile's enter and stay behavior and carries a bounce factor
 * field.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class OuterWallTile : TileObject {

	public float bounceFactor = -1;

    public OuterWallTile() {

	   
	}

    public override void EntityEnter(WorldEvent worldEvent) {
        base.EntityEnter(worldEvent);
    }

    public override void EntityStay(WorldEvent worldEvent)
    {
        base.EntityStay(worldEvent);
    }

}
