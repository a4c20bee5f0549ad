/*
 * Holds a reference to every UI panel and switches screens by hiding all of them, then activating
 * the panels a screen needs. HideAllMenues is the reset step each screen's Show method runs first,
 * so only that screen's panels stay visible. HideOverlays closes just the popup panels that sit
 * over a screen, and HideRightHandPanels closes the bot list and detail panels. Other scripts
 * reach these panels through GameManager.instance.menuManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {
    //Overlays
    public InGameOverlayCanvas inGameOverlayCanvas;
    public LevelBuilderSidebarPanel levelBuilderSidebar;
    public MainMenuPanel mainMenuPanel;
    public BotListPanel botListPanel;
    public BotDetailPanel botDetailPanel;
    public TrainingRoomRunPanel trainingRoomRunPanel;
    public MenuBarPanel menuBarPanel;
    public TrainingRoomListPanel trainingRoomListPanel;
    public TrainingRoomEditPanel trainingRoomEditPanel;
    public DebugPanel debugPanel;
    public BotNNetPanel botNNetPanel;
    public BrainMakerPanel brainMakerPanel;
    public TrainingRoomResultsPanel trainingRoomResultsPanel;
    public SpeciesListPanel speciesListPanel;
    public TrainingRoomStateManagmentPanel trainingRoomStateManagmentPanel;
    public BotBreedingPanel botBreedingPanel;
    public SpeciesStatsPanel speciesStatsPanel;
    public FitnessManagerConfigPanel fitnessManagerConfigPanel;
    public TrainingRoomSettingsPanel trainingRoomSettingsPanel;
    public LevelBuilderMainPanel levelBuilderMainPanel;
    public MainMenuBarLeftPanel mainMenuBarLeftPanel;

	public void ShowMainMenu() {
		HideAllMenues ();
		mainMenuPanel.gameObject.SetActive (true);
	}
	/// <summary>
	/// Show runs while the panel is still inactive and the object is activated afterwards;
	/// ShowRunUI and ShowTrainingRoomEditUI activate first and then call Show.
	/// </summary>
	public void ShowTrainingRoomList() {
		HideAllMenues ();
		trainingRoomListPanel.Show ();
		trainingRoomListPanel.gameObject.SetActive (true);
	}
	public void ShowTrainingRoomRun() {
		HideAllMenues ();
		trainingRoomRunPanel.Show ();
		trainingRoomRunPanel.gameObject.SetActive (true);
	}
	/// <summary>
	/// The data is already set on the game manager when the edit panel is activated.
	/// </summary>
	public void ShowTrainingRoomEdit(TrainingRoomData trainingRoomData) {
		HideAllMenues ();
		GameManager.instance.trainingRoomData = trainingRoomData;
		trainingRoomEditPanel.gameObject.SetActive (true);
	}
    /// <summary>
    /// The run screen is the bot list plus the menu bar; the edit screen is the level builder
    /// sidebar, the menu bar and the main level builder panel.
    /// </summary>
    public void ShowRunUI() {
		HideAllMenues ();
        botListPanel.gameObject.SetActive(true);
		botListPanel.Show ();
        menuBarPanel.gameObject.SetActive(true);
    }
	public void ShowTrainingRoomEditUI() {
		HideAllMenues ();
		levelBuilderSidebar.gameObject.SetActive (true);
		levelBuilderSidebar.Show ();
		menuBarPanel.gameObject.SetActive (true);
        levelBuilderMainPanel.gameObject.SetActive(true);
	}
    /// <summary>
    /// Hides nothing, so the network view opens on top of whatever screen is shown.
    /// </summary>
    public void ShowNNetView(BotController botController) {
        botNNetPanel.gameObject.SetActive(true);
        botNNetPanel.Show(botController);
    }
    /// <summary>
    /// Swaps the bot list for the detail panel in the right-hand area without touching other
    /// panels.
    /// </summary>
    public void ShowBotDetail(BotController botController) {
        botListPanel.gameObject.SetActive(false);
        botDetailPanel.gameObject.SetActive(true);
        botDetailPanel.Setup(botController);
    }
	/// <summary>
	/// Deactivates every referenced panel except inGameOverlayCanvas; a new panel field must be
	/// added here to be hidden on screen changes.
	/// </summary>
	public void HideAllMenues() {
		//MenuManager
		mainMenuPanel.gameObject.SetActive (false);
		trainingRoomRunPanel.gameObject.SetActive (false);
		trainingRoomListPanel.gameObject.SetActive (false);
		levelBuilderSidebar.gameObject.SetActive (false);
		botListPanel.gameObject.SetActive (false);
		menuBarPanel.gameObject.SetActive (false);
		trainingRoomEditPanel.gameObject.SetActive (false);
		debugPanel.gameObject.SetActive (false);
        botDetailPanel.gameObject.SetActive(false);
        botNNetPanel.gameObject.SetActive(false);
        brainMakerPanel.gameObject.SetActive(false);
        trainingRoomResultsPanel.gameObject.SetActive(false);
        speciesListPanel.gameObject.SetActive(false);
        trainingRoomStateManagmentPanel.gameObject.SetActive(false);
        botBreedingPanel.gameObject.SetActive(false);
        speciesStatsPanel.gameObject.SetActive(false);
        fitnessManagerConfigPanel.gameObject.SetActive(false);
        trainingRoomSettingsPanel.gameObject.SetActive(false);
        levelBuilderMainPanel.gameObject.SetActive(false);
        mainMenuBarLeftPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// Closes the popup panels only, leaving base screen panels such as the menu bar and bot list
    /// as they are.
    /// </summary>
    public void HideOverlays() {
        botNNetPanel.gameObject.SetActive(false);
        speciesListPanel.gameObject.SetActive(false);
        botBreedingPanel.gameObject.SetActive(false);
        trainingRoomStateManagmentPanel.gameObject.SetActive(false);
        trainingRoomSettingsPanel.gameObject.SetActive(false);
        fitnessManagerConfigPanel.gameObject.SetActive(false);
        mainMenuBarLeftPanel.gameObject.SetActive(false);
    }
    public void HideRightHandPanels() {
        botDetailPanel.gameObject.SetActive(false);
        botListPanel.gameObject.SetActive(false);
    }
}
