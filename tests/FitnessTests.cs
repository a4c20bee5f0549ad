// The rules that score bots and run generations.
using System.IO;
using System.Linq;
using Xunit;

public class FitnessTests : Play
{
    [Fact]
    public void AScoreEventReachesTheBotsScoreLifespanAndOverlay()
    {
        RunNewRoom("Score");
        Do("frames 2");
        BotController bot = Game.botManager.bots.Values.First();
        float lifespan = bot.maxLifeExpectancy;
        TileObject floor = Game.boardManager.GetTile(3, 2);
        int texts = Find("Canvas/inGameOverlayCanvas").transform.childCount;

        WorldEvent enter = new WorldEvent("TILE_ENTER", bot.entity) { tileObject = floor };
        // The same tile event is sent twice, yet every check below expects it to count once. The
        // score, lifespan and overlay text count each rise by one, and one event is logged, noted
        // as the event name and the tile type.
        bot.entity.onWorldEvent.Invoke(enter);
        bot.entity.onWorldEvent.Invoke(enter);

        Assert.Equal(1, bot.botFitnessController.cumulativeScore);
        Assert.Equal(lifespan + 1, bot.maxLifeExpectancy);
        Assert.Equal("TILE_ENTER - Floor1", bot.botFitnessController.events.Single().notes);
        Assert.Equal(texts + 1, Find("Canvas/inGameOverlayCanvas").transform.childCount);
    }

    [Fact]
    public void AGenerationEndsWhenItsBotsAreDoneAndTheNextSpawnsChildren()
    {
        RunNewRoom("Generations");
        Do("frames 2");
        Assert.Equal(2, Game.fitnessManager.spawnCountThisGeneration);
        Assert.Equal(0, Game.fitnessManager.currentGeneration);

        RunToGeneration(1);
        // After generation 0 ends, the leaderboard should hold the stats of its two bots, every
        // species should be one generation old, and the new bots' ids should carry generation 1.
        Assert.Equal(2, Game.fitnessManager.globalLeaderBoard.storedStats.Count);
        Assert.All(Game.speciesManager.species.Values, s => Assert.Equal(1, s.speciesAge));
        Do("frames 2");
        Assert.All(Game.botManager.bots.Values, b => Assert.StartsWith("bot_1_", b.id));
    }

    [Fact]
    public void SpeciesThatStopImprovingDieOutWhileMoreThanTheMinimumRemain()
    {
        // With a minimum of one species and no generation allowed without improvement, a species
        // that fails to beat its best can die out once more than one species remains.
        FitnessManagerConfigData config = new FitnessManagerConfigData { minSpeciesCount = 1, speciesMaxGenerationsSinceLastImprovment = 0, speciesMaxTurnsToOptimizeBeforeSubjectToExtinction = 0 };
        SpeciesObject improving = new SpeciesObject("improving");
        SpeciesObject stuck = new SpeciesObject("stuck");
        Game.speciesManager.species.Add(improving.id, improving);
        Game.speciesManager.species.Add(stuck.id, stuck);
        int extinct = 0;
        Game.speciesManager.OnSpeciesExtinct(() => extinct++);

        // The first end records 0 as each species' best. Then improving reaches 3, so at the
        // second end only stuck has failed to improve. With two species above the minimum of one,
        // stuck dies, the callback fires once, and improving's history keeps 0 then 3.
        Game.speciesManager.EndGeneration(config);
        improving.currentHighScore = 3;
        Game.speciesManager.EndGeneration(config);

        Assert.Equal(new[] { "improving" }, Game.speciesManager.species.Keys);
        Assert.Equal(1, extinct);
        Assert.Equal(new float[] { 0, 3 }, improving.historicalHighScores.Values);
    }
}
