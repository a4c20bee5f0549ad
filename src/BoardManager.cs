/*
 * Builds a training room board by instantiating tile and entity prefabs under one parent
 * transform, and records each tile in a sparse column-then-row grid keyed by truncated integer
 * coordinates. SetupScene stores the room data and then lays it out. AddTile keeps one tile per
 * cell, and GetTile reads that grid. Saving walks the grid for tiles but takes entities from the
 * game manager's entity collection, and writes both into the game manager's shared room data.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoardManager : MonoBehaviour
{
    [Header("Training Room")]
    public TrainingRoomData trainingRoomData;

    [Header("Misc")] public GameObject exit;

    public Transform boardHolder;

    public BoardGameObject boardGameObject;
    public int columns = 8;

    public IDictionary<string, GameObject> tileDict = new Dictionary<string, GameObject>();

    public int rows = 8;

    /// <summary>
    /// The outer key is x and the inner key is y. A cell exists only after a tile has been added
    /// there, so lookups must check both levels.
    /// </summary>
    private IDictionary<int, IDictionary<int, TileObject>> grid = new Dictionary<int, IDictionary<int, TileObject>>();

    public List<SpawnTile> spawnTiles = new List<SpawnTile>();

    /// <summary>
    /// Needs trainingRoomData and boardGameObject to be set first. Tiles go through AddTile so they
    /// enter the grid, while entities are instantiated directly and handed to the game manager's
    /// entity list, which a save writes.
    /// </summary>
    private void BoardSetup()
    {
        boardHolder = boardGameObject.gameObject.transform;
        for (var i = 0; i < trainingRoomData.tiles.Count; ++i)
        {
            var tile = trainingRoomData.tiles[i];
            AddTile(tile.type, new Vector3(tile.x, tile.y));
        }
        for (var i = 0; i < trainingRoomData.entities.Count; ++i)
        {
            var entityData = trainingRoomData.entities[i];
            var entityPrefab = GameManager.instance.prefabManager.GetEntity(entityData.type);
            var newGameObject = Instantiate(entityPrefab, new Vector3(entityData.x, entityData.y), Quaternion.identity);
            var entityObject = newGameObject.GetComponent<EntityObject>();
            newGameObject.transform.SetParent(boardHolder);
            GameManager.instance.AddEntityToList(entityObject);
        }
    }


    /// <summary>
    /// Returns null for any cell with no tile instead of throwing.
    /// </summary>
    public TileObject GetTile(int x, int y)
    {
        if (!grid.ContainsKey(x))
        {
            return null;
        }

        if (!(grid[x].ContainsKey(y)))
        {
            return null;
        }

        return grid[x][y];
    }


    public void SetupScene(TrainingRoomData _trainingRoomData)
    {
        Debug.Log("Setting Up Training Room");
        trainingRoomData = _trainingRoomData;
        BoardSetup();
    }

    public GameObject AddEntity(string prefabName, Vector3 vector)
    {
        return AddEntity(prefabName, vector, Quaternion.identity);
    }

    public GameObject AddEntity(string prefabName, Vector3 vector, Quaternion rot)
    {
        var prefab = GameManager.instance.prefabManager.GetEntity(prefabName);
        var go = Instantiate(prefab, vector, rot);
        go.transform.SetParent(boardHolder);
        return go;
    }

    public GameObject AddTile(string prefabName, Vector3 vector)
    {
        var prefab = GameManager.instance.prefabManager.GetTile(prefabName);
        var go = Instantiate(prefab, vector, Quaternion.identity);
        go.transform.SetParent(boardHolder);
        // The int cast truncates the coordinates, so a tile at (2.7, -0.5) lands in cell (2, 0).
        if (!grid.ContainsKey((int) vector.x))
        {
            grid.Add((int) vector.x, new Dictionary<int, TileObject>());
        }

        // An existing tile in the cell is hidden, not destroyed, and dropped from the grid so the
        // new tile replaces it.
        if (grid[(int) vector.x].ContainsKey((int) vector.y))
        {
            if (grid[(int) vector.x][(int) vector.y] != null)
            {
                var target = grid[(int) vector.x][(int) vector.y];
                target.gameObject.SetActive(false);
            }

            grid[(int) vector.x].Remove((int) vector.y);
        }

        var tileObject = go.GetComponent<TileObject>();
        tileObject.Setup();
        grid[(int) vector.x].Add((int) vector.y, tileObject);
        return go;
    }

    public TrainingRoomData SaveTrainingRoom()
    {
        // The game manager's room data object is overwritten in place, so the returned value is
        // that same shared instance.
        var data = GameManager.instance.trainingRoomData;
        data.tiles = new List<TrainingRoomData.Tile>();
        foreach (var x in grid.Keys)
        foreach (var y in grid[x].Keys)
        {
            var tile = grid[x][y];
            if (tile != null)
            {
                data.tiles.Add(tile.ToTileData());
            }
        }

        data.entities = new List<TrainingRoomData.EntityData>();
        foreach (var entityObject in GameManager.instance.entities.Values)
        {
            data.entities.Add(entityObject.ToEntityData());
        }

        return data;
    }
}
