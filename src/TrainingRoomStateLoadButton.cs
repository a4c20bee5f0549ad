/*
 * A list button for one save state: Setup stores its file path and shows it as the label, and a
 * click raises onTrainingRoomSelected with that path.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TrainingRoomStateLoadButton : MonoBehaviour
{

    protected string filePath;

    /// <summary>
    /// Listeners receive the path given to Setup, which the management panel joins to the save
    /// state directory.
    /// </summary>
    public TrainingRoomStateSelectEvent onTrainingRoomSelected = new TrainingRoomStateSelectEvent();

    public class TrainingRoomStateSelectEvent : UnityEvent<string> { }

    public void Setup(string _filePath, TrainingRoomStateManagmentPanel _trainingRoomStateManagmentPanel)
    {
        filePath = _filePath;
        gameObject.GetComponentInChildren<Text>().text = filePath;
    }

    // Start is called before the first frame update
    void Start()
    {
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(SaveStateSelectedClickEvent);
    }

    private void SaveStateSelectedClickEvent()
    {
        onTrainingRoomSelected.Invoke(filePath);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
