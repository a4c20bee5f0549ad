/*
 * Fitness rule that scores a bot for entering tiles of listed types, optionally only for tiles not
 * touched before and only when climbing higher. The checks run in this order: event type, climb
 * height, uniqueness, then tile type, and any of them can reject the event. highestY starts at
 * -1000, so the first tile entered always passes the climb check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TileEnterFitnessRule : BotFitnessController.BotFitnessRule {


	public IList<string> tilesTouched = new List<string>();
	public float highestY = -1000;

	public TileEnterFitnessRule(BotFitnessController _botFitnessController, FitnessManagerConfigData.BotFitnessRuleData _botFitnessRuleData) : base(_botFitnessController, _botFitnessRuleData) {}



	/**
	 * If we hit the tile
	 */
	public override BotFitnessController.BotFitnessScoreEvent Test( WorldEvent worldEvent ) {

		if ( "TILE_ENTER" != worldEvent.eventType ) {
			return null;
		}

		// Climber mode ( it has to get higher up )
		if ( botFitnessRuleData.tileFilterData.forceClimb ) {
			// In climb mode a tile must be strictly higher than the best height so far. highestY
			// is updated even when a later check rejects the tile.
			if ( worldEvent.tileObject.gameObject.transform.position.y <= highestY ) {
				return null;
			}
			
		}
		highestY = worldEvent.tileObject.gameObject.transform.position.y;
		

		if ( botFitnessRuleData.tileFilterData.uniqueObjects ) {
			// Tiles are told apart by their position written as "x,y", so each spot counts once
			// for this rule.
			string tilePosition = "" + worldEvent.tileObject.gameObject.transform.position.x + "," + worldEvent.tileObject.gameObject.transform.position.y;
			if ( tilesTouched.Contains( tilePosition ) ) {
				return null;
			}

			// The spot is recorded before the type check, so a tile of an unlisted type is also
			// marked as touched.
			tilesTouched.Add( tilePosition );
		}

		if ( !botFitnessRuleData.tileFilterData.TestTile( 
			worldEvent.tileObject
		) ) {
			return null;
		}

		BotFitnessController.BotFitnessScoreEvent botFitnessScoreEvent = new BotFitnessController.BotFitnessScoreEvent();
		botFitnessScoreEvent.scoreEffect = botFitnessRuleData.scoreEffect;

		//We are transverse, therefore we want to take into account the height compared to the global
		if ( !botFitnessRuleData.yMultipier.Equals( -1.0f ) ) {
			// The height is offset by 6 before scaling. A scoreEffect of 1, a tile at y 2 and a
			// yMultipier of 0.5 give 1 * 8 * 0.5 = 4. A yMultipier of -1 leaves the score
			// unscaled.
			botFitnessScoreEvent.scoreEffect = botFitnessScoreEvent.scoreEffect * ( worldEvent.tileObject.gameObject.transform.position.y + 6 ) * botFitnessRuleData.yMultipier;
		}

		botFitnessScoreEvent.maxLifeExpectancyEffect = botFitnessRuleData.maxLifeExpectancyEffect;
		botFitnessScoreEvent.notes = botFitnessRuleData.eventType + " - " + worldEvent.tileObject.GetRealType();

		return botFitnessScoreEvent;
	}
}
