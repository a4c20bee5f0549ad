// The start, the room list, a new room and an import.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the first screens, starting from the scene Play builds on a fresh data folder. The tests
/// cover the save file created or loaded at start, the room list, a new room laid out from the
/// template, and imports of good and bad files. Import messages are read from the list panel's info
/// text.
/// </summary>
public class StartTests : Play
{
    string SaveFile => Path.Combine(dataPath, "save_data", "chaos_trainer.json");

    [Fact]
    public void StartShowsTheMainMenuAfterASecondAndCreatesOrLoadsTheSaveFile()
    {
        // The start has already written the game's save file into the fresh folder.
        Assert.True(File.Exists(SaveFile));
        Assert.Contains("File Path: " + dataPath + "/save_data/chaos_trainer.json", Text("Canvas/debugPanel/logText"));
        Assert.False(Find("Canvas/trainingRoomListPanel").activeSelf);

        // A save file with one room, written before the scene is rebuilt, must be loaded rather
        // than replaced.
        File.WriteAllText(SaveFile, "{\"trainingRooms\": [{\"name\": \"Kept\", \"fileLoc\": \"x\"}]}");
        Scene.Build();
        // At 29 frames the one-second wait is not over and the list panel still shows; two more
        // frames end the wait.
        Do("frames 29");
        Assert.True(Find("Canvas/trainingRoomListPanel").activeSelf);
        Do("frames 2");
        Assert.False(Find("Canvas/trainingRoomListPanel").activeSelf);
        Assert.Equal("Kept", Game.chaosTrainerData.trainingRooms.Single().name);
    }

    [Fact]
    public void TheRoomListShowsTheSavedRooms()
    {
        NewRoom("First");
        NewRoom("Second");
        // Restarting reads the rooms back from the save file, in the order they were made.
        Start();
        Do("click Canvas/mainMenuPanel/TrainingRoomsButton");
        Assert.Equal("First", Text("Canvas/trainingRoomListPanel/contentPanel/0/text"));
        Assert.Equal("Second", Text("Canvas/trainingRoomListPanel/contentPanel/1/text"));
        Assert.Equal(2, Find("Canvas/trainingRoomListPanel/contentPanel").transform.childCount);
    }

    [Fact]
    public void ANewRoomIsWrittenListedAndLaidOutFromTheTemplate()
    {
        NewRoom("My Room #1!");
        // The room's folder takes its name from the room name with "#" and "!" dropped.
        TrainingRoomData room = TrainingRoomData.LoadFromLocal(Path.Combine(dataPath, "save_data", "My Room 1"));
        Assert.Equal("My Room #1!", room.name);
        Assert.Equal("My Room #1!", Text("Canvas/trainingRoomListPanel/contentPanel/0/text"));
        // 81 tiles in all: 32 outer walls, seven lava tiles along y 4 from x 1 to 7, and 42 floor
        // tiles, so the template holds no spawn tile.
        Assert.Equal(81, room.tiles.Count);
        Assert.Equal(32, room.tiles.Count(t => t.type == "OuterWall1"));
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, room.tiles.Where(t => t.type == "LavaTile").Select(t => t.x));
        Assert.All(room.tiles.Where(t => t.type == "LavaTile"), t => Assert.Equal(4, t.y));
        Assert.Equal(42, room.tiles.Count(t => t.type == "Floor1"));
    }

    /// <summary>
    /// Types a path into the list panel, imports it and returns the message the panel shows.
    /// </summary>
    string Import(string path)
    {
        Do("click Canvas/mainMenuPanel/TrainingRoomsButton",
            "type Canvas/trainingRoomListPanel/fileLocInputField " + path,
            "click Canvas/trainingRoomListPanel/trainingRoomImportButton");
        return Text("Canvas/trainingRoomListPanel/infoText");
    }

    [Fact]
    public void AnImportedRoomIsCopiedIntoTheDataFolderAndListed()
    {
        // Saved outside save_data, so a successful import must copy it in.
        TrainingRoomData room = new TrainingRoomData { name = "Imported", fileLoc = Path.Combine(dataPath, "elsewhere") };
        room.tiles.Add(new TrainingRoomData.Tile(0, 0, "SpawnTile"));
        room.Save();

        Assert.Equal("Successfully Imported: Imported", Import(room.fileLoc + "/training_room.json"));
        // Copied into save_data under the room's name.
        Assert.Equal("SpawnTile", TrainingRoomData.LoadFromLocal(Path.Combine(dataPath, "save_data", "Imported")).tiles.Single().type);
        Assert.Equal("Imported", Text("Canvas/trainingRoomListPanel/contentPanel/0/text"));
        // The import also adds the room to the game's save file.
        Assert.Equal("Imported", ChaosTrainerData.LoadFromLocal(SaveFile).trainingRooms.Single().name);
    }

    [Fact]
    public void AnImportOfAnEmptyPathAMissingFileOrANonRoomFileShowsItsMessageInRed()
    {
        // A file that exists but is not JSON.
        string notARoom = Path.Combine(dataPath, "notes.json");
        File.WriteAllText(notARoom, "not json at all");

        Assert.Equal("Failed to import file. Path is messed up", Import(""));
        Assert.Equal(Color.red, Find("Canvas/trainingRoomListPanel/infoText").GetComponent<Text>().color);
        Assert.Equal("Failed to import file. File doesn't exist", Import(notARoom + ".missing"));
        Assert.Equal("Failed to import file. JSON parse failed", Import(notARoom));
        Assert.Equal(Color.red, Find("Canvas/trainingRoomListPanel/infoText").GetComponent<Text>().color);
        // No failed import adds a room.
        Assert.Empty(Game.chaosTrainerData.trainingRooms);
    }
}
