/*
 * Builds a scrollable list of species buttons. Setup destroys the buttons from the previous call,
 * stores an optional provider for button texts and creates one button per species. Each button
 * reports clicks through onSelectSpeciesObject.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;


public class SpeciesListSelectScrollView : MonoBehaviour {
    /// <summary>
    /// Lets a caller replace the button labels; SpeciesObjectSingleButton asks for the primary text
    /// once in its Setup and the secondary text every frame.
    /// </summary>
    public interface ISpeceisObjectSingleButtonData {
        string GetSecondaryButtonText(SpeciesObject speciesObject);
        string GetPrimaryButtonText(SpeciesObject speciesObject);
    }
    public class SpeciesObjectSelectEvent : UnityEvent<SpeciesObject>{};
    public GameObject buttonPrefab;
    public Transform contentPanel;
    public List<SpeciesObjectSingleButton> speciesObjectSingleButtons = new List<SpeciesObjectSingleButton>();
    public ISpeceisObjectSingleButtonData speceisObjectSingleButtonData;
    public SpeciesObjectSelectEvent onSelectSpeciesObject = new SpeciesObjectSelectEvent();

    // Use this for initialization
    void Start () {
        
    }

    public void Setup(List<SpeciesObject> speciesObjects) {
        // With a null provider the buttons show the species id and the current high score.
        Setup(speciesObjects,null);
    }
    public void Setup(List<SpeciesObject> speciesObjects,ISpeceisObjectSingleButtonData _speceisObjectSingleButtonData) {
        //Clear them
        foreach (var speciesObjectButton in speciesObjectSingleButtons) {
            // Skips entries whose objects were already destroyed elsewhere, which Unity reports as
            // null.
            if (speciesObjectButton != null) {
                speciesObjectButton.gameObject.SetActive(false);
                Destroy(speciesObjectButton.gameObject);
            }
        }
        speciesObjectSingleButtons.Clear();

        // Must be set before the buttons are created, because each button reads it in its own
        // Setup to choose its label.
        speceisObjectSingleButtonData = _speceisObjectSingleButtonData;
        //Add Species
        foreach (var speciesObject in speciesObjects) {
            AddGameObject(speciesObject);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
    public void AddGameObject(SpeciesObject speciesObject) {
        //Initialize the button
        GameObject newButton = Instantiate(buttonPrefab);
        newButton.transform.SetParent(null);
        newButton.SetActive(true);
        //Add Button to Content
        newButton.transform.SetParent(contentPanel, false);
        SpeciesObjectSingleButton singleButton = newButton.GetComponent<SpeciesObjectSingleButton>();
        singleButton.Setup(speciesObject, this);
        speciesObjectSingleButtons.Add(singleButton);
    }
}
