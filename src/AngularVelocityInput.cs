/*
 * Feeds the bot's spin rate to the network as one input; serialization and random setup only defer
 * to the base neuron.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class AngularVelocityInput : InputNeuron {
    public AngularVelocityInput(string id) : base(id) { }

    public override void Evaluate () {

        // Without a body, the previous value is left as it was.
        if (bot.entity.rigidbody2D == null) {
            return;
        }

        // In degrees per second, 0 gives -1, 180 gives 0 and 360 gives 1.
        _lastValue = bot.entity.rigidbody2D.angularVelocity / 360 * 2 - 1;
        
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
