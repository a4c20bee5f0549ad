/*
 * Keeps a registry of bot controllers keyed by id and creates bots in three ways: fresh ones with
 * a random brain and biology, children built from a parent's serialized network and mutated
 * biology, or a respawn that resets an existing controller in place. Tick advances only bots with
 * an attached entity. Removal happens in two steps: Remove only queues an id, and CleanUpBotList
 * later destroys the entity and drops the entry, so the dictionary is never changed while Tick
 * enumerates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BotManager : MonoBehaviour
{
    /// <summary>
    /// Running counter that is added to every new id and incremented once per created bot, so ids
    /// differ even within one generation.
    /// </summary>
    public int botCount;
    public IDictionary<string, BotController> bots = new Dictionary<string, BotController>();

    /// <summary>
    /// Ids waiting for CleanUpBotList; nothing leaves the bots dictionary until that runs.
    /// </summary>
    protected List<string> toRemove = new List<string>();

    public void Tick()
    {
        foreach (string botId in bots.Keys)
        {
            // Bots without an entity, such as one whose entity was cleared at respawn, stay
            // registered but are skipped.
            if (bots[botId].HasAttachedEntity())
            {
                bots[botId].Tick();
            }
        }
    }

    public BotController GetBot(string _key)
    {
        return bots[_key];
    }

    public ICollection<string> BotIds()
    {
        return bots.Keys;
    }

    public BotController InitNewBot()
    {
        return InitNewBot(null);
    }

    public void Remove(string botId)
    {
        toRemove.Add(botId);
    }

    public void CleanUpBotList()
    {
        foreach (string botId in toRemove)
        {
            // Skips ids that were queued twice or are already removed, so cleanup does not throw
            // on them.
            if (bots.ContainsKey(botId))
            {
                Destroy(bots[botId].entity.gameObject);
                bots.Remove(botId);
            }
        }

        toRemove = new List<string>();
    }

    public BotController InitNewBot(BotController parentBotController)
    {
        return InitNewBot(parentBotController, true);
    }

    public BotController InitNewBot(BotController parentBotController, bool spawnAsParent)
    {
        BrainMaker botBrainMaker = CTBrainMaker.GenerateBrain();

        NNet net = null;
        BotController newBotController = null;

        // Respawn path: the given controller itself is reused, its entity dropped, re-registered
        // if absent, given a new fitness controller and reset; botCount is not incremented.
        if (!spawnAsParent)
        {
            newBotController = parentBotController;

            if (newBotController.entity != null)
            {
                Destroy(newBotController.entity.gameObject);
                newBotController.entity = null;
            }

            if (!bots.ContainsKey(newBotController.id))
            {
                bots.Add(newBotController.id, newBotController);
            }

            newBotController.botFitnessController = GameManager.instance.fitnessManager.GetNewBotFitnessController(newBotController);
            newBotController.Reset();

            return newBotController;
        }

        if (parentBotController == null)
        {
            int generaton = 0;
            if (net != null)
            {
                generaton = net.generation;
            }
            else
            {
                net = new NNet();
            }

            // A fresh bot gets generation 0, so with botCount 7 the id is "bot_0_7".
            string id = "bot_" + generaton + "_" + botCount;

            newBotController = new BotController(id);
            botBrainMaker.Populate(net);

            newBotController.botBiology = new BotBiology();
            newBotController.botBiology.PopulateRandom();
        }
        else
        {
            var serializedNet = parentBotController.nNet.GetSerializer();

            // Child ids use the parent's generation plus one, so parent generation 3 and botCount
            // 7 give "bot_4_7", matching the increment applied to nNetSibling below.
            string id = "bot_" + (parentBotController.nNet.generation + 1) + "_" + botCount;

            newBotController = new BotController(id);
            NNet nNetSibling = botBrainMaker.ParseNNetData(serializedNet);

            nNetSibling.generation = nNetSibling.generation + 1;

            botBrainMaker.SetParentBotController1(parentBotController);
            botBrainMaker.Populate(nNetSibling);

            newBotController.botBiology = parentBotController.botBiology.MutateRandom();

            net = nNetSibling;
        }

        bots.Add(newBotController.id, newBotController);
        newBotController.AttachBrain(net);

        newBotController.botFitnessController = GameManager.instance.fitnessManager.GetNewBotFitnessController(newBotController);

        botCount++;

        newBotController.maxLifeExpectancy = GameManager.instance.fitnessManager.simDurationSeconds;

        return newBotController;
    }
}
