/*
 * Fitness rule that punishes a bot for standing still. Any move resets the stuck counter, and once
 * the bot has stayed put long enough it loses health and receives a score event scaled by the
 * number of ticks stuck.
 */
using UnityEngine;

/**
 * If we stop moving, then punish?
 */
public class KeepMovingFitnessRule : BotFitnessController.BotFitnessRule {

	public Vector3 lastPosition;
	public int lastUpdateAge;

	public KeepMovingFitnessRule( BotFitnessController _botFitnessController, FitnessManagerConfigData.BotFitnessRuleData _botFitnessRuleData ) : base( _botFitnessController, _botFitnessRuleData ) {}


	public override BotFitnessController.BotFitnessScoreEvent Test( WorldEvent worldEvent ) {
		var selfPlayer = ( Player ) worldEvent.self;

		if ( worldEvent.self.transform.position != lastPosition ) {
			lastPosition = worldEvent.self.transform.position;
			lastUpdateAge = selfPlayer.bot.ageTicks;
			return null;
		}

		// This counts the bot's age ticks since its last move or last penalty. With
		// targetFrameRate 60 and timeScale 1, the bot must be stuck for 60 ticks. A scoreEffect of
		// -0.1 then gives -6, and the bot loses 60 health.
		int numberOfTimeStepsStuck = selfPlayer.bot.ageTicks - lastUpdateAge;

		// check if its been to short
		if ( numberOfTimeStepsStuck < ( Application.targetFrameRate / Time.timeScale ) ) {
			return null;
		}

		selfPlayer.ChangeHealth( ( -1 ) * numberOfTimeStepsStuck );

		BotFitnessController.BotFitnessScoreEvent botFitnessScoreEvent = new BotFitnessController.BotFitnessScoreEvent();
		botFitnessScoreEvent.notes = "Has not moved in " + numberOfTimeStepsStuck + " ticks";
		botFitnessScoreEvent.scoreEffect = botFitnessRuleData.scoreEffect * numberOfTimeStepsStuck;
		// Resetting the age here means the next penalty counts only the ticks since this one.
		lastUpdateAge = selfPlayer.bot.ageTicks;

		return botFitnessScoreEvent;

	}
}
