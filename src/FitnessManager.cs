/*
 * Runs the generations of a training room. Each tick it records the score of every bot whose
 * body has died (on the leaderboard and in its species), cleans up the bot list, spawns bots up
 * to maxBotCount living at once and maxSpawnCountPerGeneration a generation, and ends the
 * generation once all of them are done. While there are fewer than minSpeciesCount species the
 * bots are new; after that they are children of a high scorer of a species picked at random or,
 * with spawnSpeciesWeightByScore, among the best species of the last generation.
 */
using System.Collections.Generic;
using UnityEngine;

public class FitnessManager
{
    public FitnessManagerConfigData fitnessManagerConfigData = new FitnessManagerConfigData();
    public int maxBotCount = 5;
    public float simDurationSeconds = 20;
    public int currentGeneration;
    public int spawnCountThisGeneration;
    public FitnessSortingBlock globalLeaderBoard = new FitnessSortingBlock(100);

    /// <summary>
    /// The bodies whose score has been recorded this generation.
    /// </summary>
    protected HashSet<Player> recordedEntities = new HashSet<Player>();

    public BotFitnessController GetNewBotFitnessController(BotController bot)
    {
        return new BotFitnessController(bot, fitnessManagerConfigData);
    }

    public void Tick()
    {
        BotManager botManager = GameManager.instance.botManager;
        SpeciesManager speciesManager = GameManager.instance.speciesManager;
        int livingCount = 0;
        foreach (BotController bot in botManager.bots.Values)
        {
            if (bot.entity == null)
            {
                continue;
            }
            if (bot.entity.isAlive())
            {
                livingCount++;
            }
            else if (recordedEntities.Add(bot.entity))
            {
                float score = bot.botFitnessController.cumulativeScore;
                globalLeaderBoard.Add(score, bot, bot.speciesObject);
                speciesManager.RecordScore(bot, score);
            }
        }

        botManager.CleanUpBotList();

        // A room with no spawn tile has nowhere to put a bot.
        if (GameManager.instance.boardManager.spawnTiles.Count == 0)
        {
            return;
        }

        while (livingCount < maxBotCount && spawnCountThisGeneration < fitnessManagerConfigData.maxSpawnCountPerGeneration)
        {
            GameManager.instance.SpawnBot(GetSpawnParent());
            spawnCountThisGeneration++;
            livingCount++;
        }

        if (livingCount == 0 && spawnCountThisGeneration >= fitnessManagerConfigData.maxSpawnCountPerGeneration)
        {
            EndGeneration();
        }
    }

    /// <summary>
    /// Null, for a new bot, while species are too few or the one picked has no scores yet.
    /// </summary>
    protected BotController GetSpawnParent()
    {
        SpeciesManager speciesManager = GameManager.instance.speciesManager;
        if (speciesManager.species.Count < fitnessManagerConfigData.minSpeciesCount)
        {
            return null;
        }

        SpeciesObject speciesObject = speciesManager.GetRandom();
        FitnessSortingBlock lastGeneration = speciesManager.lastGenerationSpeciesFitnessSortingBlock;
        if (fitnessManagerConfigData.spawnSpeciesWeightByScore && lastGeneration != null && lastGeneration.storedStats.Count > 0)
        {
            speciesObject = lastGeneration.storedStats[Random.Range(0, lastGeneration.storedStats.Count)].speciesObject;
        }
        return speciesObject.GetRandomHighScoringBotController();
    }

    protected void EndGeneration()
    {
        GameManager.instance.speciesManager.EndGeneration(fitnessManagerConfigData);
        currentGeneration++;
        spawnCountThisGeneration = 0;
        recordedEntities.Clear();
        if (fitnessManagerConfigData.forceNewFitnessSortingBlockEachGeneration)
        {
            globalLeaderBoard = new FitnessSortingBlock(globalLeaderBoard.memberCapacity);
        }
    }
}
