/*
 * A training room: its name, folder, tiles and entities, and its brain and fitness settings,
 * saved as training_room.json in its folder. Save states live in its save_states folder, one
 * folder each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

[Serializable]
public class TrainingRoomData : ICTSerializedData
{
    public string name;
    public string fileLoc;
    public List<Tile> tiles = new List<Tile>();
    public List<EntityData> entities = new List<EntityData>();
    public BrainMakerConfigData brainMakerConfigData = new BrainMakerConfigData();
    public FitnessManagerConfigData fitnessManagerConfigData = new FitnessManagerConfigData();

    [JsonIgnore]
    public string saveStateDir
    {
        get { return fileLoc + "/save_states"; }
    }

    [Serializable]
    public class Tile
    {
        public int x;
        public int y;
        public string type;

        public Tile(int x, int y, string type)
        {
            this.x = x;
            this.y = y;
            this.type = type;
        }
    }

    [Serializable]
    public class EntityData
    {
        public float x;
        public float y;
        public string type;

        public EntityData(float x, float y, string type)
        {
            this.x = x;
            this.y = y;
            this.type = type;
        }
    }

    public void Save()
    {
        CTSerializerHelper.Save(fileLoc + "/training_room.json", this);
    }

    public static TrainingRoomData LoadFromLocal(string folder)
    {
        return LoadFromLocal(folder, true);
    }

    /// <summary>
    /// With isFolder false the path is the JSON file itself. Null when it does not read as a room.
    /// </summary>
    public static TrainingRoomData LoadFromLocal(string path, bool isFolder)
    {
        return CTSerializerHelper.Load<TrainingRoomData>(isFolder ? path + "/training_room.json" : path);
    }

    public List<string> GetSaveStates()
    {
        if (!Directory.Exists(saveStateDir))
        {
            return new List<string>();
        }
        return Directory.GetDirectories(saveStateDir).Select(Path.GetFileName).OrderBy(n => n).ToList();
    }
}
