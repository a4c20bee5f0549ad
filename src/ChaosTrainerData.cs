/*
 * The game's save file: its settings and the list of training rooms, each by name and folder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ChaosTrainerData : ICTSerializedData
{
    public string saveFileLoc;
    public GameConfigData gameConfigData = new GameConfigData();
    public List<TrainingRoomBasicData> trainingRooms = new List<TrainingRoomBasicData>();

    [Serializable]
    public class TrainingRoomBasicData
    {
        public string name;
        public string fileLoc;

        public TrainingRoomBasicData(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Null when there is no readable save file.
    /// </summary>
    public static ChaosTrainerData LoadFromLocal(string file)
    {
        ChaosTrainerData chaosTrainerData = CTSerializerHelper.Load<ChaosTrainerData>(file);
        if (chaosTrainerData != null)
        {
            chaosTrainerData.saveFileLoc = file;
        }
        return chaosTrainerData;
    }

    public void Save()
    {
        CTSerializerHelper.Save(saveFileLoc, this);
    }

    /// <summary>
    /// A new room in save_data/folderName, listed and saved in this file; the room itself is
    /// written by its own Save.
    /// </summary>
    public TrainingRoomData CreateTraingingRoom(string folderName, string name)
    {
        TrainingRoomData trainingRoomData = new TrainingRoomData();
        trainingRoomData.name = name;
        trainingRoomData.fileLoc = Application.persistentDataPath + "/save_data/" + folderName;

        TrainingRoomBasicData trainingRoomBasicData = new TrainingRoomBasicData(name);
        trainingRoomBasicData.fileLoc = trainingRoomData.fileLoc;
        trainingRooms.Add(trainingRoomBasicData);
        Save();

        return trainingRoomData;
    }
}
