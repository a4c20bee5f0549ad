/*
 * Breeds bots' nets. Populate lines up the genes (neurons and links) of every parent by
 * innovation number and notes which parents carry each; a gene is included when every parent
 * carries it or the best scoring parent does. GenerateNNet builds a child net of the included
 * genes, a link only where both of its neurons are included.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BreedAction
{
    public IDictionary<int, ParentHolder> parentBots = new Dictionary<int, ParentHolder>();
    public IDictionary<int, GenomeHolder> innovationGenomes = new SortedDictionary<int, GenomeHolder>();

    public class ParentHolder
    {
        public int parentIndex;
        public BotController botController;
    }

    /// <summary>
    /// One gene: a neuron, or a link (neuronDep) with the neuron that holds it.
    /// </summary>
    public class GenomeHolder
    {
        public int innovationNumber;
        public BaseNeuron neuron;
        public NeuronDep neuronDep;
        public List<int> parentIndexs = new List<int>();
        public bool included;
    }

    public void AddParent(BotController botController)
    {
        ParentHolder parentHolder = new ParentHolder();
        parentHolder.parentIndex = parentBots.Count;
        parentHolder.botController = botController;
        parentBots.Add(parentHolder.parentIndex, parentHolder);
    }

    public void Populate()
    {
        innovationGenomes.Clear();
        foreach (ParentHolder parentHolder in parentBots.Values)
        {
            foreach (BaseNeuron neuron in parentHolder.botController.nNet.neurons.Values)
            {
                AddGenome(neuron.innovationNumber, neuron, null, parentHolder);
                foreach (NeuronDep neuronDep in neuron.dependencies)
                {
                    AddGenome(neuronDep.innovationNumber, neuron, neuronDep, parentHolder);
                }
            }
        }

        ParentHolder bestParent = parentBots.Values.OrderByDescending(p => p.botController.botFitnessController.cumulativeScore).First();
        foreach (GenomeHolder genomeHolder in innovationGenomes.Values)
        {
            genomeHolder.included = genomeHolder.parentIndexs.Count == parentBots.Count || genomeHolder.parentIndexs.Contains(bestParent.parentIndex);
        }
    }

    /// <summary>
    /// A gene that several parents carry takes the copy (its values and weight) of one of them
    /// at random.
    /// </summary>
    protected void AddGenome(int innovationNumber, BaseNeuron neuron, NeuronDep neuronDep, ParentHolder parentHolder)
    {
        GenomeHolder genomeHolder;
        if (!innovationGenomes.TryGetValue(innovationNumber, out genomeHolder))
        {
            genomeHolder = new GenomeHolder();
            genomeHolder.innovationNumber = innovationNumber;
            innovationGenomes.Add(innovationNumber, genomeHolder);
        }

        if (genomeHolder.parentIndexs.Count == 0 || Random.Range(0, 2) == 0)
        {
            genomeHolder.neuron = neuron;
            genomeHolder.neuronDep = neuronDep;
        }
        genomeHolder.parentIndexs.Add(parentHolder.parentIndex);
    }

    public NNet GenerateNNet()
    {
        NNet nNet = new NNet();
        nNet.generation = parentBots.Values.Max(p => p.botController.nNet.generation) + 1;
        foreach (GenomeHolder genomeHolder in innovationGenomes.Values)
        {
            if (genomeHolder.included && genomeHolder.neuronDep == null)
            {
                nNet.AddNeuron(BaseNeuron.FromData(genomeHolder.neuron.ToData()));
            }
        }

        foreach (GenomeHolder genomeHolder in innovationGenomes.Values)
        {
            NeuronDep parentNeuronDep = genomeHolder.neuronDep;
            if (!genomeHolder.included || parentNeuronDep == null || !nNet.neurons.ContainsKey(genomeHolder.neuron.id) || !nNet.neurons.ContainsKey(parentNeuronDep.depNeuron.id))
            {
                continue;
            }
            NeuronDep neuronDep = new NeuronDep(nNet.neurons[parentNeuronDep.depNeuron.id], parentNeuronDep.weight, parentNeuronDep.innovationNumber);
            neuronDep.enabled = parentNeuronDep.enabled;
            nNet.neurons[genomeHolder.neuron.id].dependencies.Add(neuronDep);
        }
        return nNet;
    }
}
