/*
 * One species: its age, scores and high score history, and its best bots in a fitness sorting
 * block, from which children are bred. The representative net is the one new nets are compared
 * with. ToData keeps the stats, the kept scores and the kept bots' nets and biology, so a loaded
 * species breeds and spawns again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpeciesObject
{
    public string id;
    public int speciesAge;
    public int startAge;
    public int generationsSinceLastImprovment;
    public float lastMeanScore;
    public float lastHighScore;
    public float currentHighScore;

    /// <summary>
    /// The species' high score at each age.
    /// </summary>
    public IDictionary<int, float> historicalHighScores = new SortedDictionary<int, float>();
    public FitnessSortingBlock fitnessSortingBlock;
    public NNet representative;

    public SpeciesObject(string _id)
    {
        id = _id;
        fitnessSortingBlock = new FitnessSortingBlock(GameManager.instance.fitnessManager.fitnessManagerConfigData.maxTopFittestSorageCountPerGeneration);
    }

    public float GetMeanScore()
    {
        if (fitnessSortingBlock.storedStats.Count == 0)
        {
            return 0;
        }
        return fitnessSortingBlock.storedStats.Average(s => s.score);
    }

    /// <summary>
    /// Null while the species has no kept bots.
    /// </summary>
    public BotController GetRandomHighScoringBotController()
    {
        if (fitnessSortingBlock.storedStats.Count == 0)
        {
            return null;
        }
        return fitnessSortingBlock.storedStats[Random.Range(0, fitnessSortingBlock.storedStats.Count)].botController;
    }

    public SpeciesData ToData()
    {
        SpeciesData speciesData = new SpeciesData();
        speciesData.id = id;
        speciesData.speciesAge = speciesAge;
        speciesData.startAge = startAge;
        speciesData.generationsSinceLastImprovment = generationsSinceLastImprovment;
        speciesData.lastMeanScore = lastMeanScore;
        speciesData.lastHighScore = lastHighScore;
        speciesData.currentHighScore = currentHighScore;
        speciesData.historicalHighScores = new Dictionary<int, float>(historicalHighScores);
        speciesData.fitnessSortingBlockData = fitnessSortingBlock.ToData();
        foreach (BotController botController in fitnessSortingBlock.GetBotControllers())
        {
            speciesData.nNets.Add(botController.nNet.GetSerializer());
            speciesData.botBiologies[botController.id] = botController.botBiology;
        }
        return speciesData;
    }

    public void ParseData(SpeciesData speciesData)
    {
        speciesAge = speciesData.speciesAge;
        startAge = speciesData.startAge;
        generationsSinceLastImprovment = speciesData.generationsSinceLastImprovment;
        lastMeanScore = speciesData.lastMeanScore;
        lastHighScore = speciesData.lastHighScore;
        currentHighScore = speciesData.currentHighScore;
        historicalHighScores = new SortedDictionary<int, float>(speciesData.historicalHighScores);

        fitnessSortingBlock = new FitnessSortingBlock(speciesData.fitnessSortingBlockData.memberCapacity);
        foreach (FitnessSortingBlockData.ScoreData scoreData in speciesData.fitnessSortingBlockData.scores)
        {
            BotController botController = new BotController(scoreData.botId);
            botController.speciesObject = this;
            botController.botBiology = speciesData.botBiologies[scoreData.botId];
            botController.AttachBrain(CTBrainMaker.GenerateBrain().ParseNNetData(speciesData.nNets.First(n => n.id == scoreData.botId)));
            botController.botFitnessController = GameManager.instance.fitnessManager.GetNewBotFitnessController(botController);
            botController.botFitnessController.cumulativeScore = scoreData.score;
            fitnessSortingBlock.Add(scoreData.score, botController, this);
            if (representative == null)
            {
                representative = botController.nNet;
            }
        }
    }
}
