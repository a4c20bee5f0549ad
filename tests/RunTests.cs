// Running a room, the bot list and detail, and a bot's net.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives a room through RunNewRoom and frame steps, then checks bots through the game's managers
/// and the UI. The tests cover spawning and breeding over generations, the bot list and the detail
/// panel's buttons, and the net view. Each test builds its own room in its own fresh data folder.
/// </summary>
public class RunTests : Play
{
    const string detail = "Canvas/botDetailPanel/";

    [Fact]
    public void ARunSpawnsBotsThatMoveScoreDieAndBreedOverGenerations()
    {
        // A minimum of two species, so the first generation's two bots land in two species.
        RunNewRoom("Run", 2);
        // Two frames let both bots of the first generation spawn.
        Do("frames 2");
        Assert.Equal(2, Game.botManager.bots.Count);
        // Every bot's first tracked position is the spawn tile placed at 2, 2.
        Assert.All(Game.botManager.bots.Values, b => Assert.Equal(new Vector2(2, 2), b.debugPositionTracking[0][0]));
        Assert.Equal(2, Game.speciesManager.species.Count);

        // RunToGeneration stops before the generation's first spawn, hence the two frames after
        // it.
        RunToGeneration(3);
        Do("frames 2");
        // No more bots than maxBotCount, which is set to 2, may live at once.
        Assert.True(Game.botManager.bots.Count <= 2);
        // By generation 3, at least one living bot has a bred net.
        Assert.Contains(Game.botManager.bots.Values, b => b.nNet.generation > 0);
        Assert.Contains("Curr Generation: 3", Text("Canvas/menuBarPanel/infoText"));
        Assert.Contains("Max Bots: 2", Text("Canvas/menuBarPanel/infoText"));
        Assert.Contains("High Score: " + Game.speciesManager.globalHighScore, Text("Canvas/menuBarPanel/infoText"));
    }

    [Fact]
    public void TheBotListLeadsToABotsDetailWithFollowClearRespawnSaveAndBack()
    {
        // A sixty-second lifespan keeps the same bot alive through every click of this test.
        RunNewRoom("Detail", 1, 60);
        Do("frames 5");
        BotController bot = Game.botManager.bots.Values.First();
        Assert.Equal(bot.id, Text("Canvas/botListPanel/botListScrollView/contentPanel/0/nameText"));

        Do("click Canvas/botListPanel/botListScrollView/contentPanel/0");
        Assert.Equal(bot.id, Text(detail + "botNameText"));
        Assert.Contains("Entity Health: 100", Text(detail + "botInfoText"));
        Assert.Contains("Lifespan: ", Text(detail + "botInfoText"));

        Do("click " + detail + "followButton");
        Assert.Same(bot.entity.gameObject, Game.cameraManager.player);
        // The tracked path's line is wider than the other debug lines.
        System.Func<GameObject, bool> trackedPath = r => r.name == "DebugLine" && r.activeSelf && r.GetComponent<LineRenderer>().startWidth > 0.25f;
        // Five frames of movement give the tracked path more than five points.
        Assert.True(EngineLoop.Roots().Single(trackedPath).GetComponent<LineRenderer>().positionCount > 5);
        Do("click " + detail + "clearButton");
        Assert.DoesNotContain(EngineLoop.Roots(), r => trackedPath(r));

        Do("click " + detail + "saveBotButton");
        // Save bot writes bots/<id>.json in the room folder, and the neuron count JsonRead gets
        // back must match the live net.
        Assert.Equal(bot.nNet.neurons.Count, JsonRead(bot.id).neurons.Count);

        Player body = bot.entity;
        // Respawn gives the same controller a new body and starts a second tracked path.
        Do("click " + detail + "respawnButton");
        Assert.NotSame(body, bot.entity);
        Assert.Equal(2, bot.debugPositionTracking.Count);
        Transform board = Find("Board").transform;
        // Exactly one board child bears the bot's id, so the old body is gone.
        Assert.Single(Enumerable.Range(0, board.childCount), i => board.GetChild(i).name == bot.id);

        Do("click " + detail + "backButton");
        Assert.True(Find("Canvas/botListPanel").activeSelf);
        Assert.Equal(Game.botManager.bots.Count, Find("Canvas/botListPanel/botListScrollView/contentPanel").transform.childCount);
        int bodyIndex = Enumerable.Range(0, board.childCount).First(i => board.GetChild(i).gameObject == bot.entity.gameObject);
        Do("press Board/" + bodyIndex + " 0 0");
        Assert.True(Find("Canvas/botDetailPanel").activeSelf);
    }

