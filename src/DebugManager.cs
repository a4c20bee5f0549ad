/*
 * Draws what helps to watch a bot: lines that last until the next clear (the followed bot's eye
 * rays), tiles marked in a colour until Reset restores them (what the debug neuron sees), and the
 * breakdown of a net's genes by the species and the net they were born in.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugManager
{
    protected List<GameObject> debugLines = new List<GameObject>();
    protected IDictionary<TileObject, Color> markedTiles = new Dictionary<TileObject, Color>();
    protected BaseNeuron debugNeuron;

    public class NNetDebugData
    {
        public int totalGenomeCount;
        public IDictionary<string, int> speciesBreakdown = new Dictionary<string, int>();
        public IDictionary<string, int> botBreakdown = new Dictionary<string, int>();
    }

    public void ClearDebugLines()
    {
        foreach (GameObject debugLine in debugLines)
        {
            debugLine.SetActive(false);
            Object.Destroy(debugLine);
        }
        debugLines.Clear();
    }

    public void DrawDebug(Vector2 from, Vector2 to, Color color)
    {
        GameObject debugLine = new GameObject("DebugLine");
        LineRenderer lineRenderer = debugLine.AddComponent<LineRenderer>();
        lineRenderer.positionCount = 2;
        lineRenderer.SetPosition(0, from);
        lineRenderer.SetPosition(1, to);
        lineRenderer.startColor = color;
        lineRenderer.endColor = color;
        debugLines.Add(debugLine);
    }

    public void MarkDebugTile(TileObject tile, Color color)
    {
        SpriteRenderer spriteRenderer = tile.GetComponent<SpriteRenderer>();
        if (!markedTiles.ContainsKey(tile))
        {
            markedTiles.Add(tile, spriteRenderer.color);
        }
        spriteRenderer.color = color;
    }

    public void Reset()
    {
        foreach (KeyValuePair<TileObject, Color> markedTile in markedTiles)
        {
            if (markedTile.Key != null)
            {
                markedTile.Key.GetComponent<SpriteRenderer>().color = markedTile.Value;
            }
        }
        markedTiles.Clear();
    }

    /// <summary>
    /// That neuron alone is in debug mode.
    /// </summary>
    public void SetDebugNeuron(BaseNeuron neuron)
    {
        if (debugNeuron != null)
        {
            debugNeuron.debug = false;
        }
        Reset();
        debugNeuron = neuron;
        debugNeuron.debug = true;
    }

    public NNetDebugData DebugNNet(NNet nNet)
    {
        NNetDebugData nNetDebugData = new NNetDebugData();
        foreach (BaseNeuron neuron in nNet.neurons.Values)
        {
            nNetDebugData.totalGenomeCount++;
            Count(nNetDebugData.speciesBreakdown, neuron.origenSpecies ?? "unknown");
            Count(nNetDebugData.botBreakdown, neuron.origenNNetId ?? "unknown");
        }
        return nNetDebugData;
    }

    static void Count(IDictionary<string, int> breakdown, string key)
    {
        breakdown.TryGetValue(key, out int count);
        breakdown[key] = count + 1;
    }
}
