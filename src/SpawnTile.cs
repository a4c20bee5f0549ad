/*
 * Registers itself in the board manager's spawn tile list when Setup runs.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class SpawnTile : TileObject {

    public SpawnTile() {

	   }

    public override void Setup() {
        base.Setup();
        GameManager.instance.boardManager.spawnTiles.Add(this);
    }

    void Start () {
	}
}
