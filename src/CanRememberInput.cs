/*
 * Reads one float from a slot of the bot's memory as an input, closing the loop with
 * RememberOutput, which writes scores into the same memory.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class CanRememberInput : InputNeuron {
    
    public int memoryLocation;

	public CanRememberInput(string id) : base(id) { }

    public override void Evaluate () {

        _lastValue = bot.memory.GetFloat(this.memoryLocation);
        
    }

    public override NNetData.NeuronData ToData() {
        NNetData.NeuronData neuronData = base.ToData ();
        neuronData.Set ("memoryLocation", memoryLocation.ToString ());
        return neuronData;
    }

    public override void ParseData (NNetData.NeuronData neuronData) {
        base.ParseData (neuronData);
        memoryLocation = int.Parse(neuronData.Get("memoryLocation"));
    }

	public override void PopulateRandom () {
        base.PopulateRandom();
        // Picks a slot from 0 to 6, the same range RememberOutput uses.
        memoryLocation = UnityEngine.Random.Range (0, 7);
    }
}
