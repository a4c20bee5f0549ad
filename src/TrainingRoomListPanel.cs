/*
 * Lists the known training rooms as buttons and handles creating and importing rooms. Import
 * checks the typed path and loads the file. It then saves a copy under the persistent data path by
 * room name, registers that copy in chaosTrainerData, saves it and rebuilds the list. Each failed
 * step stops early with a red message in infoText. Show destroys the previous buttons and creates
 * one per registered room, in list order, each linked back to this panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrainingRoomListPanel : MonoBehaviour
{
    public Button trainingRoomNewButton;
    public Button trainingRoomImportButton;

    public GameObject prefab;
    public Transform contentPanel;
    public List<TrainingRoomSingleButton> trainingRoomSingleButtons = new List<TrainingRoomSingleButton>();
    public UnityEngine.UI.Text infoText;
    public UnityEngine.UI.InputField fileLocInputField;

    // Start is called before the first frame update
    void Start()
    {
        trainingRoomNewButton.onClick.AddListener(TrainingRoomNewButtonClickEvent);
        trainingRoomImportButton.onClick.AddListener(TrainingRoomImportButtonClickEvent);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void TrainingRoomNewButtonClickEvent()
    {
        GameManager.instance.menuManager.ShowTrainingRoomEdit(null);
    }

    private void TrainingRoomImportButtonClickEvent()
    {
        // Reset first, so a success after an earlier failure isn't shown in red.
        infoText.color = Color.white;
        string fileLoc = fileLocInputField.text;

        if (fileLoc.Length == 0)
        {
            infoText.text = "Failed to import file. Path is messed up";
            infoText.color = Color.red;
            return;
        }

        if(!System.IO.File.Exists(fileLoc))
        {
            infoText.text = "Failed to import file. File doesn't exist";
            infoText.color = Color.red;
            return;
        }

        // A null result is reported below as a parse failure.
        TrainingRoomData trainingRoomData = TrainingRoomData.LoadFromLocal(fileLoc, false);

        if(trainingRoomData == null)
        {
            infoText.text = "Failed to import file. JSON parse failed";
            infoText.color = Color.red;
            return;
        }

        // The copy's location comes from the room name alone, so importing a room whose name is
        // already listed adds a second entry pointing at the same file.
        trainingRoomData.fileLoc = Application.persistentDataPath + "/save_data/" + trainingRoomData.name;
        trainingRoomData.Save();
        
        ChaosTrainerData.TrainingRoomBasicData trainingRoomBasicData = new ChaosTrainerData.TrainingRoomBasicData(trainingRoomData.name);
        trainingRoomBasicData.fileLoc = trainingRoomData.fileLoc;
        trainingRoomBasicData.name = trainingRoomData.name;

        // Both the room file and the room index are saved before the list is rebuilt.
        GameManager.instance.chaosTrainerData.trainingRooms.Add(trainingRoomBasicData);
        GameManager.instance.chaosTrainerData.Save();

        infoText.text = "Successfully Imported: " + trainingRoomData.name;
        Show();
    }

    public void Show()
    {
        foreach(var trainingRoomSingleButton in trainingRoomSingleButtons)
        {
            if (trainingRoomSingleButton != null)
            {
                Destroy(trainingRoomSingleButton.gameObject);
                Destroy(trainingRoomSingleButton);
            }
        }
        trainingRoomSingleButtons.Clear();

        // One button per entry of chaosTrainerData.trainingRooms, in index order.
        for (int i = 0; i < GameManager.instance.chaosTrainerData.trainingRooms.Count; i++)
        {
            var trainingRoom = GameObject.Instantiate(prefab);
            trainingRoom.transform.SetParent(null);
            trainingRoom.SetActive(true);
            // Detach, activate, then parent without keeping world position, so the button lays out
            // inside contentPanel.
            trainingRoom.transform.SetParent(contentPanel, false);

            TrainingRoomSingleButton trainingRoomSingleButton = trainingRoom.GetComponent<TrainingRoomSingleButton>();
            trainingRoomSingleButton.Setup(GameManager.instance.chaosTrainerData.trainingRooms[i], this);
            trainingRoomSingleButtons.Add(trainingRoomSingleButton);
        }
    }

    public void SelectTrainingRoom(ChaosTrainerData.TrainingRoomBasicData trainingRoomBasicData)
    {
        GameManager.instance.SetTrainingRoom(trainingRoomBasicData);
    }
}
