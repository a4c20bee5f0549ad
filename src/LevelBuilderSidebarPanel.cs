/*
 * Drives the level builder sidebar. Two buttons switch between camera panning and object
 * placement. Show fills a scrollable list with one select button per tile and entity prefab from
 * the prefab manager. The save button asks the board manager for the current training room data
 * and saves it. Changing mode also sets the camera manager's panning flag, so the mode and panning
 * stay in step. The selected prefab button is kept so the previous one can be deselected when
 * another is chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class LevelBuilderSidebarPanel : MonoBehaviour {
    /// <summary>
    /// String constants used as mode values; SetMode accepts only these two and throws on any
    /// other.
    /// </summary>
    public class LevelBuilderMode {
        public const string PLACE_OBJECT = "PLACE_OBJECT";
        public const string MOVE_CAMERA = "MOVE_CAMERA";
    }
    public Button placeObjectsButton;
    public Button moveCameraButton;
    public Button levelBuilderSaveButton;
    public GameObject buttonPrefab;
    public Transform contentPanel;
    /// <summary>
    /// Starts in camera mode, but the camera panning flag is not touched until SetMode runs from a
    /// button click.
    /// </summary>
    public string mode = LevelBuilderMode.MOVE_CAMERA;
    public List<LevelBuilderGameObjectSelectButton> gameObjectTypeList;
    public LevelBuilderGameObjectSelectButton levelBuilderGameObjectSelectButton;
    public Vector3 lastMouseVector;
    public bool mouseButton1Down = false;
    void Start() {
        placeObjectsButton.onClick.AddListener (PlaceObjectsButtonClickEvent);
        moveCameraButton.onClick.AddListener (MoveCameraButtonClickEvent);
    }
    void PlaceObjectsButtonClickEvent() {
        SetMode (LevelBuilderMode.PLACE_OBJECT);
    }
    void MoveCameraButtonClickEvent() {
        SetMode (LevelBuilderMode.MOVE_CAMERA);
    }
    /// <summary>
    /// Panning is updated before the mode is stored, so an unknown value throws and leaves both the
    /// flag and the mode unchanged.
    /// </summary>
    void SetMode(string _mode) {
        switch(_mode) {
            case LevelBuilderMode.MOVE_CAMERA:
                GameManager.instance.cameraManager.paningEnabled = true;
                break;
            case LevelBuilderMode.PLACE_OBJECT:
                GameManager.instance.cameraManager.paningEnabled = false;
                break;
            default:
                throw new Exception ("Invalid LevelBuilderMode: " + _mode);
        }
        this.mode = _mode;
    }
    void Update() {
    }
    /// <summary>
    /// Expects at least one tile or entity prefab, because it ends by selecting the first entry of
    /// gameObjectTypeList.
    /// </summary>
    public void Show() {
        levelBuilderSaveButton.onClick.AddListener (SaveButtonClickEvent);
        // Display Blocks
        foreach (var tile in GameManager.instance.prefabManager.tiles) {
            AddGameObject (tile, "tile");
        }
        foreach (var entity in GameManager.instance.prefabManager.entities) {
            AddGameObject (entity, "entity");
        }
        SelectGameObject (gameObjectTypeList [0]);
    }
    /// <summary>
    /// Each button is set up with its prefab, this panel and the type label, then appended to
    /// gameObjectTypeList, with tiles first and then entities when called from Show.
    /// </summary>
    public void AddGameObject(GameObject gameObjectPrefab, string gameObjectType) {
        //Initialize the button
        GameObject newButton = Instantiate (buttonPrefab);
        newButton.transform.SetParent (null);
        newButton.SetActive (true);
        //Add Button to Content
        newButton.transform.SetParent (contentPanel, false);
        LevelBuilderGameObjectSelectButton gameObjectButton = newButton.GetComponent<LevelBuilderGameObjectSelectButton> ();
        gameObjectButton.Setup (gameObjectPrefab, this, gameObjectType);
        gameObjectTypeList.Add (gameObjectButton);
    }
    /// <summary>
    /// Deselects the previously stored button, if there is one, before replacing it; a null
    /// argument leaves no selection.
    /// </summary>
    public void SelectGameObject(LevelBuilderGameObjectSelectButton _levelBuilderGameObjectSelectButton) {
        if (this.levelBuilderGameObjectSelectButton != null) {
            this.levelBuilderGameObjectSelectButton.Deselct ();
        }
        this.levelBuilderGameObjectSelectButton = _levelBuilderGameObjectSelectButton;
    }
    public void SaveButtonClickEvent() {
        var trainingRoomData = GameManager.instance.boardManager.SaveTrainingRoom ();
        trainingRoomData.Save ();
    }
}
