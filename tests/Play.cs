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

    /// <summary>All the program prints, its own logs and the actions' answers.</summary>
    public readonly StringWriter log = new StringWriter();

    public Play()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Console.SetOut(log);
        CTBrainMaker.STATIC_brainMakerConfigData = new BrainMakerConfigData();
        Start();
    }

    /// <summary>Starts the program again on the same data folder, past the one second wait.</summary>
    public void Start()
    {
        Scene.Build();
        Do("frames 31");
        Assert.True(Find("Canvas/mainMenuPanel").activeSelf);
    }

    /// <summary>Acts, and fails if the program printed an exception meanwhile.</summary>
    public string Do(params string[] lines)
    {
        string output = Try(lines);
        Assert.DoesNotContain("Exception", output);
        return output;
    }

    /// <summary>Acts, and returns what the program printed meanwhile.</summary>
    public string Try(params string[] lines)
    {
        int from = log.GetStringBuilder().Length;
        foreach (string line in lines)
        {
            Console.Write(Actions.Do(line));
        }
        return log.ToString().Substring(from);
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
    /// a generation, each living one second unless told otherwise.
    /// </summary>
    public void RunNewRoom(string name, int minSpeciesCount = 1, float lifespanSeconds = 1)
    {
        NewRoom(name);
        Do("click Canvas/trainingRoomListPanel/contentPanel/0/trainingRoomSingleEditButton");
        Place(3, 2, 2);
        Do("click Canvas/levelBuilderSidebar/levelBuilderSaveButton");
        Game.fitnessManager.simDurationSeconds = lifespanSeconds;
        Game.fitnessManager.maxBotCount = 2;
        Game.fitnessManager.fitnessManagerConfigData.maxSpawnCountPerGeneration = 2;
        Game.fitnessManager.fitnessManagerConfigData.minSpeciesCount = minSpeciesCount;
        Do("click Canvas/menuBarPanel/togglePlayButton");
    }

    /// <summary>
    /// Runs frames until the generation is reached, before its first bot spawns; fails past the
    /// frame limit.
    /// </summary>
    public void RunToGeneration(int generation)
    {
        for (int i = 0; i < 5000 && Game.fitnessManager.currentGeneration < generation; i++)
        {
            Do("frames 1");
        }
        Assert.Equal(generation, Game.fitnessManager.currentGeneration);
    }

    public void Dispose()
    {
        if (Directory.Exists(dataPath))
        {
            Directory.Delete(dataPath, true);
        }
    }
}
