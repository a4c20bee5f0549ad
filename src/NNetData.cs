/*
 * The saved form of a net: each neuron's class name, its values as strings and its links by the
 * id of the neuron they feed on. Save writes it as a JSON file in the training room's bots folder.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class NNetData : ICTSerializedData
{
    public string id;
    public int generation;
    public List<NeuronData> neurons = new List<NeuronData>();

    public void Save()
    {
        CTSerializerHelper.Save(GameManager.instance.trainingRoomData.fileLoc + "/bots/" + id + ".json", this);
    }

    [Serializable]
    public class NeuronData
    {
        public string type;
        public Dictionary<string, string> values = new Dictionary<string, string>();
        public List<NeuronDepData> dependencies = new List<NeuronDepData>();

        public NeuronData(string type)
        {
            this.type = type;
        }

        /// <summary>
        /// Null for a key never set.
        /// </summary>
        public string Get(string key)
        {
            string value;
            values.TryGetValue(key, out value);
            return value;
        }

        public void Set(string key, string value)
        {
            values[key] = value;
        }
    }

    [Serializable]
    public class NeuronDepData
    {
        public string depNeuronId;
        public float weight;
        public bool enabled;
        public int innovationNumber;

        public NeuronDepData()
        {
        }

        public NeuronDepData(NeuronDep neuronDep)
        {
            depNeuronId = neuronDep.depNeuron.id;
            weight = neuronDep.weight;
            enabled = neuronDep.enabled;
            innovationNumber = neuronDep.innovationNumber;
        }
    }
}
