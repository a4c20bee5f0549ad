/*
 * One entry in the training room list, labeled with the room name. Clicking the entry itself
 * selects the room through the list panel and runs it. The edit button selects and edits the room,
 * and the other inner button selects it and opens the settings panel. Setup must supply the room
 * and the list panel before any click.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingRoomSingleButton : MonoBehaviour
{
    public TrainingRoomListPanel trainingRoomListPanel;
    public UnityEngine.UI.Text text;
    public ChaosTrainerData.TrainingRoomBasicData trainingRoomBasicData;
    public Button trainingRoomSingleEditButton;
    public Button trainingRoomSingleButton;

    // Start is called before the first frame update
    void Start()
    {
        Button btn = this.GetComponent<Button>();
        btn.onClick.AddListener(Click);

        trainingRoomSingleEditButton.onClick.AddListener(TrainingRoomSingleEditButtonClickEvent);
        trainingRoomSingleButton.onClick.AddListener(TrainingRoomSingleButtonClickEvent);
    }

    public void TrainingRoomSingleEditButtonClickEvent()
    {
        GameManager.instance.SetTrainingRoom(trainingRoomBasicData);
        GameManager.instance.EditTrainingRoom();
    }

    public void TrainingRoomSingleButtonClickEvent()
    {
        GameManager.instance.SetTrainingRoom(trainingRoomBasicData);
        // Activates the panel object directly, so the HideOverlays step in its Show is skipped.
        GameManager.instance.menuManager.trainingRoomSettingsPanel.gameObject.SetActive(true);
    }

    public void Click()
    {
        trainingRoomListPanel.SelectTrainingRoom(trainingRoomBasicData);
        GameManager.instance.RunTrainingRoom();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Setup(ChaosTrainerData.TrainingRoomBasicData _trainingRoomDataBasic, TrainingRoomListPanel _trainingRoomListPanel)
    {

        trainingRoomBasicData = _trainingRoomDataBasic;

        Text txt = text.GetComponent<Text>();
        txt.text = trainingRoomBasicData.name;

        trainingRoomListPanel = _trainingRoomListPanel;
    }
}
