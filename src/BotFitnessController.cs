/*
 * Scores one bot's body by the training room's fitness rules. Every rule is tested on each world
 * event of the body and once a tick; a score event adds to the score, extends the bot's lifespan
 * by its effect, is kept in events and shown over the body.
 */
using System.Collections.Generic;

public class BotFitnessController
{
    public BotController botController;
    public float cumulativeScore;
    public List<BotFitnessScoreEvent> events = new List<BotFitnessScoreEvent>();
    protected List<BotFitnessRule> botFitnessRules = new List<BotFitnessRule>();

    public BotFitnessController(BotController _botController, FitnessManagerConfigData _fitnessManagerConfigData)
    {
        botController = _botController;
        foreach (FitnessManagerConfigData.BotFitnessRuleData botFitnessRuleData in _fitnessManagerConfigData.botFitnessRules)
        {
            botFitnessRules.Add(GameManager.instance.serializerHelper.InitFitnessRule(botFitnessRuleData, this));
        }
    }

    public void Test(WorldEvent worldEvent)
    {
        foreach (BotFitnessRule botFitnessRule in botFitnessRules)
        {
            BotFitnessScoreEvent botFitnessScoreEvent = botFitnessRule.Test(worldEvent);
            if (botFitnessScoreEvent == null)
            {
                continue;
            }

            cumulativeScore += botFitnessScoreEvent.scoreEffect;
            botController.maxLifeExpectancy += botFitnessScoreEvent.maxLifeExpectancyEffect;
            events.Add(botFitnessScoreEvent);
            botController.entity.ScoreEvent(botFitnessScoreEvent);
        }
    }

    public abstract class BotFitnessRule
    {
        public FitnessManagerConfigData.BotFitnessRuleData botFitnessRuleData;
        protected BotFitnessController botFitnessController;

        public BotFitnessRule(BotFitnessController _botFitnessController, FitnessManagerConfigData.BotFitnessRuleData _botFitnessRuleData)
        {
            botFitnessController = _botFitnessController;
            botFitnessRuleData = _botFitnessRuleData;
        }

        /// <summary>
        /// Null when the event earns nothing.
        /// </summary>
        public abstract BotFitnessScoreEvent Test(WorldEvent worldEvent);
    }

    public class BotFitnessScoreEvent
    {
        public float scoreEffect;
        public string notes;
        public float maxLifeExpectancyEffect;
    }
}
