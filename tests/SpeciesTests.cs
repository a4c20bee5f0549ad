// The left menu's species list, stats, breeding, save states and exit.
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Runs a two-species room one generation in, opens the left menu and works its panels: the species
/// list and a species' bots, the stats graph, the breeding panel, save states and exit. Counts and
/// ids shown in the panels are checked against the species manager. Save states are checked against
/// the files they write and against what loading them restores, including that loaded species breed
/// again.
/// </summary>
public class SpeciesTests : Play
{
    const string left = "Canvas/mainMenuBarLeftPanel/";

    /// <summary>A run of two species, each with a scored bot, one generation in.</summary>
    void RunTwoSpecies()
    {
        // At least two species, so breeding gets parents from two species.
        RunNewRoom("Species", 2);
        RunToGeneration(1);
        Do("click Canvas/menuBarPanel/mainMenuBarLeftButton");
    }

    [Fact]
    public void TheSpeciesListRanksSpeciesShowsOneAndLeadsToItsBots()
    {
        RunTwoSpecies();
        // Paused so the lists stay fixed while they are read.
        Game.Pause();
        Do("click " + left + "speciesListShowButton");
        const string list = "Canvas/speciesListPanel/speciesListSelectScrollViewGameObject/contentPanel/";
        // Index 0 of the last generation's sorted stats is the top species, which must head the
        // list.
        SpeciesObject best = Game.speciesManager.lastGenerationSpeciesFitnessSortingBlock.storedStats[0].speciesObject;
        Assert.Equal(best.id, Text(list + "0/speciesNameText"));
        // Shown again, the list holds each species once.
        Do("click Canvas/speciesListPanel/closeButton", "click Canvas/menuBarPanel/mainMenuBarLeftButton", "click " + left + "speciesListShowButton");
        // One row per species.
        Assert.Equal(Game.speciesManager.species.Count, Find(list.TrimEnd('/')).transform.childCount);

        Do("click " + list + "0");
        Assert.Equal(best.id, Text("Canvas/speciesListPanel/speciesNameText"));
        // The species is one generation old.
        Assert.Equal("Species Age:1", Text("Canvas/speciesListPanel/specieAgeText"));
        Assert.Contains("Last High Score: " + best.lastHighScore, Text("Canvas/speciesListPanel/scoreInfoText"));

        // A bot row under the species leads to that bot's detail, which names the same species.
        Do("click Canvas/speciesListPanel/botListScrollView/contentPanel/0");
        Assert.True(Find("Canvas/botDetailPanel").activeSelf);
        Assert.Equal(best.id, Text("Canvas/botDetailPanel/botSpeciesText"));
    }

    [Fact]
    public void TheStatsDrawALinePerSpeciesHighScoreStepAndTheZeroLine()
    {
        RunTwoSpecies();
        RunToGeneration(3);
        Game.Pause();
        Do("click " + left + "speciesStatsShowButton");
        Transform panel = Find("Canvas/speciesStatsPanel").transform;
        // One line joins each pair of consecutive high scores, so a species with three recorded
        // scores adds two; with the zero line, the panel holds steps + 1 lines.
        int steps = Game.speciesManager.species.Values.Sum(s => s.historicalHighScores.Count - 1);
        // Guards against a pass where nothing was drawn.
        Assert.True(steps > 0);
        Assert.Equal(steps + 1, Enumerable.Range(0, panel.childCount).Count(i => panel.GetChild(i).name == "Image(Clone)"));
        Assert.Equal(Game.speciesManager.species.Count, Find("Canvas/speciesStatsPanel/speciesObjectListSelect/contentPanel").transform.childCount);
    }

