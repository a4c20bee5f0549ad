/*
 * Indexes the tile and entity prefabs assigned in the inspector by their object names, so other
 * code can look them up by string. Init must run before GetTile or GetEntity is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using mattmc3.dotmore.Collections.Generic;

//We don't persist this as a prefab since we need an external way to quickly load slim objects by String name
public class PrefabManager : MonoBehaviour {

    public GameObject[] tiles;
    public GameObject[] entities;
    public GameObject lineImage;
    public GameObject noiseObject;
    public GameObject shadowObject;
    public GameObject scoreEventText;

    public IDictionary<string, GameObject> tileDict = new Dictionary<string, GameObject>();
    public IDictionary<string, GameObject> entityDict = new Dictionary<string, GameObject>();

    public void Init() {

      for(int i = 0; i < this.tiles.Length; i++) {
           // Dictionary.Add throws on a duplicate prefab name.
           tileDict.Add(tiles[i].name, tiles[i]);
      }

      for(int i = 0; i < this.entities.Length; i++) {
           entityDict.Add(entities[i].name, entities[i]);
      }

    }

    public GameObject GetEntity(string entityName) {
        // An unknown name throws KeyNotFoundException instead of returning null.
        return entityDict [entityName];
    }

    public GameObject GetTile(string tileName) {
        return tileDict [tileName];
    }

}
