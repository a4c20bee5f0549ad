/*
 * Halts the bot by zeroing its linear velocity whenever it is executed, ignoring the score; spin
 * and rotation are left unchanged, and it has no data of its own.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class StopOutput : OutputNeuron {

	public StopOutput(string id) : base(id) { }

	public override void Execute (float score) {

        // Bots without a body are skipped.
        if (bot.entity.rigidbody2D == null) {
            return;
        }

        Vector2 speedVel = new Vector2(0, 0);
        bot.entity.rigidbody2D.velocity = speedVel;
    }

    public override NNetData.NeuronData ToData() {
        NNetData.NeuronData neuronData = base.ToData ();
        return neuronData;
    }

    public override void ParseData (NNetData.NeuronData neuronData) {
        base.ParseData (neuronData);
    }

	public override void PopulateRandom () {
        base.PopulateRandom();
    }
}
