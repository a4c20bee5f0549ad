/*
 * When a living Player enters, logs its id and opens the bot detail menu for that player's bot.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class WaypointTile : TileObject {

    public WaypointTile() {

	   }

    void Start () {
	}


    public override void EntityEnter(WorldEvent worldEvent) {
        base.EntityEnter(worldEvent);

            // Non-players and dead players are ignored.
            if(typeof(Player).IsAssignableFrom(worldEvent.self.GetType()) == false) {
                return;
            }

            Player player = (Player) worldEvent.self;

            if(player.isAlive() == false) {
                return;
            }

            Debug.Log("!!!!!!!MADE IT TO WAYPOINT END!!!!! " + player.id);
            GameManager.instance.menuManager.ShowBotDetail(player.bot);

    }

}
