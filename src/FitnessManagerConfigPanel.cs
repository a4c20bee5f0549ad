/*
 * Edits the fitness manager settings and the list of scoring rules. Show hides the other overlays,
 * copies the config into the controls, and rebuilds one button per rule. Choosing a rule button,
 * or creating a new rule, opens the shared edit form on that rule object. When the form saves or
 * removes a rule, the panel saves the training room data, rebuilds the buttons, and hands the
 * config to the fitness manager. The update button parses the general fields back into the config,
 * saves, and then hands it over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FitnessManagerConfigPanel : MonoBehaviour
{
    public Button closeButton;
    public Toggle forceNewFitnessSortingBlockEachGenerationToggle;
    public InputField maxSpawnCountPerGenerationInputField;
    public InputField maxTopFittestSorageCountPerGenerationInputField;
    public InputField speciesMaxGenerationsSinceLastImprovmentField;
    public InputField speciesMaxTurnsToOptimizeBeforeSubjectToExtinctionField;
    public InputField minSpeciesCountInputField;
    public InputField maxTopFittestSpeciesSorageCountPerGenerationInputField;
    public Toggle randomizeSpawnPositionToggle;
    public Toggle spawnSpeciesWeightByScoreToggle;
    public Button updateButton;

    // Rules
    public Button newBotFitnessRuleButton;
    public Transform botFitnessRuleScrollViewContent;
    /// <summary>
    /// Serves as a template object that is cloned once per rule; it is not used as a button itself.
    /// </summary>
    public GameObject botFitnessRuleButton;
    public BotFitnessRuleEditForm botFitnessRuleEditForm;
    /// <summary>
    /// Tracks the buttons that currently exist so UpdateButtons can destroy them before it
    /// rebuilds; it holds one entry per rule in the config.
    /// </summary>
    public List<BotFitnessRuleButton> botFitnessRuleButtons = new List<BotFitnessRuleButton>();



    // Start is called before the first frame update
    void Start()
    {
        closeButton.onClick.AddListener(CloseButtonClickEvent);
        updateButton.onClick.AddListener(UpdateButtonClickEvent);




        // The edit form starts hidden and opens only when a rule is selected or created.
        botFitnessRuleEditForm.gameObject.SetActive(false);
        botFitnessRuleEditForm.onSave.AddListener(BotFitnessRuleEditFormSaveEvent);
        botFitnessRuleEditForm.onRemove.AddListener(BotFitnessRuleEditFormRemoveEvent);
        newBotFitnessRuleButton.onClick.AddListener(NewBotFitnessRuleButtonClickEvent);
    }

    public void Show()
    {
        // only one cumstom menu at a time
        GameManager.instance.menuManager.HideOverlays();

        gameObject.SetActive(true);
        // A null rule list is replaced with an empty one so that the rebuild loop and the Add in
        // NewBotFitnessRuleButtonClickEvent have a list to work on.
        if (GameManager.instance.trainingRoomData.fitnessManagerConfigData.botFitnessRules == null)
        {
            GameManager.instance.trainingRoomData.fitnessManagerConfigData.botFitnessRules = new List<FitnessManagerConfigData.BotFitnessRuleData>();
        }

        forceNewFitnessSortingBlockEachGenerationToggle.isOn = GameManager.instance.trainingRoomData.fitnessManagerConfigData.forceNewFitnessSortingBlockEachGeneration;
        maxSpawnCountPerGenerationInputField.text = GameManager.instance.trainingRoomData.fitnessManagerConfigData.maxSpawnCountPerGeneration.ToString();
        maxTopFittestSorageCountPerGenerationInputField.text = GameManager.instance.trainingRoomData.fitnessManagerConfigData.maxTopFittestSorageCountPerGeneration.ToString();
        speciesMaxGenerationsSinceLastImprovmentField.text = GameManager.instance.trainingRoomData.fitnessManagerConfigData.speciesMaxGenerationsSinceLastImprovment.ToString();
        speciesMaxTurnsToOptimizeBeforeSubjectToExtinctionField.text = GameManager.instance.trainingRoomData.fitnessManagerConfigData.speciesMaxTurnsToOptimizeBeforeSubjectToExtinction.ToString();
        minSpeciesCountInputField.text = GameManager.instance.trainingRoomData.fitnessManagerConfigData.minSpeciesCount.ToString();
        maxTopFittestSpeciesSorageCountPerGenerationInputField.text = GameManager.instance.trainingRoomData.fitnessManagerConfigData.maxTopFittestSpeciesSorageCountPerGeneration.ToString();
        randomizeSpawnPositionToggle.isOn = GameManager.instance.trainingRoomData.fitnessManagerConfigData.randomizeSpawnPosition;
        spawnSpeciesWeightByScoreToggle.isOn = GameManager.instance.trainingRoomData.fitnessManagerConfigData.spawnSpeciesWeightByScore;

        UpdateButtons();
    }

    /// <summary>
    /// Rebuilds the rule list from scratch: it destroys every tracked button, then creates one per
    /// rule in config order. Entries already destroyed elsewhere compare equal to null in Unity and
    /// are skipped.
    /// </summary>
    public void UpdateButtons()
    {
        foreach (BotFitnessRuleButton b in botFitnessRuleButtons)
        {

            if (b != null)
            {
                // The button is deactivated first so it disappears at once, because Destroy only
                // takes effect at the end of the frame.
                b.gameObject.SetActive(false);
                GameObject.Destroy(b.gameObject);
                GameObject.Destroy(b);
            }

        }
        botFitnessRuleButtons.Clear();

        // This iterates the config list directly, so the list must not be changed while the
        // rebuild runs.
        foreach (FitnessManagerConfigData.BotFitnessRuleData botFitnessRule in GameManager.instance.trainingRoomData.fitnessManagerConfigData.botFitnessRules)
        {
            AddBotFitnessRuleButton(botFitnessRule);
        }
    }

    /// <summary>
    /// Clones the template, parents it under the scroll view content, binds it to the rule, and
    /// subscribes to its select event. Passing false to SetParent keeps the clone's local layout
    /// values instead of preserving its world position.
    /// </summary>
    public void AddBotFitnessRuleButton(FitnessManagerConfigData.BotFitnessRuleData _botFitnessRule)
    {
        GameObject newButtonObj = GameObject.Instantiate(botFitnessRuleButton);
        newButtonObj.transform.SetParent(null);
        newButtonObj.SetActive(true);
        newButtonObj.transform.SetParent(botFitnessRuleScrollViewContent, false);
        BotFitnessRuleButton newButton = newButtonObj.GetComponent<BotFitnessRuleButton>();
        newButton.Setup(_botFitnessRule);
        newButton.onSelect.AddListener(BotFitnessRuleButtonSelectEvent);
        botFitnessRuleButtons.Add(newButton);
    }


    /// <summary>
    /// The form receives the rule object itself, so its edits change the config entry in place.
    /// </summary>
    void BotFitnessRuleButtonSelectEvent(FitnessManagerConfigData.BotFitnessRuleData botFitnessRule)
    {
        botFitnessRuleEditForm.Setup(botFitnessRule);
        botFitnessRuleEditForm.gameObject.SetActive(true);
    }
    void NewBotFitnessRuleButtonClickEvent()
    {


        // A new rule starts as a TILE_ENTER event with an empty tile filter and a score effect of
        // 1.
        FitnessManagerConfigData.BotFitnessRuleData newBotFitnessRule = new FitnessManagerConfigData.BotFitnessRuleData
        {
            eventType = "TILE_ENTER",
            tileFilterData = new TileFilterData { tileTypes = new List<string>() },
            scoreEffect = 1.0f,
        };

        // The rule goes into the config at once but is not written to disk until the form saves or
        // another save path runs.
        GameManager.instance.trainingRoomData.fitnessManagerConfigData.botFitnessRules.Add(newBotFitnessRule);

        UpdateButtons();
        botFitnessRuleEditForm.Setup(newBotFitnessRule);
        botFitnessRuleEditForm.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The rule list is not touched here; rules are saved through the edit form's events. As in the
    /// brain panel, a failing int.Parse stops the method partway, with earlier fields changed and
    /// nothing saved.
    /// </summary>
    void UpdateButtonClickEvent()
    {
        GameManager.instance.trainingRoomData.fitnessManagerConfigData.forceNewFitnessSortingBlockEachGeneration = forceNewFitnessSortingBlockEachGenerationToggle.isOn;
        GameManager.instance.trainingRoomData.fitnessManagerConfigData.maxSpawnCountPerGeneration = int.Parse(maxSpawnCountPerGenerationInputField.text);
        GameManager.instance.trainingRoomData.fitnessManagerConfigData.maxTopFittestSorageCountPerGeneration = int.Parse(maxTopFittestSorageCountPerGenerationInputField.text);
        GameManager.instance.trainingRoomData.fitnessManagerConfigData.speciesMaxGenerationsSinceLastImprovment = int.Parse(speciesMaxGenerationsSinceLastImprovmentField.text);
        GameManager.instance.trainingRoomData.fitnessManagerConfigData.speciesMaxTurnsToOptimizeBeforeSubjectToExtinction = int.Parse(speciesMaxTurnsToOptimizeBeforeSubjectToExtinctionField.text);
        GameManager.instance.trainingRoomData.fitnessManagerConfigData.minSpeciesCount = int.Parse(minSpeciesCountInputField.text);
        GameManager.instance.trainingRoomData.fitnessManagerConfigData.maxTopFittestSpeciesSorageCountPerGeneration = int.Parse(maxTopFittestSpeciesSorageCountPerGenerationInputField.text);
        GameManager.instance.trainingRoomData.fitnessManagerConfigData.randomizeSpawnPosition = randomizeSpawnPositionToggle.isOn;
        GameManager.instance.trainingRoomData.fitnessManagerConfigData.spawnSpeciesWeightByScore = spawnSpeciesWeightByScoreToggle.isOn;
        GameManager.instance.trainingRoomData.Save();

        // Points the running fitness manager at the same config object that was just saved.
        GameManager.instance.fitnessManager.fitnessManagerConfigData = GameManager.instance.trainingRoomData.fitnessManagerConfigData;
    }

    /// <summary>
    /// The rule was already edited in place, so the handler only has to save, republish the config
    /// and redraw the button labels.
    /// </summary>
    void BotFitnessRuleEditFormSaveEvent(FitnessManagerConfigData.BotFitnessRuleData botFitnessRule)
    {
        GameManager.instance.fitnessManager.fitnessManagerConfigData = GameManager.instance.trainingRoomData.fitnessManagerConfigData;
        GameManager.instance.trainingRoomData.Save();
        UpdateButtons();
    }
    void BotFitnessRuleEditFormRemoveEvent(FitnessManagerConfigData.BotFitnessRuleData botFitnessRule)
    {

        // Remove deletes only the first entry that matches; a rule that is not in the list leaves
        // the list unchanged and is still followed by a save.
        if (GameManager.instance.trainingRoomData.fitnessManagerConfigData.botFitnessRules.Contains(botFitnessRule))
        {
            GameManager.instance.trainingRoomData.fitnessManagerConfigData.botFitnessRules.Remove(botFitnessRule);

        }
        GameManager.instance.trainingRoomData.Save();
        UpdateButtons();
        // The form is hidden after the rebuild because the rule it was showing no longer exists.
        botFitnessRuleEditForm.gameObject.SetActive(false);
        GameManager.instance.fitnessManager.fitnessManagerConfigData = GameManager.instance.trainingRoomData.fitnessManagerConfigData;
    }

    void CloseButtonClickEvent()
    {
        gameObject.SetActive(false);
    }
}
