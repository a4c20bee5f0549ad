/*
 * Serializable list of entity type names that starts empty.
 */
using System.Collections.Generic;

[System.Serializable]
public class EntityFilterData : ICTSerializedData
{
    public IList<string> entityTypes = new List<string>();
}
