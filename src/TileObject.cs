/*
 * Base class for all board tiles: subclasses override Setup, EntityEnter and EntityStay to react
 * to entities. The base supplies friction, the type name used for matching and saving, and
 * conversion to tile data.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class TileObject : MonoBehaviour, ICTGameObject {

    BoxCollider2D boxCollider;

    //Higher the friction, the slower its moved through
    public float friction = 1;

    public TileObject() {

    }

    public virtual void Setup() {
		
	}

    void Start () {
        this.boxCollider = this.GetComponent<BoxCollider2D>();
	}

    void Update () {

    }


    public virtual void EntityEnter(WorldEvent worldEvent) {

    }

    //Continual event loop
    public virtual void EntityStay(WorldEvent worldEvent) {

    }


    protected void OnMouseDown()
    {
        switch(GameManager.instance.gameMode) {
            case GameManager.GameMode.TRAINING_ROOM_LEVEL_BUILDER:
            break;
            case GameManager.GameMode.TRAINING_ROOM_SIMULATION_RUN:
            break;
        }
    }

    public virtual TrainingRoomData.Tile ToTileData() {
      // The position is cast to int, which truncates any fraction, so x 3.9 is saved as 3.
      return new TrainingRoomData.Tile((int) this.transform.position.x, (int) this.transform.position.y, this.GetRealType());
    }

    public string GetRealType() {
      string realType = name;
      // Unity appends "(Clone)" to the names of instantiated objects; stripping it recovers the
      // prefab name used by PrefabManager lookups and by neuron tileClass values.
      if(realType.Contains("(Clone)")) {
        realType = realType.Replace("(Clone)", string.Empty);
      }

      return realType;
    }

    #region ICTGameObject
    public string _object_base_type {
      get {
        return "tile";
      }
    }
    #endregion

}
