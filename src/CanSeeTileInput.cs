/*
 * Acts as an eye: it samples tile positions along a ray at eyeAngle from the bot's heading and
 * reports whether, and how near, a tile of the chosen type lies there. The sight parameters are
 * saved in and read from the neuron data, and PopulateRandom only chooses the tile type from the
 * prefab list. When the bot is being followed, the sampled ray is drawn through the debug manager.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class CanSeeTileInput : InputNeuron {

    public string tileClass;
    public float eyeAngle;
    public int startDistance = 1;
    public int endDistance = 4;


    public CanSeeTileInput(string id) : base(id) { }

	public override void Evaluate () {

        // -1 means not seen; it also serves as the flag that stops sampling after the first hit.
        _lastValue = -1;

        if (bot.entity.rigidbody2D == null) {
            return;
        }

        if(debug) {
            GameManager.instance.debugManager.Reset();
        }

        Vector2 startPos = bot.entity.transform.position;
        Vector2 endPos = new Vector2();
        Vector2 lastStepPos = new Vector2();

        //TRY to see if a tile is there
        for (int i = startDistance; i < endDistance; i++) {
            // With the defaults 1 and 4 the steps are 1, 2 and 3 units; once a match sets the
            // value, later steps are skipped and lastStepPos stops advancing.
            if(_lastValue.Equals(-1)) {

                float totalRot = bot.entity.rigidbody2D.rotation + this.eyeAngle;

                Vector2 vector = new Vector2(i, 0);
                vector = vector.Rotate(totalRot);

                Vector2 endVector = startPos + vector;
                lastStepPos = endVector;

                // endPos keeps the first sample point, so the debug line runs from the nearest
                // step to the last checked one.
                if(endPos.x.Equals(0) && endPos.y.Equals(0)) {
                    endPos = endVector;
                }

                // Rounding snaps the sample point to the nearest tile cell.
                TileObject newTile = GameManager.instance.boardManager.GetTile((int) Mathf.Round(endVector.x), (int) Mathf.Round(endVector.y));

                if (newTile != null) {
                    string tileType = newTile.GetRealType();

                    if (tileType == this.tileClass) {
                        float currDistance = endDistance - i;
                        float totalDistance = endDistance - startDistance;

                        if(CTBrainMaker.STATIC_brainMakerConfigData.useBinaryNeuronInput) {
                            _lastValue = 1;
                        }
                        else {
                            // Nearer hits score higher: with the defaults, a hit at step 1 gives
                            // 3/3 = 1, step 2 gives 2/3 and step 3 gives 1/3.
                            _lastValue = currDistance / totalDistance;
                        }
                        
                        if(debug) {
                            GameManager.instance.debugManager.MarkDebugTile(newTile, Color.green);
                        }
                    }
                    else {
                        if(debug) {
                            GameManager.instance.debugManager.MarkDebugTile(newTile, Color.red);
                        }
                    }
                }
            }
        }

        if(bot.entity.isBeingFollowed) {

            // The line is drawn only for the followed bot, green if a match was found and red
            // otherwise, at quarter alpha.
            Color c = Color.red;
            if(!_lastValue.Equals(-1)) {
                c = Color.green;
            }

            c.a = 0.25f;

            GameManager.instance.debugManager.DrawDebug(endPos, lastStepPos, c);
        }

        
    }

    public override NNetData.NeuronData ToData() {
        NNetData.NeuronData neuronData = base.ToData ();
        neuronData.Set ("tileClass", tileClass);
        neuronData.Set ("eyeAngle", eyeAngle.ToString ());
        neuronData.Set ("startDistance", startDistance.ToString ());
        neuronData.Set ("endDistance", endDistance.ToString ());

        return neuronData;
    }

    public override void ParseData (NNetData.NeuronData neuronData) {
        base.ParseData (neuronData);
        tileClass = neuronData.Get("tileClass");
        eyeAngle = float.Parse(neuronData.Get ("eyeAngle"));
        startDistance = int.Parse(neuronData.Get("startDistance"));
        endDistance = int.Parse(neuronData.Get("endDistance"));
    }

    public override void PopulateRandom () {
        base.PopulateRandom();
        int randomTileIndex = UnityEngine.Random.Range (0, GameManager.instance.prefabManager.tiles.Length);
        TileObject randomTile = GameManager.instance.prefabManager.tiles [randomTileIndex].GetComponent<TileObject> ();
        // GetRealType strips "(Clone)" from board tiles, so comparing against the prefab name
        // matches placed instances.
        this.tileClass = randomTile.name;
    }
}
