/*
 * Turns a saved fitness rule record into a live rule object bound to a bot's fitness controller.
 * It chooses the rule class from the record's eventType string.
 */
using System;

public class CTSerializerHelper {
    
    public CTSerializerHelper() {

    }

    // Note - Serializer stuff

    public BotFitnessController.BotFitnessRule InitFitnessRule(
        FitnessManagerConfigData.BotFitnessRuleData botFitnessRuleData, BotFitnessController _botFitnessController) {
            switch (botFitnessRuleData.eventType) {
                // The two spellings both produce the same tile-enter rule.
                case "TILE_ENTER":
                case "TileEnterFitnessRule":
                    return new TileEnterFitnessRule(_botFitnessController, botFitnessRuleData);
                case "KeepMovingFitnessRule":
                    return new KeepMovingFitnessRule(_botFitnessController, botFitnessRuleData); 

                default:
                    // An unknown type string throws, stopping the rule from being built.
                    throw new Exception("No FitnessRule found with type: " + botFitnessRuleData.eventType);
            }
    }

}
