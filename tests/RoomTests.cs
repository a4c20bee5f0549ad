// The save files: rooms, the game's file and save states.
using System.IO;
using Xunit;

/// <summary>
/// Saves a room made in code, loads it back from its folder and checks that tiles, entities, brain
/// settings and an emptied rule list survive, and that the game's save file lists it. It then
/// overwrites the room's JSON with bad content and checks that each bad file, and a missing folder,
/// loads as null.
/// </summary>
public class RoomTests : Play
{
    [Fact]
    public void ARoomSavesAndLoadsBackAndAnUnreadableOneLoadsAsNull()
    {
        TrainingRoomData room = Game.chaosTrainerData.CreateTraingingRoom("Saved", "Saved!");
        room.tiles.Add(new TrainingRoomData.Tile(1, 2, "LavaTile"));
        room.entities.Add(new TrainingRoomData.EntityData(1.5f, 2, "WoodenBox"));
        room.brainMakerConfigData.NEATMutationsPerGeneration = 7;
        // Emptied on purpose, because the load must keep the list empty.
        room.fitnessManagerConfigData.botFitnessRules.Clear();
        room.Save();

        TrainingRoomData loaded = TrainingRoomData.LoadFromLocal(room.fileLoc);
        Assert.Equal("Saved!", loaded.name);
        Assert.Equal("LavaTile", loaded.tiles[0].type);
        Assert.Equal(1.5f, loaded.entities[0].x);
        Assert.Equal(7, loaded.brainMakerConfigData.NEATMutationsPerGeneration);
        Assert.Empty(loaded.fitnessManagerConfigData.botFitnessRules);
        Assert.Equal("Saved!", ChaosTrainerData.LoadFromLocal(Game.chaosTrainerData.saveFileLoc).trainingRooms[0].name);

        // A number stands where the tile list belongs.
        File.WriteAllText(room.fileLoc + "/training_room.json", "{\"tiles\": 3}");
        Assert.Null(TrainingRoomData.LoadFromLocal(room.fileLoc));
        File.WriteAllText(room.fileLoc + "/training_room.json", "{\"unknown\": 1}");
        Assert.Null(TrainingRoomData.LoadFromLocal(room.fileLoc));
        Assert.Null(TrainingRoomData.LoadFromLocal(dataPath + "/missing"));
    }
}
