/*
 * Reacts to entities entering an exit tile and ignores anything that is not a living Player.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class ExitTile : TileObject {

    public ExitTile() {

    }

    public override void EntityEnter(WorldEvent worldEvent) {
        base.EntityEnter(worldEvent);


            // IsAssignableFrom also accepts subclasses of Player.
            if(typeof(Player).IsAssignableFrom(worldEvent.self.GetType()) == false) {
                return;
            }

            Player player = (Player) worldEvent.self;

            if(player.isAlive() == false) {
                return;
            }

    }

}