    [Fact]
    public async Task BreedingShowsTwoParentsGenesSideBySideScrolledTogetherAndBreedsAChild()
    {
        RunTwoSpecies();
        Do("click " + left + "botBreedingPanelShowButton");
        BotBreedingPanel panel = Game.menuManager.botBreedingPanel;
        // The two parents the panel picked, read through the breed action.
        BotController[] parents = panel.breedAction.parentBots.Values.Select(p => p.botController).ToArray();
        Assert.Equal(parents[0].id + " " + parents[0].speciesObject.id, Text("Canvas/botBreedingPanel/parent1NameText"));
        Assert.NotEqual(parents[0].speciesObject, parents[1].speciesObject);
        // Each list holds one row per innovation gene, so the three lists line up row for row.
        int genes = panel.breedAction.innovationGenomes.Count;
        Assert.Equal(genes, panel.childScrollViewContent.childCount);
        Assert.Equal(genes, panel.parent2ScrollViewContent.childCount);
        var genomes = panel.breedAction.innovationGenomes.Values.ToList();
        // Finds the gene carried by the given parent alone and returns its row colour in the first
        // parent's list: green for the first parent's own genes, red for the second's.
        Color ColorInFirstParentsList(int carrier) => panel.parent1ScrollViewContent.GetChild(genomes.FindIndex(g => g.parentIndexs.SequenceEqual(new[] { carrier }))).GetComponent<Image>().color;
        Assert.Equal(Color.green, ColorInFirstParentsList(0));
        Assert.Equal(Color.red, ColorInFirstParentsList(1));

        // Dragging the first parent's list up by 40 pixels, from y 300 to 340, must move the other
        // two lists' content by the same 40.
        Do("press Canvas/botBreedingPanel/parent1ScrollView 400 300", "drag 400 340", "release Canvas/botBreedingPanel/parent1ScrollView 400 340");
        Assert.Equal(new Vector3(0, 40), panel.childScrollViewContent.localPosition);
        Assert.Equal(new Vector3(0, 40), panel.parent2ScrollViewContent.localPosition);

        // The parent with the higher cumulative score.
        BotController best = parents.OrderByDescending(p => p.botFitnessController.cumulativeScore).First();
        // Breeding prints the fitter parent's species id and bot id.
        string output = Do("click Canvas/botBreedingPanel/breedButton");
        Assert.Contains(best.speciesObject.id + " - ", output);
        Assert.Contains(best.id + " - ", output);

        // With one species left there is no second parent to pick, and nothing opens.
        Game.speciesManager.species.Remove(parents[1].speciesObject.id);
        Do("click Canvas/menuBarPanel/mainMenuBarLeftButton");
        // Run on a worker and bounded by ten seconds, so a click that never returns fails with a
        // TimeoutException instead of hanging the run.
        await Task.Run(() => Do("click " + left + "botBreedingPanelShowButton")).WaitAsync(System.TimeSpan.FromSeconds(10));
        Assert.False(Find("Canvas/botBreedingPanel").activeSelf);
    }

    [Fact]
    public void ASaveStateIsWrittenListedAndLoadedBack()
    {
        RunTwoSpecies();
        string[] species = Game.speciesManager.species.Keys.ToArray();
        // Stats kept per species, compared again after loading.
        int[] kept = Game.speciesManager.species.Values.Select(s => s.fitnessSortingBlock.storedStats.Count).ToArray();
        Do("click " + left + "trainingRoomSaveStateButton",
            "type Canvas/trainingRoomStateManagmentPanel/saveNameInputField first",
            "click Canvas/trainingRoomStateManagmentPanel/saveButton");
        // Written under the room's save-state folder, in a folder named as typed.
        Assert.True(File.Exists(Path.Combine(Game.trainingRoomData.saveStateDir, "first", "save_state.json")));

        Do("click Canvas/menuBarPanel/mainMenuBarLeftButton", "click " + left + "trainingRoomSaveStateButton");
        Assert.Equal("first", Text("Canvas/trainingRoomStateManagmentPanel/contentPanel/0/Label"));
        // Clicking the listed save loads it back, restoring the same species in the same order
        // with the same kept stats.
        Do("click Canvas/trainingRoomStateManagmentPanel/contentPanel/0");
        Assert.Equal(species, Game.speciesManager.species.Keys);
        Assert.Equal(kept, Game.speciesManager.species.Values.Select(s => s.fitnessSortingBlock.storedStats.Count));
        // At least one species kept stats, so the comparison is not of zeros alone.
        Assert.Contains(kept, k => k > 0);
        // The board is laid again, so bots have a spawn tile to start on.
        Do("frames 1");
        Transform board = Find("Board").transform;
        // The board again holds the 81 tiles of a new room, with the placed spawn tile among them.
        Assert.Equal(81, Enumerable.Range(0, board.childCount).Count(i => board.GetChild(i).GetComponent<TileObject>() != null));
        Assert.True(Game.boardManager.spawnTiles.Single() != null);
    }

