/*
 * Keeps the best scores up to its capacity, best first, each with its bot and species; a score
 * no better than the last kept one is dropped once the block is full. Its saved form is
 * FitnessSortingBlockData.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Add keeps storedStats in falling score order by inserting each score before the first lower one
/// and trimming the tail, then refreshes maxScore and minScore from the two ends; GetBotControllers
/// and ToData read the list in that order.
/// </summary>
public class FitnessSortingBlock
{
    public int memberCapacity;
    public float minScore;
    public float maxScore;
    public List<ScoreBlock> storedStats = new List<ScoreBlock>();

    public class ScoreBlock
    {
        public float score;
        public BotController botController;
        public SpeciesObject speciesObject;
    }

    public FitnessSortingBlock(int _memberCapacity)
    {
        memberCapacity = _memberCapacity;
    }

    public void Add(float score, BotController botController, SpeciesObject speciesObject)
    {
        // Equal scores go after those already kept: adding 5 to [9, 5, 5] gives index 3.
        int index = storedStats.FindIndex(s => s.score < score);
        if (index < 0)
        {
            index = storedStats.Count;
        }
        // A score that would land past the capacity is dropped and nothing changes; with capacity
        // 0 every score is dropped.
        if (index >= memberCapacity)
        {
            return;
        }

        ScoreBlock scoreBlock = new ScoreBlock();
        scoreBlock.score = score;
        scoreBlock.botController = botController;
        scoreBlock.speciesObject = speciesObject;
        storedStats.Insert(index, scoreBlock);
        // Trims the overflow: with capacity 3, holding [9, 5, 3] and adding 7 gives [9, 7, 5].
        if (storedStats.Count > memberCapacity)
        {
            storedStats.RemoveAt(storedStats.Count - 1);
        }

        // Until a score is kept, both stay 0.
        maxScore = storedStats[0].score;
        minScore = storedStats[storedStats.Count - 1].score;
    }

    public List<BotController> GetBotControllers()
    {
        return storedStats.Select(s => s.botController).ToList();
    }

    public FitnessSortingBlockData ToData()
    {
        FitnessSortingBlockData fitnessSortingBlockData = new FitnessSortingBlockData();
        fitnessSortingBlockData.minScore = minScore;
        fitnessSortingBlockData.maxScore = maxScore;
        fitnessSortingBlockData.memberCapacity = memberCapacity;
        foreach (ScoreBlock scoreBlock in storedStats)
        {
            // Each bot is saved by its id, in kept order.
            fitnessSortingBlockData.scores.Add(new FitnessSortingBlockData.ScoreData(scoreBlock.score, scoreBlock.botController.id));
        }
        return fitnessSortingBlockData;
    }
}
