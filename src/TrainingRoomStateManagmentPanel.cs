/*
 * Save and load panel for the current training room's states. Show rebuilds one load button per
 * entry from GetSaveStates and subscribes to each. Picking an entry loads that state through
 * GameManager and hides the panel. The save button stores a state under the typed name and hides
 * the panel too. Show needs GameManager.instance.trainingRoomData to be set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrainingRoomStateManagmentPanel : MonoBehaviour
{
    public Button saveButton;
    public InputField saveNameInputField;
    public Button loadButton;

    public GameObject buttonPrefab;
    public Transform contentPanel;
    public Button closeButton;

    public List<TrainingRoomStateLoadButton> saveStateButtons = new List<TrainingRoomStateLoadButton>();

    // Start is called before the first frame update
    void Start()
    {
        saveButton.onClick.AddListener(SaveButtonClickEvent);
        closeButton.onClick.AddListener(CloseButtonClickEvent);
    }

    public void Show()
    {
        foreach (var saveStateButton in saveStateButtons)
        {
            if (saveStateButton != null)
            {
                // Hidden before Destroy, which only happens later in the frame, so stale buttons
                // don't stay in the layout.
                saveStateButton.gameObject.SetActive(false);
                Destroy(saveStateButton.gameObject);
            }
        }
        saveStateButtons.Clear();

        var saveStates = GameManager.instance.trainingRoomData.GetSaveStates();

        //Create Buttons
        foreach (var saveState in saveStates)
        {
            var button = GameObject.Instantiate(buttonPrefab);
            button.transform.SetParent(null);
            button.SetActive(true);
            button.transform.SetParent(contentPanel, false);

            TrainingRoomStateLoadButton saveStateLoadButton = button.GetComponent<TrainingRoomStateLoadButton>();
            saveStateLoadButton.Setup(saveState, this);
            // Only new buttons get this listener and old ones are destroyed, so listeners don't
            // pile up across calls.
            saveStateLoadButton.onTrainingRoomSelected.AddListener(SaveStateSelectedClickEvent);
            saveStateButtons.Add(saveStateLoadButton);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void SaveStateSelectedClickEvent(string filePath)
    {
        //Load state here
        var trainingRoomSaveStateData = TrainingRoomSaveStateData.LoadFromLocal(GameManager.instance.trainingRoomData.saveStateDir + "/" + filePath);
        GameManager.instance.LoadStateData(trainingRoomSaveStateData);
        gameObject.SetActive(false);
    }

    private void SaveButtonClickEvent()
    {
        GameManager.instance.SaveStateData(saveNameInputField.text);
        gameObject.SetActive(false);
    }

    private void CloseButtonClickEvent()
    {
        gameObject.SetActive(false);
    }
}
