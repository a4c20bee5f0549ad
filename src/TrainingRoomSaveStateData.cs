/*
 * A saved state of a training room's run: its species, written as save_state.json in the state's
 * own folder.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TrainingRoomSaveStateData : ICTSerializedData
{
    public string fileLoc;
    public List<SpeciesData> species = new List<SpeciesData>();

    public void Save()
    {
        CTSerializerHelper.Save(fileLoc + "/save_state.json", this);
    }

    public static TrainingRoomSaveStateData LoadFromLocal(string folder)
    {
        return CTSerializerHelper.Load<TrainingRoomSaveStateData>(folder + "/save_state.json");
    }
}
