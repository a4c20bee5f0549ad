/*
 * A training room's fitness settings: how many bots spawn and are kept per generation, how long
 * species may go without improving, how many species there must be, how bots spawn, and the rules
 * that score them. A new room scores each floor tile a bot first enters.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class FitnessManagerConfigData : ICTSerializedData
{
    public bool forceNewFitnessSortingBlockEachGeneration = false;
    public int maxSpawnCountPerGeneration = 10;
    public int maxTopFittestSorageCountPerGeneration = 10;
    public int speciesMaxGenerationsSinceLastImprovment = 3;
    public int speciesMaxTurnsToOptimizeBeforeSubjectToExtinction = 2;
    public int minSpeciesCount = 3;
    public int maxTopFittestSpeciesSorageCountPerGeneration = 5;
    public bool randomizeSpawnPosition = true;
    public bool spawnSpeciesWeightByScore = true;

    public List<BotFitnessRuleData> botFitnessRules = new List<BotFitnessRuleData>
    {
        new BotFitnessRuleData
        {
            eventType = "TILE_ENTER",
            tileFilterData = new TileFilterData { uniqueObjects = true, tileTypes = new List<string> { "Floor1" } },
            scoreEffect = 1,
            maxLifeExpectancyEffect = 1,
        },
    };

    [Serializable]
    public class BotFitnessRuleData
    {
        public string eventType;
        public TileFilterData tileFilterData = new TileFilterData();
        public float scoreEffect;
        public float maxLifeExpectancyEffect;
        public float maxSpawnCountEffect;

        /// <summary>
        /// Scales the score by the tile's height; -1 leaves it unscaled.
        /// </summary>
        public float yMultipier = -1;

        public override string ToString()
        {
            return eventType + " " + tileFilterData + " (" + scoreEffect + ")";
        }
    }
}
