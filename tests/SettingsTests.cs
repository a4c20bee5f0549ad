// A room's settings, brain settings and fitness settings.
using System.Linq;
using Xunit;

/// <summary>
/// Opens a new room's settings and its brain and fitness panels, and changes values through the
/// panels' fields and buttons. The tests then check the room file on disk, the running managers and
/// the lists shown, including that a bad value saves nothing and that rules can be added and
/// removed.
/// </summary>
public class SettingsTests : Play
{
    const string brain = "Canvas/brainMakerPanel/";
    const string fitness = "Canvas/fitnessManagerConfigPanel/";
    const string form = fitness + "botFitnessRuleEditForm/";

    /// <summary>
    /// Read from disk on each access, so its values show what the update wrote rather than what is
    /// held in memory.
    /// </summary>
    TrainingRoomData SavedRoom => TrainingRoomData.LoadFromLocal(Game.trainingRoomData.fileLoc);

    void OpenSettings()
    {
        // NewRoom ends on the room list, where the row's single button opens the room settings.
        NewRoom("Tuned");
        Do("click Canvas/trainingRoomListPanel/contentPanel/0/trainingRoomSingleButton");
    }

    [Fact]
    public void RoomSettingsOpenFromTheRoomAndFromTheLeftMenuAndLeadToBothPanels()
    {
        OpenSettings();
        Assert.True(Find("Canvas/trainingRoomSettingsPanel").activeSelf);
        Do("click Canvas/trainingRoomSettingsPanel/brainMakerSettingsButton");
        Assert.True(Find("Canvas/brainMakerPanel").activeSelf);
        Assert.False(Find("Canvas/trainingRoomSettingsPanel").activeSelf);
        // The brain panel hides the settings panel, so the settings are opened again from the list
        // row.
        Do("click Canvas/trainingRoomListPanel/contentPanel/0/trainingRoomSingleButton",
            "click Canvas/trainingRoomSettingsPanel/fitnessManagerSettingsButton");
        Assert.True(Find("Canvas/fitnessManagerConfigPanel").activeSelf);

        // A second, running room checks the left menu's way into the same panel.
        RunNewRoom("Running");
        Do("click Canvas/menuBarPanel/mainMenuBarLeftButton",
            "click Canvas/mainMenuBarLeftPanel/trainingRoomSettingsButton");
        Assert.True(Find("Canvas/trainingRoomSettingsPanel").activeSelf);
    }

    [Fact]
    public void BrainSettingsShowTheValuesAndUpdateSavesThemForNewBrains()
    {
        OpenSettings();
        Do("click Canvas/trainingRoomSettingsPanel/brainMakerSettingsButton");
        // These are the template room's brain defaults: two mutations a generation, with basic
        // noise inputs on.
        Assert.Equal("2", Game.menuManager.brainMakerPanel.NEATMutationsPerGenerationInputField.text);
        Assert.True(Game.menuManager.brainMakerPanel.ioBasicNoiseToggle.isOn);

        Do("type " + brain + "NEATMutationsPerGenerationInputField 5",
            "toggle " + brain + "ioBasicNoiseToggle off",
            "click " + brain + "updateButton");
        Assert.Equal(5, SavedRoom.brainMakerConfigData.NEATMutationsPerGeneration);
        NNet nNet = new NNet();
        // GenerateBrain reads the static brain config, so the update must reach that config for a
        // new brain to lack the noise input.
        CTBrainMaker.GenerateBrain().Populate(nNet);
        Assert.DoesNotContain(nNet.neurons.Values, n => n is CanHearNoiseInput);
    }

    [Fact]
    public void ABrainSettingThatIsNotANumberStopsTheUpdateAndNothingIsSaved()
    {
        OpenSettings();
        Do("click Canvas/trainingRoomSettingsPanel/brainMakerSettingsButton",
            "type " + brain + "NEATStartNeuronDepCountInputField 9",
            "type " + brain + "adjustBiasNeuronChanceInputField lots");
        // Try is used instead of Do because exception output is expected here.
        Assert.Contains("FormatException", Try("click " + brain + "updateButton"));
        // 6 is the default, so the 9 typed into a valid field was not saved either; the failing
        // field stops the whole update.
        Assert.Equal(6, SavedRoom.brainMakerConfigData.NEATStartNeuronDepCount);
    }

    [Fact]
    public void FitnessSettingsShowTheValuesAndRulesUpdateSavesAndNewRulesAreSaved()
    {
        OpenSettings();
        Do("click Canvas/trainingRoomSettingsPanel/fitnessManagerSettingsButton");
        // These are the template's defaults: ten spawns a generation and one default rule.
        Assert.Equal("10", Game.menuManager.fitnessManagerConfigPanel.maxSpawnCountPerGenerationInputField.text);
        Assert.Equal("TILE_ENTER Floor1 (1)", Text(fitness + "botFitnessRuleScrollView/Viewport/botFitnessRuleScrollViewContent/0/botFittnessRuleText"));

        Do("type " + fitness + "maxSpawnCountPerGenerationInputField 7", "click " + fitness + "updateButton");
        Assert.Equal(7, SavedRoom.fitnessManagerConfigData.maxSpawnCountPerGeneration);
        // The update reaches both the saved file and the running fitness manager.
        Assert.Equal(7, Game.fitnessManager.fitnessManagerConfigData.maxSpawnCountPerGeneration);

        // The new rule lands at index 1, after the default rule at 0, and the third tile toggle
        // selects the lava tile.
        Do("click " + fitness + "newBotFitnessRuleButton",
            "type " + form + "scoreEffectInputField 3",
            "toggle " + form + "tileFilterForm/tileMultiSelectScrollView/Viewport/tileMultiSelectScrollViewContent/2 on",
            "click " + form + "saveRuleButton");
        FitnessManagerConfigData.BotFitnessRuleData added = SavedRoom.fitnessManagerConfigData.botFitnessRules[1];
        Assert.Equal(3, added.scoreEffect);
        Assert.Equal(new[] { "LavaTile" }, added.tileFilterData.tileTypes);
        Assert.Equal(2, Find(fitness + "botFitnessRuleScrollView/Viewport/botFitnessRuleScrollViewContent").transform.childCount);
    }

    [Fact]
    public void ARemovedRuleLeavesTheSavedRulesAndTheList()
    {
        OpenSettings();
        Do("click Canvas/trainingRoomSettingsPanel/fitnessManagerSettingsButton",
            "click " + fitness + "botFitnessRuleScrollView/Viewport/botFitnessRuleScrollViewContent/0");
        // TrimEnd gives the form's own path without the trailing slash the constant keeps for its
        // children.
        Assert.True(Find(form.TrimEnd('/')).activeSelf);
        Do("click " + form + "removeRuleButton");
        // Removing the only rule empties the saved list and the shown list, and hides the form.
        Assert.Empty(SavedRoom.fitnessManagerConfigData.botFitnessRules);
        Assert.Equal(0, Find(fitness + "botFitnessRuleScrollView/Viewport/botFitnessRuleScrollViewContent").transform.childCount);
        Assert.False(Find(form.TrimEnd('/')).activeSelf);
    }
}
