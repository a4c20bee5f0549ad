/*
 * A neuron gene of a bot's net. Hidden and output neurons take the weighted sum of their enabled
 * links through a sigmoid; input neurons set their value from the bot's senses. The origen fields
 * tell which net, generation and species the gene was born in. ToData and ParseData carry the
 * neuron's class name, values and links, so a net is rebuilt with the same neuron classes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseNeuron
{
    public string id;
    public int innovationNumber;
    public List<NeuronDep> dependencies = new List<NeuronDep>();
    public BotController bot;
    public bool debug;

    public string origenNNetId;
    public int origenGen;
    public string origenSpecies;

    protected float _lastValue;

    public BaseNeuron(string _id)
    {
        id = _id;
    }

    public abstract string _base_type { get; }

    public float lastValue
    {
        get { return _lastValue; }
    }

    /// <summary>
    /// Sets the value to the sigmoid of the weighted sum of the enabled links. A link from a
    /// neuron not yet evaluated this tick reads its value from the tick before.
    /// </summary>
    public float Activate()
    {
        float sum = 0;
        foreach (NeuronDep neuronDep in dependencies)
        {
            if (neuronDep.enabled)
            {
                sum += neuronDep.depNeuron.lastValue * neuronDep.weight;
            }
        }

        _lastValue = 1 / (1 + Mathf.Exp(-sum));
        return _lastValue;
    }

    public virtual NNetData.NeuronData ToData()
    {
        NNetData.NeuronData neuronData = new NNetData.NeuronData(GetType().Name);
        neuronData.Set("id", id);
        neuronData.Set("innovationNumber", innovationNumber.ToString());
        neuronData.Set("origenNNetId", origenNNetId);
        neuronData.Set("origenGen", origenGen.ToString());
        neuronData.Set("origenSpecies", origenSpecies);
        foreach (NeuronDep neuronDep in dependencies)
        {
            neuronData.dependencies.Add(new NNetData.NeuronDepData(neuronDep));
        }
        return neuronData;
    }

    /// <summary>
    /// Reads the neuron's own values; its links are joined by the brain maker once every neuron
    /// of the net exists.
    /// </summary>
    public virtual void ParseData(NNetData.NeuronData neuronData)
    {
        innovationNumber = int.Parse(neuronData.Get("innovationNumber"));
        origenNNetId = neuronData.Get("origenNNetId");
        origenGen = int.Parse(neuronData.Get("origenGen"));
        origenSpecies = neuronData.Get("origenSpecies");
    }

    public virtual void PopulateRandom()
    {
    }

    /// <summary>
    /// A new neuron of the class the data names, with its values but without its links.
    /// </summary>
    public static BaseNeuron FromData(NNetData.NeuronData neuronData)
    {
        BaseNeuron neuron = (BaseNeuron)Activator.CreateInstance(Type.GetType(neuronData.type), neuronData.Get("id"));
        neuron.ParseData(neuronData);
        return neuron;
    }

    public override string ToString()
    {
        return GetType().Name + " " + id;
    }
}
