/*
 * A training room's settings for making brains: which neuron groups a new net gets, whether
 * neurons read and act in binary, how many links a new net starts with, how many mutations a
 * child gets, how far nets may differ within one species, and the odds of each mutation and of
 * breeding against mutating. RefreshOdds recomputes the totals the random draws are taken from.
 */
using System;

[Serializable]
public class BrainMakerConfigData : ICTSerializedData
{
    // IO
    public bool inputBasicMovment = true;
    public bool outputBasicMovment = true;
    public bool ioBasicNoise = true;

    // Senses
    public bool inputBasicVision = true;
    public bool inputBasicSelfAwearness = true;

    // Brain Logic
    public bool lstmLogicEnabled = false;
    public bool useBinaryNeuronOutput = false;
    public bool useBinaryNeuronInput = false;

    // NEAT
    public int NEATStartNeuronDepCount = 6;
    public int NEATMutationsPerGeneration = 2;
    public float NEATMaxGenomeDiffBeforeNewSpecies = 4;

    // NEAT Mutation Odds
    public int adjustNeuronDepWeightChance = 40;
    public int addNewNeuronDepChance = 20;
    public int setNewNeuronDepWeightChance = 10;
    public int addNewNeuronChance = 10;
    public int adjustBiasNeuronChance = 10;
    public int toggleNeuronDepEnabledChance = 10;

    // Evolve Action Odds
    public int EVOLVE_ACTION_breedChance = 30;
    public int EVOLVE_ACTION_mutateChance = 70;

    public int totalMutationChance;
    public int totalEvolveActionChance;

    public BrainMakerConfigData()
    {
        RefreshOdds();
    }

    public void RefreshOdds()
    {
        totalMutationChance = adjustNeuronDepWeightChance + addNewNeuronDepChance + setNewNeuronDepWeightChance + addNewNeuronChance + adjustBiasNeuronChance + toggleNeuronDepEnabledChance;
        totalEvolveActionChance = EVOLVE_ACTION_breedChance + EVOLVE_ACTION_mutateChance;
    }
}
