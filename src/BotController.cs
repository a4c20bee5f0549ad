/*
 * One bot's mind across its bodies: its net, biology, memory, fitness and species. Attach gives
 * it a body and listens to that body's world events, which are kept for one tick and scored by
 * the fitness controller. Each tick ages the bot, records the body's position, runs the net
 * (inputs evaluate, hidden layers then outputs take their weighted sums, and the outputs that
 * links feed act) and kills a body that has outlived its lifespan.
 */
using System.Collections.Generic;
using UnityEngine;

public class BotController
{
    public string id;
    public Player entity;
    public NNet nNet;
    public BotBiology botBiology;
    public BotFitnessController botFitnessController;
    public SpeciesObject speciesObject;
    public BotMemory memory = new BotMemory();

    /// <summary>
    /// The body's world events since the last tick.
    /// </summary>
    public List<TickEvent> tickEvents = new List<TickEvent>();

    public float ageSeconds;
    public int ageTicks;
    public float maxLifeExpectancy;

    /// <summary>
    /// One list of positions per body, drawn by the detail panel's Follow.
    /// </summary>
    public List<List<Vector2>> debugPositionTracking = new List<List<Vector2>>();

    public BotController(string _id)
    {
        id = _id;
    }

    public bool HasAttachedEntity()
    {
        return entity != null;
    }

    public void Attach(Player _entity)
    {
        entity = _entity;
        entity.bot = this;
        entity.SetBotBiology(botBiology);
        entity.onWorldEvent.AddListener(WorldEventListener);
        debugPositionTracking.Add(new List<Vector2>());
    }

    protected void WorldEventListener(WorldEvent worldEvent)
    {
        tickEvents.Add(worldEvent);
        botFitnessController.Test(worldEvent);
    }

    /// <summary>
    /// The neurons act for this bot, and the bot joins the species its net fits (unless it already
    /// has one). Genes new to this net are marked as born here.
    /// </summary>
    public void AttachBrain(NNet _nNet)
    {
        nNet = _nNet;
        nNet.id = id;
        if (speciesObject == null)
        {
            GameManager.instance.speciesManager.AddBot(this);
        }

        foreach (BaseNeuron neuron in nNet.neurons.Values)
        {
            neuron.bot = this;
            if (neuron.origenNNetId == null)
            {
                neuron.origenNNetId = id;
                neuron.origenGen = nNet.generation;
                neuron.origenSpecies = speciesObject.id;
            }
        }
    }

    /// <summary>
    /// Called by the body's Start: its first tracked position is where it spawned.
    /// </summary>
    public void InitSpawned()
    {
        debugPositionTracking[debugPositionTracking.Count - 1].Add(entity.transform.position);
    }

    /// <summary>
    /// Readies the bot for a new body: a fresh age, memory and lifespan.
    /// </summary>
    public void Reset()
    {
        ageSeconds = 0;
        ageTicks = 0;
        memory = new BotMemory();
        tickEvents.Clear();
        maxLifeExpectancy = GameManager.instance.fitnessManager.simDurationSeconds;
    }

    public void Tick()
    {
        if (!entity.isAlive())
        {
            return;
        }

        ageTicks++;
        ageSeconds += Time.deltaTime;
        debugPositionTracking[debugPositionTracking.Count - 1].Add(entity.transform.position);

        foreach (InputNeuron inputNeuron in nNet.inputNeurons.Values)
        {
            inputNeuron.Evaluate();
        }
        foreach (IDictionary<string, HiddenNeuron> layer in nNet.hiddenNeuronLayers.Values)
        {
            foreach (HiddenNeuron hiddenNeuron in layer.Values)
            {
                hiddenNeuron.Activate();
            }
        }
        foreach (OutputNeuron outputNeuron in nNet.outputNeurons.Values)
        {
            float score = outputNeuron.Activate();
            // An output that no enabled link feeds is not wired into the net and does not act.
            if (outputNeuron.dependencies.Exists(d => d.enabled))
            {
                outputNeuron.Execute(score);
            }
        }

        // Rules such as KeepMovingFitnessRule look at the bot once a tick as well.
        botFitnessController.Test(new WorldEvent("TICK", entity));

        if (ageSeconds > maxLifeExpectancy)
        {
            entity.ChangeHealth(-entity.health);
        }
        tickEvents.Clear();
    }
}
