/*
 * Turns a saved fitness rule record into a live rule object bound to a bot's fitness controller.
 * It chooses the rule class from the record's eventType string. Save and Load write and read the
 * data classes as JSON files.
 */
using System;
using System.IO;
using Newtonsoft.Json;

public class CTSerializerHelper {
    
    public CTSerializerHelper() {

    }

    // Note - Serializer stuff

    // Lists and settings that a class fills in its initialisers are replaced by the file's, not
    // added to; a member that the class does not have makes the file unreadable.
    static JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings {
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        MissingMemberHandling = MissingMemberHandling.Error,
    };

    public static void Save(string fileLoc, object data) {
        Directory.CreateDirectory(Path.GetDirectoryName(fileLoc));
        File.WriteAllText(fileLoc, JsonConvert.SerializeObject(data, Formatting.Indented, jsonSerializerSettings));
    }

    /// <summary>
    /// Null when the file is missing or is not JSON of that class.
    /// </summary>
    public static T Load<T>(string fileLoc) where T : class {
        if (!File.Exists(fileLoc)) {
            return null;
        }
        try {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(fileLoc), jsonSerializerSettings);
        } catch (JsonException) {
            return null;
        }
    }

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
