/*
 * Supplies a constant input equal to a stored weight, which is randomized on creation and
 * round-tripped through the neuron data under the "weight" key.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class BiasInput : InputNeuron {

    public float weight;

    public BiasInput(string id) : base(id) { }

    public override void Evaluate () {

        _lastValue = weight;
        
    }

    public override NNetData.NeuronData ToData() {
        NNetData.NeuronData neuronData = base.ToData ();
        neuronData.Set ("weight", weight.ToString ());
        return neuronData;
    }

    public override void ParseData (NNetData.NeuronData neuronData) {
        base.ParseData (neuronData);
        weight = int.Parse(neuronData.Get("weight"));
    }

    public override void PopulateRandom () {
        base.PopulateRandom();
        // With integer arguments the upper bound is excluded, so the weight is a whole number from
        // -10 to 9.
        weight = UnityEngine.Random.Range (-10, 10);
    }
}
