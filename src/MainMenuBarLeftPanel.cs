/*
 * Wires the left menu bar buttons to the menu manager. Most clicks first hide the overlay panels,
 * then activate and fill one panel: the species list, save state, species stats or bot breeding
 * panel. The breeding button picks two different species at random and prepares a breed action
 * from one high-scoring bot of each before showing it. Exit tears down the running game and
 * returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuBarLeftPanel : MonoBehaviour {
    public Button speciesListShowButton;
    public Button trainingRoomSaveStateButton;
    public Button speciesStatsShowButton;
    public Button botBreedingPanelShowButton;
    public Button trainingRoomSettingsButton;
    public Button exitButton;
	// Use this for initialization
	void Start () {
	    speciesListShowButton.onClick.AddListener(SpeciesListShowButtonClick);
        trainingRoomSaveStateButton.onClick.AddListener(TrainingRoomSaveStateButtonClickEvent);
        speciesStatsShowButton.onClick.AddListener(SpeciesStatsShowButtonClickEvent);
        botBreedingPanelShowButton.onClick.AddListener(BotBreedingPanelShowButtonClickEvent);
        trainingRoomSettingsButton.onClick.AddListener(TrainingRoomSettingsButtonClickEvent);
        exitButton.onClick.AddListener(ExitButtonClickEvent);
	}
	// Update is called once per frame
	void Update () {
		
	}
    void SpeciesListShowButtonClick() {
        GameManager.instance.menuManager.HideOverlays();
        GameManager.instance.menuManager.speciesListPanel.gameObject.SetActive(true);
        GameManager.instance.menuManager.speciesListPanel.Setup(GameManager.instance.speciesManager.species);
    }
    void TrainingRoomSaveStateButtonClickEvent() {
        GameManager.instance.menuManager.HideOverlays();
        GameManager.instance.menuManager.trainingRoomStateManagmentPanel.gameObject.SetActive(true);
        GameManager.instance.menuManager.trainingRoomStateManagmentPanel.Show();
    }
    /// <summary>
    /// With fewer than two species nothing is shown, so the pairing loop below only runs when two
    /// distinct ids can exist.
    /// </summary>
    void BotBreedingPanelShowButtonClickEvent() {
        GameManager.instance.menuManager.HideOverlays();
        //Two different species are needed
        if(GameManager.instance.speciesManager.species.Count < 2) {
            return;
        }
        SpeciesObject speciesObject1 = null;
        SpeciesObject speciesObject2 = null;
        // Draws pairs until both are set; if both picks share an id, the second is discarded and
        // the pair is drawn again.
        while(speciesObject1 == null || speciesObject2 == null) {
            speciesObject1 = GameManager.instance.speciesManager.GetRandom();
            speciesObject2 = GameManager.instance.speciesManager.GetRandom();
            //Make sure they are not the same species
            if(speciesObject1.id == speciesObject2.id) {
                speciesObject2 = null;
            }
        }
        var breedAction = new BreedAction ();
        breedAction.AddParent (speciesObject1.GetRandomHighScoringBotController ());
        breedAction.AddParent (speciesObject2.GetRandomHighScoringBotController ());
        // Both parents are added before Populate, and the panel is activated before Show receives
        // the prepared action.
        breedAction.Populate ();
        GameManager.instance.menuManager.botBreedingPanel.gameObject.SetActive (true);
        GameManager.instance.menuManager.botBreedingPanel.Show (breedAction);
    }
    void SpeciesStatsShowButtonClickEvent() {
        GameManager.instance.menuManager.HideOverlays();
        GameManager.instance.menuManager.speciesStatsPanel.gameObject.SetActive(true);
        GameManager.instance.menuManager.speciesStatsPanel.Show();
    }
    /// <summary>
    /// Unlike the other buttons, this one does not hide overlays or activate the panel itself; it
    /// only calls Show.
    /// </summary>
    void TrainingRoomSettingsButtonClickEvent() {
        GameManager.instance.menuManager.trainingRoomSettingsPanel.Show();
    }
    /// <summary>
    /// Menus are hidden and game objects destroyed before pausing, then the main menu panel is
    /// turned back on.
    /// </summary>
    void ExitButtonClickEvent() {
        GameManager.instance.menuManager.HideAllMenues ();
        GameManager.instance.DestroyEverything ();
        GameManager.instance.Pause ();
        GameManager.instance.menuManager.mainMenuPanel.gameObject.SetActive (true);
    }
}
