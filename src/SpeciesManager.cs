/*
 * Sorts bots into species: a new net joins the first species whose representative differs from it
 * by at most NEATMaxGenomeDiffBeforeNewSpecies genes, else it starts a new species. At the end of a
 * generation the species age and keep their high score history, and those that stopped improving
 * die out, worst first, while more than minSpeciesCount remain. The best species of the generation
 * are kept in lastGenerationSpeciesFitnessSortingBlock.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class SpeciesManager
{
    public IDictionary<string, SpeciesObject> species = new Dictionary<string, SpeciesObject>();
    public float globalHighScore;
    public FitnessSortingBlock lastGenerationSpeciesFitnessSortingBlock;

    protected int speciesCount;
    protected UnityEvent onSpeciesExtinct = new UnityEvent();

    public void OnSpeciesExtinct(UnityAction action)
    {
        onSpeciesExtinct.AddListener(action);
    }

    /// <summary>
    /// Null when there is no species.
    /// </summary>
    public SpeciesObject GetRandom()
    {
        if (species.Count == 0)
        {
            return null;
        }
        return species.Values.ElementAt(Random.Range(0, species.Count));
    }

    public void AddBot(BotController botController)
    {
        float maxGenomeDiff = CTBrainMaker.STATIC_brainMakerConfigData.NEATMaxGenomeDiffBeforeNewSpecies;
        SpeciesObject speciesObject = species.Values.FirstOrDefault(s => s.representative != null && GenomeDiff(s.representative, botController.nNet) <= maxGenomeDiff);
        if (speciesObject == null)
        {
            do
            {
                speciesCount++;
            } while (species.ContainsKey("species_" + speciesCount));

            speciesObject = new SpeciesObject("species_" + speciesCount);
            speciesObject.startAge = GameManager.instance.fitnessManager.currentGeneration;
            speciesObject.representative = botController.nNet;
            species.Add(speciesObject.id, speciesObject);
        }
        botController.speciesObject = speciesObject;
    }

    /// <summary>
    /// The number of genes, neurons and links, that only one of the two nets carries.
    /// </summary>
    public static int GenomeDiff(NNet nNet1, NNet nNet2)
    {
        HashSet<int> genes = new HashSet<int>(Genes(nNet1));
        genes.SymmetricExceptWith(Genes(nNet2));
        return genes.Count;
    }

    static IEnumerable<int> Genes(NNet nNet)
    {
        return nNet.neurons.Values.Select(n => n.innovationNumber).Concat(nNet.GetNeuronDeps().Select(d => d.innovationNumber));
    }

    public void RecordScore(BotController botController, float score)
    {
        SpeciesObject speciesObject = botController.speciesObject;
        speciesObject.fitnessSortingBlock.Add(score, botController, speciesObject);
        speciesObject.currentHighScore = speciesObject.fitnessSortingBlock.maxScore;
        if (score > globalHighScore)
        {
            globalHighScore = score;
        }
    }

    public void EndGeneration(FitnessManagerConfigData fitnessManagerConfigData)
    {
        foreach (SpeciesObject speciesObject in species.Values)
        {
            speciesObject.historicalHighScores[speciesObject.speciesAge] = speciesObject.currentHighScore;
            if (speciesObject.speciesAge == 0 || speciesObject.currentHighScore > speciesObject.lastHighScore)
            {
                speciesObject.generationsSinceLastImprovment = 0;
            }
            else
            {
                speciesObject.generationsSinceLastImprovment++;
            }
            speciesObject.lastHighScore = speciesObject.currentHighScore;
            speciesObject.lastMeanScore = speciesObject.GetMeanScore();
            speciesObject.speciesAge++;
        }

        foreach (SpeciesObject speciesObject in species.Values.OrderBy(s => s.currentHighScore).ToList())
        {
            if (species.Count <= fitnessManagerConfigData.minSpeciesCount)
            {
                break;
            }
            if (speciesObject.generationsSinceLastImprovment > fitnessManagerConfigData.speciesMaxGenerationsSinceLastImprovment
                && speciesObject.speciesAge > fitnessManagerConfigData.speciesMaxTurnsToOptimizeBeforeSubjectToExtinction)
            {
                species.Remove(speciesObject.id);
                onSpeciesExtinct.Invoke();
            }
        }

        lastGenerationSpeciesFitnessSortingBlock = new FitnessSortingBlock(fitnessManagerConfigData.maxTopFittestSpeciesSorageCountPerGeneration);
        foreach (SpeciesObject speciesObject in species.Values)
        {
            if (speciesObject.fitnessSortingBlock.storedStats.Count > 0)
            {
                lastGenerationSpeciesFitnessSortingBlock.Add(speciesObject.currentHighScore, null, speciesObject);
            }
        }
    }
}
