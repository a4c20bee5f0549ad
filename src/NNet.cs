/*
 * A bot's net: every neuron by id, and the same neurons sorted into inputs, outputs and hidden
 * layers (in layer order), which is the order a tick evaluates them in.
 */
using System.Collections.Generic;

public class NNet
{
    public string id;
    public int generation;
    public IDictionary<string, BaseNeuron> neurons = new Dictionary<string, BaseNeuron>();
    public IDictionary<string, InputNeuron> inputNeurons = new Dictionary<string, InputNeuron>();
    public IDictionary<string, OutputNeuron> outputNeurons = new Dictionary<string, OutputNeuron>();
    public IDictionary<int, IDictionary<string, HiddenNeuron>> hiddenNeuronLayers = new SortedDictionary<int, IDictionary<string, HiddenNeuron>>();

    public void AddNeuron(BaseNeuron neuron)
    {
        neurons.Add(neuron.id, neuron);
        switch (neuron._base_type)
        {
            case "input":
                inputNeurons.Add(neuron.id, (InputNeuron)neuron);
                break;
            case "output":
                outputNeurons.Add(neuron.id, (OutputNeuron)neuron);
                break;
            case "hidden":
                HiddenNeuron hiddenNeuron = (HiddenNeuron)neuron;
                if (!hiddenNeuronLayers.ContainsKey(hiddenNeuron.layer))
                {
                    hiddenNeuronLayers.Add(hiddenNeuron.layer, new Dictionary<string, HiddenNeuron>());
                }
                hiddenNeuronLayers[hiddenNeuron.layer].Add(neuron.id, hiddenNeuron);
                break;
        }
    }

    public void Clear()
    {
        neurons.Clear();
        inputNeurons.Clear();
        outputNeurons.Clear();
        hiddenNeuronLayers.Clear();
    }

    /// <summary>
    /// Every link of the net, each from the neuron that holds it.
    /// </summary>
    public List<NeuronDep> GetNeuronDeps()
    {
        List<NeuronDep> neuronDeps = new List<NeuronDep>();
        foreach (BaseNeuron neuron in neurons.Values)
        {
            neuronDeps.AddRange(neuron.dependencies);
        }
        return neuronDeps;
    }

    public NNetData GetSerializer()
    {
        NNetData nNetData = new NNetData();
        nNetData.id = id;
        nNetData.generation = generation;
        foreach (BaseNeuron neuron in neurons.Values)
        {
            nNetData.neurons.Add(neuron.ToData());
        }
        return nNetData;
    }
}
