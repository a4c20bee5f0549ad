/*
 * Saves the training room named in the input field and goes back to the room list. With no current
 * room it creates one, fills it with a 9 by 9 starter layout and makes it current. Otherwise it
 * only renames the current room.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;


public class TrainingRoomEditPanel : MonoBehaviour
{
    public Button trainingRoomSaveButton;
    public InputField trainingRoomNameInputField;
    public Dropdown trainingRoomTemplateDropdown;

    void Start()
    {
        trainingRoomSaveButton.onClick.AddListener(TrainingRoomSaveButtonClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void TrainingRoomSaveButtonClick()
    {
        InputField inputField = trainingRoomNameInputField.GetComponent<InputField>();
        string name = inputField.text;
        // Keeps letters, digits, spaces and hyphens, so "My Room #2!" becomes "My Room 2"; the raw
        // text is passed as well.
        Regex rgx = new Regex("[^a-zA-Z0-9 -]");
        string nameSanatized = rgx.Replace(name, string.Empty);

        if(GameManager.instance.trainingRoomData == null)
        {
            GameManager.instance.trainingRoomData = GameManager.instance.chaosTrainerData.CreateTraingingRoom(nameSanatized, name);
            SetupTemplate(GameManager.instance.trainingRoomData);
        } else
        {
            // The raw text is used here, not the stripped one.
            GameManager.instance.trainingRoomData.name = name;
        }

        GameManager.instance.trainingRoomData.Save();
        GameManager.instance.menuManager.ShowTrainingRoomList();
    }

    private void SetupTemplate(TrainingRoomData trainingRoomData)
    {
        // Border cells (x or y at 0 or 8) are checked first, so (0, 4) stays a wall: 32 walls, 7
        // lava cells on row y = 4 and 42 floor cells. Tiles are appended, 81 per call.
        for (int x = 0; x < 9; x++)
        {

            for (int y = 0; y < 9; y++)
            {
                if (y == 0 || y == 8 || x == 0 || x == 8)
                {
                    trainingRoomData.tiles.Add(new TrainingRoomData.Tile(x, y, "OuterWall1"));
                }
                else if(y == 4)
                {
                    trainingRoomData.tiles.Add(new TrainingRoomData.Tile(x, y, "LavaTile"));
                }
                else
                {
                    trainingRoomData.tiles.Add(new TrainingRoomData.Tile(x, y, "Floor1"));
                }
            }
        }
    }

    private void Show()
    {

    }
}
