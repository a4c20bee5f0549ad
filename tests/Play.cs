// Builds the scene with the start's own code in a fresh data folder and acts as a player would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
    public readonly string dataPath = Path.Combine(Path.GetTempPath(), "play_" + Guid.NewGuid().ToString("N"));

    public Play()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        CTBrainMaker.STATIC_brainMakerConfigData = new BrainMakerConfigData();
        Start();
    }

    /// <summary>Starts the program again on the same data folder, past the one second wait.</summary>
    public void Start()
    {
        Scene.Build();
        Do("frames 31");
    }

    public string Do(params string[] lines)
    {
        string output = "";
        foreach (string line in lines)
        {
            output += Actions.Do(line);
        }
        return output;
    }

    public GameObject Find(string path) => Actions.Find(path);

    public string Text(string path) => Find(path).GetComponent<Text>().text;

    public string Screen(float x, float y)
    {
        Vector3 point = Camera.main.WorldToScreenPoint(new Vector3(x, y));
        return point.x + " " + point.y;
    }

    public GameManager Game => GameManager.instance;

    public string RoomFile(string folder) => File.ReadAllText(Path.Combine(dataPath, "save_data", folder, "training_room.json"));

    public void NewRoom(string name)
    {
        Do("click Canvas/mainMenuPanel/TrainingRoomsButton",
            "click Canvas/trainingRoomListPanel/trainingRoomNewButton",
            "type Canvas/trainingRoomEditPanel/trainingRoomNameInputField " + name,
            "click Canvas/trainingRoomEditPanel/trainingRoomSaveButton");
    }

    /// <summary>Places tile or entity number paletteIndex of the builder's palette at x, y.</summary>
    public void Place(int paletteIndex, float x, float y)
    {
        string at = Screen(x, y);
        Do("click Canvas/levelBuilderSidebar/contentPanel/" + paletteIndex,
            "click Canvas/levelBuilderSidebar/placeObjectsButton",
            "press Canvas/levelBuilderMainPanel " + at,
            "release Canvas/levelBuilderMainPanel " + at);
    }

    /// <summary>
    /// A new template room with a spawn tile at 2, 2, saved and running quick generations: two bots
    /// a generation, each living one second.
    /// </summary>
    public void RunNewRoom(string name, int minSpeciesCount = 1)
    {
        NewRoom(name);
        Do("click Canvas/trainingRoomListPanel/contentPanel/0/trainingRoomSingleEditButton");
        Place(3, 2, 2);
        Do("click Canvas/levelBuilderSidebar/levelBuilderSaveButton");
        Game.fitnessManager.simDurationSeconds = 1;
        Game.fitnessManager.maxBotCount = 2;
        Game.fitnessManager.fitnessManagerConfigData.maxSpawnCountPerGeneration = 2;
        Game.fitnessManager.fitnessManagerConfigData.minSpeciesCount = minSpeciesCount;
        Do("click Canvas/menuBarPanel/togglePlayButton");
    }

    /// <summary>Runs frames until the generation is reached, failing past the frame limit.</summary>
    public void RunToGeneration(int generation, int maxFrames = 3000)
    {
        for (int i = 0; i < maxFrames && Game.fitnessManager.currentGeneration < generation; i += 30)
        {
            Do("frames 30");
        }
        Assert.True(Game.fitnessManager.currentGeneration >= generation, "generation " + Game.fitnessManager.currentGeneration);
    }

    public void Dispose()
    {
        if (Directory.Exists(dataPath))
        {
            Directory.Delete(dataPath, true);
        }
    }
}
