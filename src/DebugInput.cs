/*
 * Emits a fixed score, 1 unless a subclass changes it, as its input value and writes that score
 * into its neuron data.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class DebugInput : InputNeuron {

    protected float score = 1;

		public DebugInput(string id) : base(id) { }

		public override void Evaluate () {
            _lastValue = score;
	}

        public override NNetData.NeuronData ToData() {
            NNetData.NeuronData neuronData = base.ToData ();
            neuronData.Set ("score", score.ToString ());
            return neuronData;
        }
}
