/*
 * Keeps a respawn count and scores keyed by integer, and averages the score values. With no
 * scores, the float division gives NaN.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BotControllerScoreData : ICTSerializedData
{
    public int respawnCount;

    public IDictionary<int, float> scores = new Dictionary<int, float>();

    public float GetMeanScore()
    {
        float sum = 0;
        foreach (var score in scores.Values)
        {
            sum += score;
        }

        return sum / scores.Count;
    }
}
