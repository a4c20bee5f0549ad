/*
 * Reports how loudly the bot heard noises of one pitch this tick by scanning its tick events; the
 * pitch persists in the neuron data.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class CanHearNoiseInput : InputNeuron {
    
    public int pitch;

		public CanHearNoiseInput(string id) : base(id) { }

		public override void Evaluate () {

            // -1 stands for silence, so a single noise of volume 0 still differs from hearing
            // nothing.
            _lastValue = -1;

            foreach (WorldEvent worldEvent in bot.tickEvents) {
                if(worldEvent.eventType == "NOISE_ENTER") {
                    // The cast relies on every NOISE_ENTER event being a WorldNoiseEvent.
                    WorldNoiseEvent worldNoiseEvent = (WorldNoiseEvent) worldEvent;
                    if(worldNoiseEvent.noiseObject.pitch == this.pitch) {
                        // The first match resets the sentinel to 0 before summing, so volumes 0.3
                        // and 0.5 yield 0.8 rather than -0.2.
                        if(_lastValue.Equals(-1)) {
                            _lastValue = 0;
                        }
                        _lastValue += worldNoiseEvent.noiseObject.volume;
                    }
                }
            }
	}

        public override NNetData.NeuronData ToData() {
            NNetData.NeuronData neuronData = base.ToData ();

            neuronData.Set ("pitch", pitch.ToString ());

            return neuronData;
        }

        public override void ParseData (NNetData.NeuronData neuronData) {
            base.ParseData (neuronData);
            pitch = int.Parse(neuronData.Get("pitch"));
        }

		public override void PopulateRandom () {
            base.PopulateRandom();
            pitch = UnityEngine.Random.Range (0, 7);
        }
}
