/*
 * Drives the bot along its facing by setting the body's velocity from the score; the speed is
 * randomized and saved in the neuron data.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class MoveOutput : OutputNeuron {

	public float speed = 2;

	public MoveOutput(string id) : base(id) { }

	public override void Execute (float score) {

        if (bot.entity.rigidbody2D == null) {
            return;
        }

        float xSpeed = 0;
        // Binary mode is all or nothing: above 0.5 the bot moves at full speed, and otherwise it
        // halts.
        if(CTBrainMaker.STATIC_brainMakerConfigData.useBinaryNeuronOutput) {
            if(score > 0.5f) {
                xSpeed = speed;
            }
            else {
                xSpeed = 0;
            }
        }
        else {
            // The score is turned into -1 to 1 first: with speed 2, a score of 0.5 gives 0, a
            // score of 1 gives 2 and a score of 0 gives -2.
            xSpeed = speed * ((score * 2) - 1);
        }

        float ySpeed = 0;

        Vector2 speedVel = new Vector2(xSpeed, ySpeed);
        // Velocity is replaced, not added to, so each call overrides any earlier velocity.
        bot.entity.rigidbody2D.velocity = speedVel.Rotate( bot.entity.rigidbody2D.rotation);
    }

    public override NNetData.NeuronData ToData() {
        NNetData.NeuronData neuronData = base.ToData ();
        neuronData.Set ("speed", speed.ToString ());
        return neuronData;
    }

    public override void ParseData (NNetData.NeuronData neuronData) {
        base.ParseData (neuronData);
        string speedStr = neuronData.Get("speed");
        speed = float.Parse(speedStr);
    }

    public override void PopulateRandom () {
        base.PopulateRandom();
        // The integer range 1 to 5 times 0.3 gives speeds from 0.3 to 1.5.
        speed = UnityEngine.Random.Range (1, 6) * 0.3f;
    }
	
}
