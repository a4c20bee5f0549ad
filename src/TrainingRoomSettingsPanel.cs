/*
 * Settings menu for the current training room, with buttons that open the fitness manager and
 * brain maker panels and one that hides this panel. Show hides the other overlays before
 * activating itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingRoomSettingsPanel : MonoBehaviour
{
    public Button closeButton;
    public Button brainMakerSettingsButton;
    public Button fitnessManagerSettingsButton;

    // Start is called before the first frame update
    void Start()
    {
        closeButton.onClick.AddListener(CloseButtonClickEvent);
        fitnessManagerSettingsButton.onClick.AddListener(FitnessManagerSettingsButtonClickEvent);
        brainMakerSettingsButton.onClick.AddListener(BrainMakerSettingsButtonClickEvent);
    }

    public void Show()
    {
        GameManager.instance.menuManager.HideOverlays();
        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void FitnessManagerSettingsButtonClickEvent()
    {
        // Opens the sub panel without hiding this one.
        GameManager.instance.menuManager.fitnessManagerConfigPanel.Show();
    }

    private void CloseButtonClickEvent()
    {
        gameObject.SetActive(false);
    }

    private void BrainMakerSettingsButtonClickEvent()
    {
        GameManager.instance.menuManager.brainMakerPanel.Show();
    }
}
