// The level builder, and switching between building and running.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BuilderTests : Play
{
    /// <summary>
    /// Opens the room through the edit button of the first listed entry, so it relies on the new
    /// room being listed first.
    /// </summary>
    void EditNewRoom()
    {
        NewRoom("Built");
        Do("click Canvas/trainingRoomListPanel/contentPanel/0/trainingRoomSingleEditButton");
    }

    [Fact]
    public void TheBuilderDrawsTilesPlacesEntitiesPansAndSaves()
    {
        EditNewRoom();
        // A new room is expected to have a tile in every cell of the 9 by 9 grid, x and y from 0
        // to 8, so 81 non-null tiles.
        Assert.Equal(81, Enumerable.Range(0, 9).SelectMany(x => Enumerable.Range(0, 9).Select(y => Game.boardManager.GetTile(x, y))).Count(t => t != null));
        string[] palette = Enumerable.Range(0, 8).Select(i => Text("Canvas/levelBuilderSidebar/contentPanel/" + i + "/text")).ToArray();
        // The indices used below follow this order: entry 4 is WaypointTile and entry 7 is
        // WoodenBox.
        Assert.Equal(new[] { "Floor1", "OuterWall1", "LavaTile", "SpawnTile", "WaypointTile", "ExitTile", "Bot", "WoodenBox" }, palette);

        Do("click Canvas/levelBuilderSidebar/contentPanel/4",
            "click Canvas/levelBuilderSidebar/placeObjectsButton",
            "press Canvas/levelBuilderMainPanel " + Screen(2, 2),
            "drag " + Screen(5, 4));
        // While the press is held, the drag from cell (2,2) to (5,4) shows 6 preview objects.
        // Release clears them and writes waypoint tiles, one of them at (4,3); the save below
        // counts 6.
        Assert.Equal(6, Game.menuManager.levelBuilderMainPanel.previewGameObjects.Count);
        Do("release Canvas/levelBuilderMainPanel " + Screen(5, 4));
        Assert.Empty(Game.menuManager.levelBuilderMainPanel.previewGameObjects);
        Assert.Equal("WaypointTile", Game.boardManager.GetTile(4, 3).GetRealType());

        // Entry 7 is placed at a point between cells, and the test expects that point to be kept
        // to two decimals rather than snapped.
        Place(7, 5.3f, 6.4f);
        Vector3 box = Game.entities.Values.Single().transform.position;
        Assert.Equal(5.3f, box.x, 2);
        Assert.Equal(6.4f, box.y, 2);

        Do("click Canvas/levelBuilderSidebar/moveCameraButton",
            "press Board/0 400 300",
            "drag 480 300");
        // The drag moves the pointer 80 pixels, a tenth of the 800-pixel width. The expected
        // camera x is the start 4 plus that tenth times 2 times 5, which gives 5.
        Assert.Equal(4 + 0.1f * 2 * 5, Camera.main.transform.position.x, 3);

        Do("click Canvas/levelBuilderSidebar/levelBuilderSaveButton");
        // The file is read back from disk to check what the builder wrote: 81 tiles, 6 of them
        // waypoints, and the one box.
        TrainingRoomData saved = TrainingRoomData.LoadFromLocal(Game.trainingRoomData.fileLoc);
        Assert.Equal(6, saved.tiles.Count(t => t.type == "WaypointTile"));
        Assert.Equal(81, saved.tiles.Count);
        Assert.Equal("WoodenBox", saved.entities.Single().type);

        // Opened again and saved at once, the room keeps the entity it loaded.
        Start();
        Do("click Canvas/mainMenuPanel/TrainingRoomsButton", "click Canvas/trainingRoomListPanel/contentPanel/0/trainingRoomSingleEditButton", "click Canvas/levelBuilderSidebar/levelBuilderSaveButton");
        Assert.Equal("WoodenBox", TrainingRoomData.LoadFromLocal(Game.trainingRoomData.fileLoc).entities.Single().type);
    }

    [Fact]
    public void ThePlayButtonSwitchesBetweenBuildingAndRunning()
    {
        RunNewRoom("Toggle");
        Assert.Equal(GameManager.GameMode.TRAINING_ROOM_SIMULATION_RUN, Game.gameMode);
        Assert.True(Find("Canvas/botListPanel").activeSelf);

        // Each click flips the mode. Building shows the sidebar and hides the bot list.
        Do("click Canvas/menuBarPanel/togglePlayButton");
        Assert.Equal(GameManager.GameMode.TRAINING_ROOM_LEVEL_BUILDER, Game.gameMode);
        Assert.True(Find("Canvas/levelBuilderSidebar").activeSelf);
        Assert.False(Find("Canvas/botListPanel").activeSelf);

        Do("click Canvas/menuBarPanel/togglePlayButton");
        Assert.Equal(GameManager.GameMode.TRAINING_ROOM_SIMULATION_RUN, Game.gameMode);
    }
}
