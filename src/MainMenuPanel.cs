/*
 * Start menu: the training rooms button hides this panel and opens the training room list, while
 * the challenges button has a listener with no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuPanel : MonoBehaviour {
    public Button ChallengesButton;
    public Button TrainingRoomsButton;
	// Use this for initialization
	void Start () {
        Button btnChallenges = ChallengesButton.GetComponent<Button>();
        Button btnTrainingRooms = TrainingRoomsButton.GetComponent<Button>();
        btnChallenges.onClick.AddListener(BtnChallengesClick);
        btnTrainingRooms.onClick.AddListener(BtnTrainingRoomsClick);
    }

    void BtnChallengesClick() {

    }

    /// <summary>
    /// ShowTrainingRoomList also hides every menu, this one included.
    /// </summary>
    void BtnTrainingRoomsClick() {
        this.gameObject.SetActive(false);
        GameManager.instance.menuManager.ShowTrainingRoomList();
    }
}
