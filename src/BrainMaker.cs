/*
 * Makes and changes nets by the brain settings. Populate gives an empty net the neurons that the
 * settings switch on, each drawn at random, and NEATStartNeuronDepCount random links. A child's
 * net (once SetParentBotController1 has named its parent) is either bred with a high scorer of
 * another species or gets NEATMutationsPerGeneration mutations, each drawn by the settings' odds.
 * ParseNNetData rebuilds a saved net with the same neuron classes and links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class BrainMaker
{
    /// <summary>
    /// Numbers each new gene, neuron or link, so that the same gene can be found in other nets.
    /// </summary>
    protected static int innovationCount;

    protected BrainMakerConfigData brainMakerConfigData;
    protected BotController parentBotController1;

    public BrainMaker(BrainMakerConfigData _brainMakerConfigData)
    {
        brainMakerConfigData = _brainMakerConfigData;
    }

    public void SetParentBotController1(BotController _parentBotController1)
    {
        parentBotController1 = _parentBotController1;
    }

    public void Populate(NNet nNet)
    {
        if (nNet.neurons.Count == 0)
        {
            PopulateNew(nNet);
            return;
        }

        if (parentBotController1 == null)
        {
            return;
        }

        // Breeding needs a high scorer of another species; without one the child mutates.
        if (Random.Range(0, brainMakerConfigData.totalEvolveActionChance) < brainMakerConfigData.EVOLVE_ACTION_breedChance)
        {
            BotController otherParent = GetOtherSpeciesParent();
            if (otherParent != null)
            {
                BreedAction breedAction = new BreedAction();
                breedAction.AddParent(parentBotController1);
                breedAction.AddParent(otherParent);
                breedAction.Populate();
                NNet bredNNet = breedAction.GenerateNNet();
                nNet.Clear();
                foreach (BaseNeuron neuron in bredNNet.neurons.Values)
                {
                    nNet.AddNeuron(neuron);
                }
                return;
            }
        }

        for (int i = 0; i < brainMakerConfigData.NEATMutationsPerGeneration; i++)
        {
            Mutate(nNet);
        }
    }

    protected BotController GetOtherSpeciesParent()
    {
        List<SpeciesObject> otherSpecies = GameManager.instance.speciesManager.species.Values
            .Where(s => s != parentBotController1.speciesObject && s.fitnessSortingBlock.storedStats.Count > 0).ToList();
        if (otherSpecies.Count == 0)
        {
            return null;
        }
        return otherSpecies[Random.Range(0, otherSpecies.Count)].GetRandomHighScoringBotController();
    }

    protected void PopulateNew(NNet nNet)
    {
        if (brainMakerConfigData.inputBasicMovment)
        {
            AddNewNeuron(nNet, typeof(VelocityInput));
            AddNewNeuron(nNet, typeof(AngularVelocityInput));
        }
        if (brainMakerConfigData.outputBasicMovment)
        {
            AddNewNeuron(nNet, typeof(MoveOutput));
            AddNewNeuron(nNet, typeof(TurnOutput));
            AddNewNeuron(nNet, typeof(StopOutput));
        }
        if (brainMakerConfigData.inputBasicVision)
        {
            // Three eyes: ahead, and 45 degrees to each side.
            for (int eyeAngle = -45; eyeAngle <= 45; eyeAngle += 45)
            {
                ((CanSeeTileInput)AddNewNeuron(nNet, typeof(CanSeeTileInput))).eyeAngle = eyeAngle;
            }
            AddNewNeuron(nNet, typeof(CanSeeEntityInput));
            AddNewNeuron(nNet, typeof(OnEnterTileInput));
        }
        if (brainMakerConfigData.inputBasicSelfAwearness)
        {
            AddNewNeuron(nNet, typeof(HealthInput));
        }
        if (brainMakerConfigData.ioBasicNoise)
        {
            AddNewNeuron(nNet, typeof(CanHearNoiseInput));
            AddNewNeuron(nNet, typeof(NoiseOutput));
        }
        if (brainMakerConfigData.lstmLogicEnabled)
        {
            AddNewNeuron(nNet, typeof(CanRememberInput));
            AddNewNeuron(nNet, typeof(RememberOutput));
        }
        AddNewNeuron(nNet, typeof(BiasInput));

        for (int i = 0; i < brainMakerConfigData.NEATStartNeuronDepCount; i++)
        {
            AddNewNeuronDep(nNet);
        }
    }

    protected BaseNeuron AddNewNeuron(NNet nNet, Type neuronType)
    {
        innovationCount++;
        BaseNeuron neuron = (BaseNeuron)Activator.CreateInstance(neuronType, neuronType.Name + "_" + innovationCount);
        neuron.innovationNumber = innovationCount;
        neuron.PopulateRandom();
        nNet.AddNeuron(neuron);
        return neuron;
    }

    /// <summary>
    /// Draws one mutation by the odds and applies it; one that finds nothing to change does
    /// nothing.
    /// </summary>
    public void Mutate(NNet nNet)
    {
        int roll = Random.Range(0, brainMakerConfigData.totalMutationChance);
        List<NeuronDep> neuronDeps = nNet.GetNeuronDeps();
        NeuronDep neuronDep = neuronDeps.Count == 0 ? null : neuronDeps[Random.Range(0, neuronDeps.Count)];

        if ((roll -= brainMakerConfigData.adjustNeuronDepWeightChance) < 0)
        {
            if (neuronDep != null)
            {
                neuronDep.weight += Random.Range(-0.5f, 0.5f);
            }
        }
        else if ((roll -= brainMakerConfigData.addNewNeuronDepChance) < 0)
        {
            AddNewNeuronDep(nNet);
        }
        else if ((roll -= brainMakerConfigData.setNewNeuronDepWeightChance) < 0)
        {
            if (neuronDep != null)
            {
                neuronDep.weight = Random.Range(-1f, 1f);
            }
        }
        else if ((roll -= brainMakerConfigData.addNewNeuronChance) < 0)
        {
            if (neuronDep != null && neuronDep.enabled)
            {
                AddNewHiddenNeuron(nNet, neuronDep);
            }
        }
        else if ((roll -= brainMakerConfigData.adjustBiasNeuronChance) < 0)
        {
            List<BiasInput> biasInputs = nNet.neurons.Values.OfType<BiasInput>().ToList();
            if (biasInputs.Count > 0)
            {
                // Whole steps, since a bias weight is read back as a whole number.
                biasInputs[Random.Range(0, biasInputs.Count)].weight += Random.Range(-1, 2);
            }
        }
        else if (neuronDep != null)
        {
            neuronDep.enabled = !neuronDep.enabled;
        }
    }

    /// <summary>
    /// Links a random neuron that is not an output into a random neuron that is not an input,
    /// unless that link already exists.
    /// </summary>
    protected void AddNewNeuronDep(NNet nNet)
    {
        List<BaseNeuron> sources = nNet.neurons.Values.Where(n => n._base_type != "output").ToList();
        List<BaseNeuron> targets = nNet.neurons.Values.Where(n => n._base_type != "input").ToList();
        if (sources.Count == 0 || targets.Count == 0)
        {
            return;
        }

        BaseNeuron source = sources[Random.Range(0, sources.Count)];
        BaseNeuron target = targets[Random.Range(0, targets.Count)];
        if (source == target || target.dependencies.Any(d => d.depNeuron == source))
        {
            return;
        }

        innovationCount++;
        target.dependencies.Add(new NeuronDep(source, Random.Range(-1f, 1f), innovationCount));
    }

    /// <summary>
    /// Splits a link: it is disabled, and a new hidden neuron takes its place, fed by the old
    /// source with weight 1 and feeding the old target with the old weight.
    /// </summary>
    protected void AddNewHiddenNeuron(NNet nNet, NeuronDep neuronDep)
    {
        BaseNeuron target = nNet.neurons.Values.First(n => n.dependencies.Contains(neuronDep));
        neuronDep.enabled = false;

        innovationCount++;
        HiddenNeuron hiddenNeuron = new HiddenNeuron("HiddenNeuron_" + innovationCount);
        hiddenNeuron.innovationNumber = innovationCount;
        HiddenNeuron sourceHidden = neuronDep.depNeuron as HiddenNeuron;
        hiddenNeuron.layer = sourceHidden == null ? 0 : sourceHidden.layer + 1;
        nNet.AddNeuron(hiddenNeuron);

        innovationCount++;
        hiddenNeuron.dependencies.Add(new NeuronDep(neuronDep.depNeuron, 1, innovationCount));
        innovationCount++;
        target.dependencies.Add(new NeuronDep(hiddenNeuron, neuronDep.weight, innovationCount));
    }

    public NNet ParseNNetData(NNetData nNetData)
    {
        NNet nNet = new NNet();
        nNet.id = nNetData.id;
        nNet.generation = nNetData.generation;
        foreach (NNetData.NeuronData neuronData in nNetData.neurons)
        {
            BaseNeuron neuron = BaseNeuron.FromData(neuronData);
            innovationCount = Math.Max(innovationCount, neuron.innovationNumber);
            nNet.AddNeuron(neuron);
        }

        foreach (NNetData.NeuronData neuronData in nNetData.neurons)
        {
            BaseNeuron neuron = nNet.neurons[neuronData.Get("id")];
            foreach (NNetData.NeuronDepData neuronDepData in neuronData.dependencies)
            {
                NeuronDep neuronDep = new NeuronDep(nNet.neurons[neuronDepData.depNeuronId], neuronDepData.weight, neuronDepData.innovationNumber);
                neuronDep.enabled = neuronDepData.enabled;
                neuron.dependencies.Add(neuronDep);
                innovationCount = Math.Max(innovationCount, neuronDep.innovationNumber);
            }
        }
        return nNet;
    }
}
