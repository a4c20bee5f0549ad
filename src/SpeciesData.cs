/*
 * The saved form of a species: its stats, its high score history, its kept scores, and the nets
 * and biology of its kept bots by bot id.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SpeciesData : ICTSerializedData
{
    public string id;
    public int speciesAge;
    public int startAge;
    public int generationsSinceLastImprovment;
    public float lastMeanScore;
    public float lastHighScore;
    public float currentHighScore;
    public Dictionary<int, float> historicalHighScores = new Dictionary<int, float>();
    public FitnessSortingBlockData fitnessSortingBlockData = new FitnessSortingBlockData();
    public List<NNetData> nNets = new List<NNetData>();
    public Dictionary<string, BotBiology> botBiologies = new Dictionary<string, BotBiology>();
}
