/*
 * Spins the bot by adding to its angular velocity, so turns accumulate across calls; the step size
 * rot is randomized and stored in the neuron data.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class TurnOutput : OutputNeuron {

	public float rot;
	public TurnOutput(string id) : base(id) { }

	public override void Execute (float score) {

        if (bot.entity.rigidbody2D == null) {
            return;
        }

        float rotateDirection = 0;
        // Binary mode keeps the magnitude but flips the sign at 0.5: a score of 0.8 turns by +0.8
        // and a score of 0.3 by -0.3.
        if(CTBrainMaker.STATIC_brainMakerConfigData.useBinaryNeuronOutput) {
            if(score > 0.5f) {
                rotateDirection = score;
            }
            else {
                rotateDirection = score * -1f;
            }
        }
        else {
            // Maps 0..1 onto -1..1, so a score of 0.5 means no turn.
            rotateDirection = score * 2 - 1;
        }

        if(rotateDirection == 0) {
            return;
        }

        bot.entity.rigidbody2D.angularVelocity += (rot * rotateDirection);
    }

    public override NNetData.NeuronData ToData() {
        NNetData.NeuronData neuronData = base.ToData ();
        neuronData.Set ("rot", rot.ToString ());
        return neuronData;
    }

    public override void ParseData (NNetData.NeuronData neuronData) {
        base.ParseData (neuronData);
        string rotStr = neuronData.Get("rot");
        rot = float.Parse(rotStr);
    }

    public override void PopulateRandom () {
        base.PopulateRandom();

        rot = 0;
        while(rot.Equals(0)) {
            // The integers -2 to 1 times pi/8, with 0 rejected, leave -pi/4, -pi/8 or pi/8.
            rot = UnityEngine.Random.Range (-2, 2) * Mathf.PI / 8;
        }
        
    }
}
