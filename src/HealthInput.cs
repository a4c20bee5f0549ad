/*
 * Feeds the bot's health into the network, scaled so that 0 health gives -1 and 100 gives 1.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class HealthInput : InputNeuron {

		public HealthInput(string id) : base(id) { }

		public override void Evaluate () {

            // Without a body, the previous value is kept.
            if (bot.entity.rigidbody2D == null) {
                return;
            }

            _lastValue = bot.entity.health / 100f * 2 - 1;
            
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
