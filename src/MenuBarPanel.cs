/*
 * Top menu bar. One button toggles the left menu panel, and another switches the game between
 * level building and a simulation run. Every frame the info text is rebuilt from the time scale
 * and from counters in the fitness and species managers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class MenuBarPanel : MonoBehaviour {
	public Button togglePlayButton;
    public Button mainMenuBarLeftButton;
    public Text infoText;
    void Start() {
        togglePlayButton.onClick.AddListener(TogglePlayButtonClickEvent);
        mainMenuBarLeftButton.onClick.AddListener(MainMenuBarLeftButtonClickEvent);
    }
    /// <summary>
    /// Checks isActiveAndEnabled, so a panel whose object is active but whose component is disabled
    /// counts as hidden and gets activated.
    /// </summary>
    void MainMenuBarLeftButtonClickEvent() {
        if (GameManager.instance.menuManager.mainMenuBarLeftPanel.isActiveAndEnabled) {
            GameManager.instance.menuManager.mainMenuBarLeftPanel.gameObject.SetActive(false);
        }
        else {
            GameManager.instance.menuManager.mainMenuBarLeftPanel.gameObject.SetActive(true);
        }
    }
    void TogglePlayButtonClickEvent() {
		GameManager.instance.menuManager.HideOverlays ();
		// Any game mode other than the two listed does nothing, after the overlays have already
		// been hidden.
		switch (GameManager.instance.gameMode) {
			
			case GameManager.GameMode.TRAINING_ROOM_LEVEL_BUILDER:
				GameManager.instance.RunTrainingRoom ();
				break;
			case GameManager.GameMode.TRAINING_ROOM_SIMULATION_RUN:
				GameManager.instance.EditTrainingRoom ();
				break;
			
		}
    }
    void Update() {
        // The first assignment replaces the previous frame's text and the rest append to it, each
        // field followed by spaces as a separator.
        infoText.text = "Time Scale: " + Time.timeScale + "    ";
        infoText.text += "Max Bots: " + GameManager.instance.fitnessManager.maxBotCount + "    ";
        infoText.text += "High Score: " +GameManager.instance.speciesManager.globalHighScore+ "    ";
        infoText.text += "Curr Generation: " +GameManager.instance.fitnessManager.currentGeneration+ "    ";
        infoText.text += "Spawned this gen: " +GameManager.instance.fitnessManager.spawnCountThisGeneration+ "     ";
    }
}
