/*
 * Makes a noise of its pitch at the bot when its score passes 0.5, at most once a second, so that
 * the ears (CanHearNoiseInput) of bots nearby have something to hear. The pitch persists in the
 * neuron data.
 */
using UnityEngine;

public class NoiseOutput : OutputNeuron {

    public int pitch;
    protected float lastNoiseSeconds = -1;

    public NoiseOutput(string id) : base(id) { }

    public override void Execute (float score) {

        if (bot.entity.rigidbody2D == null || score <= 0.5f) {
            return;
        }

        if (lastNoiseSeconds >= 0 && bot.ageSeconds - lastNoiseSeconds < 1) {
            return;
        }
        lastNoiseSeconds = bot.ageSeconds;

        GameObject noiseGameObject = Object.Instantiate(GameManager.instance.prefabManager.noiseObject, bot.entity.transform.position, Quaternion.identity);
        noiseGameObject.SetActive(true);
        noiseGameObject.GetComponent<NoiseObject>().pitch = pitch;
        noiseGameObject.transform.SetParent(GameManager.instance.boardManager.boardHolder);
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
        // The same pitches, 0 to 6, that the ears listen for.
        pitch = UnityEngine.Random.Range (0, 7);
    }
}
