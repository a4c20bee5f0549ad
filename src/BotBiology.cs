/*
 * Holds a bot's body colour as three channels from 0 to 1, either drawn at random or copied into a
 * new instance with small clamped shifts.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class BotBiology : ICTSerializedData
{
    public float r;

    public float g;

    public float b;

    public void PopulateRandom()
    {
        r = Random.Range(0, 255f) / 255f;
        g = Random.Range(0, 255f) / 255f;
        b = Random.Range(0, 255f) / 255f;
    }

    public BotBiology MutateRandom()
    {
        var mutated = new BotBiology();
        mutated.r = MutateColorField(r);
        mutated.g = MutateColorField(g);
        mutated.b = MutateColorField(b);
        return mutated;
    }

    protected float MutateColorField(float cF)
    {
        float max = 3f;
        // The shift lies between -0.03 and 0.03. For example, 0.99 plus 0.025 gives 1.015, which
        // is clamped to 1.
        var newVal = cF + Random.Range(max * -1, max) / 100f;
        if (newVal < 0)
        {
            newVal = 0;
        }

        if (newVal > 1)
        {
            newVal = 1;
        }

        return newVal;
    }
}