    NNetData JsonRead(string botId)
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<NNetData>(File.ReadAllText(Path.Combine(Game.trainingRoomData.fileLoc, "bots", botId + ".json")));
    }

    [Fact]
    public void TheNetViewDrawsNeuronsAndLinksAndAChosenNeuronBecomesTheDebugNeuron()
    {
        RunNewRoom("Net", 1, 60);
        Do("frames 2", "click Canvas/botListPanel/botListScrollView/contentPanel/0", "click " + detail + "viewBotNNetButton");
        BotController bot = Game.menuManager.botDetailPanel.botController;
        Transform board = Find("Canvas/botNNetPanel/neuronDisplayBoard").transform;
        // Each neuron dependency is drawn as one Image(Clone) line on the board.
        int links = bot.nNet.GetNeuronDeps().Count;
        Assert.Equal(bot.nNet.neurons.Count, Enumerable.Range(0, board.childCount).Count(i => board.GetChild(i).name == "NeuronDisplayPrefab(Clone)"));
        Assert.Equal(links, Enumerable.Range(0, board.childCount).Count(i => board.GetChild(i).name == "Image(Clone)"));
        Assert.Contains("Total Genomes: " + bot.nNet.neurons.Count, Text("Canvas/botNNetPanel/infoText"));
        Assert.Contains(bot.speciesObject.id + " - " + bot.nNet.neurons.Count, Text("Canvas/botNNetPanel/infoText"));
        Assert.Contains(bot.id + " - " + bot.nNet.neurons.Count, Text("Canvas/botNNetPanel/infoText"));

        // The neuron's place in the net's neuron order serves as its child index on the board,
        // because the neuron displays are expected to come first and in that order.
        int eye = bot.nNet.neurons.Values.ToList().FindIndex(n => n is CanSeeTileInput);
        Do("click Canvas/botNNetPanel/neuronDisplayBoard/" + eye, "frames 2");
        BaseNeuron neuron = bot.nNet.neurons.Values.ElementAt(eye);
        Assert.True(neuron.debug);
        Assert.StartsWith(neuron.id + "\nCanSeeTileInput\n", Text("Canvas/botNNetPanel/infoText"));
        Transform tiles = Find("Board").transform;
        // A debug neuron that sees tiles tints at least one board tile away from white.
        Assert.Contains(Enumerable.Range(0, tiles.childCount).Select(i => tiles.GetChild(i).GetComponent<TileObject>()), t => t != null && t.GetComponent<SpriteRenderer>().color != Color.white);

        float size = Camera.main.orthographicSize;
        GameObject line = Enumerable.Range(0, board.childCount).Select(i => board.GetChild(i).gameObject).First(g => g.name == "Image(Clone)");
        // One scroll step zooms in by one unit of orthographic size.
        Do("scroll 1");
        Assert.Equal(size - 1, Camera.main.orthographicSize);
        Do("frames 1");
        // Unity's == reports a destroyed object as null, so this shows the old line was destroyed
        // after the frame.
        Assert.True(line == null);
        // The redraw after zooming makes the same number of lines, each with one NeuronDep object.
        Assert.Equal(links, Enumerable.Range(0, board.childCount).Count(i => board.GetChild(i).name == "Image(Clone)"));
        Assert.Equal(links, Enumerable.Range(0, board.childCount).Count(i => board.GetChild(i).name == "NeuronDep"));
    }
}
