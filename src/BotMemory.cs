/*
 * Stores floats in sparse integer-addressed slots; setting a slot overwrites it, and reading a
 * slot never written returns 0 instead of throwing.
 */
using System.Collections;
using System.Collections.Generic;
using System;

[System.Serializable]
public class BotMemory
{
    public IDictionary<int, float> floatMemory = new Dictionary<int, float>();

    public void SetFloat(int memoryLocation, float value)
    {
        floatMemory[memoryLocation] = value;
    }

    public float GetFloat(int memoryLocation)
    {
        if (!floatMemory.ContainsKey(memoryLocation))
        {
            return 0;
        }

        return floatMemory[memoryLocation];
    }
}