    [Fact]
    public void ALoadedSaveStatesSpeciesBreedAgain()
    {
        RunTwoSpecies();
        // Saved and loaded straight through the game manager, without the panel.
        Game.SaveStateData("again");
        Game.LoadStateData(TrainingRoomSaveStateData.LoadFromLocal(Game.trainingRoomData.saveStateDir + "/again"));
        // These are the bots kept in the species' sorting blocks before any new spawn.
        BotController[] kept = Game.speciesManager.species.Values.SelectMany(s => s.fitnessSortingBlock.GetBotControllers()).ToArray();

        // Allows up to 90 frames for the first bot to appear.
        for (int i = 0; i < 90 && Game.botManager.bots.Count == 0; i++)
        {
            Do("frames 1");
        }
        Assert.NotEmpty(Game.botManager.bots);
        // Every new bot carries a neuron first made in a kept bot's net, so each was bred from the
        // loaded species.
        Assert.All(Game.botManager.bots.Values, b => Assert.Contains(b.nNet.neurons.Values, n => kept.Any(k => k.id == n.origenNNetId)));
        Assert.All(Game.botManager.bots.Values, b => Assert.Equal(1, b.nNet.generation));
    }

    [Fact]
    public void ExitClearsEverythingAndShowsTheMainMenu()
    {
        RunTwoSpecies();
        Do("click " + left + "exitButton");
        Assert.True(Find("Canvas/mainMenuPanel").activeSelf);
        Assert.False(Find("Canvas/menuBarPanel").activeSelf);
        // Exit empties the board, the bots and the species, and pauses the game.
        Assert.Equal(0, Find("Board").transform.childCount);
        Assert.Empty(Game.botManager.bots);
        Assert.Empty(Game.speciesManager.species);
        Assert.Equal(GameManager.GameMode.PAUSED, Game.gameMode);

        // A new room without a spawn tile then runs with no bot, fresh counts, no species of the
        // old run and, saved from the builder, no entity of the old run.
        Game.speciesManager.globalHighScore = 1; // two one-second bots may not have scored
        // The new room is second in the list, after Species, hence row 1.
        NewRoom("Empty");
        Do("click Canvas/trainingRoomListPanel/contentPanel/1", "frames 30");
        Assert.Empty(Game.botManager.bots);
        // The counts are reset even though the high score was set to 1.
        Assert.Contains("High Score: 0    Curr Generation: 0    Spawned this gen: 0 ", Text("Canvas/menuBarPanel/infoText"));
        Do("click Canvas/menuBarPanel/mainMenuBarLeftButton", "click " + left + "speciesListShowButton");
        Assert.Equal(0, Find("Canvas/speciesListPanel/speciesListSelectScrollViewGameObject/contentPanel").transform.childCount);
        // After the play toggle, the builder's save writes the room file that is read next.
        Do("click Canvas/speciesListPanel/closeButton", "click Canvas/menuBarPanel/togglePlayButton", "click Canvas/levelBuilderSidebar/levelBuilderSaveButton");
        Assert.Empty(TrainingRoomData.LoadFromLocal(Game.trainingRoomData.fileLoc).entities);
    }
}
