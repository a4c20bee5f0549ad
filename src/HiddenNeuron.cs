/*
 * A neuron between the inputs and the outputs, born by splitting a link. Layers are evaluated in
 * order, so a neuron fed by a hidden neuron sits one layer after it.
 */
public class HiddenNeuron : BaseNeuron
{
    public int layer;

    public HiddenNeuron(string id) : base(id) { }

    public override string _base_type
    {
        get { return "hidden"; }
    }

    public override NNetData.NeuronData ToData()
    {
        NNetData.NeuronData neuronData = base.ToData();
        neuronData.Set("layer", layer.ToString());
        return neuronData;
    }

    public override void ParseData(NNetData.NeuronData neuronData)
    {
        base.ParseData(neuronData);
        layer = int.Parse(neuronData.Get("layer"));
    }
}
