/*
 * Outputs 1 while the bot stands on a tile whose type matches tileClass and 0 otherwise; the tile
 * type is chosen at random from the tile prefabs and saved in the neuron data.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class OnEnterTileInput : InputNeuron {

   public string tileClass;
   
	public OnEnterTileInput(string id) : base(id) { }

	public override void Evaluate () {

            _lastValue = 0;

            // The position is truncated, not rounded, so x 2.7 reads tile 2, unlike
            // CanSeeTileInput, which rounds to the nearest cell.
            Vector2 startPos = bot.entity.transform.position;

            //TRY to see if a tile is there
            TileObject newTile = GameManager.instance.boardManager.GetTile((int) startPos.x, (int) startPos.y);

            if (newTile != null) {
                // GetRealType drops "(Clone)", so instantiated tiles compare equal to the prefab
                // names that PopulateRandom picks.
                string tileType = newTile.GetRealType();
                if (tileType ==  this.tileClass) {
                    _lastValue = 1;
                }
            }
            
	}

        public override NNetData.NeuronData ToData() {
            NNetData.NeuronData neuronData = base.ToData ();
            neuronData.Set ("tileClass", tileClass);
            return neuronData;
        }

        public override void ParseData (NNetData.NeuronData neuronData) {
            base.ParseData (neuronData);
            tileClass = neuronData.Get("tileClass");
        }

		public override void PopulateRandom () {
            base.PopulateRandom();

            int randomTileIndex = UnityEngine.Random.Range (0, GameManager.instance.prefabManager.tiles.Length);
            TileObject randomTile = GameManager.instance.prefabManager.tiles [randomTileIndex].GetComponent<TileObject> ();
            this.tileClass = randomTile.name;
        }
}
