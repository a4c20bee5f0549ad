/*
 * Feeds the bot's linear speed into the network as the velocity magnitude, unscaled and never
 * negative; data and random setup defer to the base neuron.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class VelocityInput : InputNeuron {

		public VelocityInput(string id) : base(id) { }

		public override void Evaluate () {

            // Without a body, the previous value is kept.
            if (bot.entity.rigidbody2D == null) {
                return;
            }

            _lastValue = bot.entity.rigidbody2D.velocity.magnitude;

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
