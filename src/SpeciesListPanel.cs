/*
 * Species browser. Setup fills the species scroll view; selecting a species shows its name and
 * lists its bots in the bot scroll view. Selecting a bot opens the bot detail panel and closes
 * this panel. While a species is selected, Update rewrites its age, generations without
 * improvement and score statistics every frame, with one line per stored member giving bot id and
 * score. Listeners on the species manager and both scroll views are registered in Start.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SpeciesListPanel : MonoBehaviour {
    public SpeciesObject selectedSpeciesObject;
    public GameObject buttonPrefab;
    public Transform contentPanel;
    public Button closeButton;
	public Text speciesNameText;
    public Text specieAgeText;
    public Text generationsSinceLastImprovmentText;
    public Text scoreInfoText;

    public bool refreshBotsOnUpdate = false;

    public BotListScrollView botListScrollView;
    public GameObject speciesListSelectScrollViewGameObject;
    protected SpeciesListSelectScrollView speciesListSelectScrollView;
    // Use this for initialization
    void Start () {
        closeButton.onClick.AddListener(CloseButtonClickEvent);
        //Setup the species extinct event
        GameManager.instance.speciesManager.OnSpeciesExtinct(SpeciesExtinctEvent);
        //Setup the panels
        speciesListSelectScrollView = speciesListSelectScrollViewGameObject.GetComponent<SpeciesListSelectScrollView>();
        speciesListSelectScrollView.onSelectSpeciesObject.AddListener(SpeciesObjectSelectEvent);
        botListScrollView.onSelectBotController.AddListener(SelectBotControllerEvent);
    }

    // Update is called once per frame
    void Update () {
        if (selectedSpeciesObject == null) {
            return;
        }
        specieAgeText.text = "Species Age:" + this.selectedSpeciesObject.speciesAge;
        generationsSinceLastImprovmentText.text = "Gen since last improvment: " + selectedSpeciesObject.generationsSinceLastImprovment;
        // Cleared first so the lines below rebuild the text each frame; an empty sorting block
        // gives a member count of 0 and no member lines.
        scoreInfoText.text = string.Empty;
        scoreInfoText.text += "Last MeanAll Score: " + selectedSpeciesObject.lastMeanScore + "\n";
        scoreInfoText.text += "Curr MeanAll Score: " + selectedSpeciesObject.GetMeanScore() + "\n";
        scoreInfoText.text += "Last High Score: " + selectedSpeciesObject.lastHighScore + "\n";
        scoreInfoText.text += "Curr MaxHigh Score: " + selectedSpeciesObject.fitnessSortingBlock.maxScore + "\n";
        scoreInfoText.text += "Curr MinHigh Score: " + selectedSpeciesObject.fitnessSortingBlock.minScore + "\n";
        scoreInfoText.text += "Member Count: " + selectedSpeciesObject.fitnessSortingBlock.storedStats.Count + "\n";
        foreach (var scoreBlock in selectedSpeciesObject.fitnessSortingBlock.storedStats) {
            var botController = scoreBlock.botController;
            scoreInfoText.text += botController.id + " - " + scoreBlock.score + "\n";
        }
        if (refreshBotsOnUpdate) {

        }
    }
    void CloseButtonClickEvent() {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Uses the species manager's current species, unless a last-generation sorting block exists;
    /// in that case the list is replaced by that block's species in its stored order.
    /// </summary>
    public void Setup(IDictionary<string,SpeciesObject> speciesObjects) {
        List<SpeciesObject> speciesObjectList = GameManager.instance.speciesManager.species.Values.ToList();
        if (GameManager.instance.speciesManager.lastGenerationSpeciesFitnessSortingBlock != null) {
            speciesObjectList.Clear();
            foreach (var scoreBlock in GameManager.instance.speciesManager.lastGenerationSpeciesFitnessSortingBlock.storedStats) {
                speciesObjectList.Add(scoreBlock.speciesObject);
            }
        }
        speciesListSelectScrollView.Setup(speciesObjectList);

    }
    /// <summary>
    /// Fills and shows the detail panel before deactivating this one.
    /// </summary>
    void SelectBotControllerEvent(BotController botController) {
        GameManager.instance.menuManager.botDetailPanel.Setup (botController);
        GameManager.instance.menuManager.botDetailPanel.Show ();
        this.gameObject.SetActive (false);
    }
    /// <summary>
    /// The selection is kept so Update can keep its statistics current; the bot list is filled once
    /// from the species' sorting block.
    /// </summary>
    public void SpeciesObjectSelectEvent(SpeciesObject speciesObject) {
        this.selectedSpeciesObject = speciesObject;
        speciesNameText.text = speciesObject.id;
        botListScrollView.Setup(this.selectedSpeciesObject.fitnessSortingBlock.GetBotControllers());
    }
    public void SpeciesExtinctEvent() {
    }
}
