/*
 * Stores the network score into a slot of the bot's memory, where CanRememberInput can read it
 * back on a later evaluation; the slot and a boolean value are serialized.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class RememberOutput : OutputNeuron {
    
    public int memoryLocation;
    protected bool value;
  
	public RememberOutput(string id) : base(id) { }

	public override void Execute (float score) {
           bot.memory.SetFloat(this.memoryLocation, score);
    }

     public override NNetData.NeuronData ToData() {
        NNetData.NeuronData neuronData = base.ToData ();
        neuronData.Set ("memoryLocation", memoryLocation.ToString ());
        neuronData.Set ("value", value.ToString ());
        return neuronData;
    }

    public override void ParseData (NNetData.NeuronData neuronData) {
        base.ParseData (neuronData);

        string memoryLocationStr = neuronData.Get("memoryLocation");
        memoryLocation = int.Parse(memoryLocationStr);

        string valueStr = neuronData.Get("value");
        value = bool.Parse(valueStr);
    }

    public override void PopulateRandom () {

        base.PopulateRandom();

        // Slot 0 to 6, matching the range CanRememberInput uses.
        memoryLocation = UnityEngine.Random.Range (0, 7);

        // The integer range yields 0 or 1, so each value is equally likely.
        if(UnityEngine.Random.Range(0, 2) > 0.5) {
            value = true;
        }
        else {
            value = false;
        }

    }
}
