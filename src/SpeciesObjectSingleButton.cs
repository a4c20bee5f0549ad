/*
 * One species entry in the selection list: Setup stores the species and its scroll view and sets
 * the label, Update refreshes the score text each frame, and a click raises the scroll view's
 * select event with this species.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeciesObjectSingleButton : MonoBehaviour {
    public SpeciesObject speciesObject;
    public Text speciesNameText;
    public Text maxScoreText;
    public SpeciesListPanel speciesListPanel;
    public SpeciesListSelectScrollView speciesListSelectScrollView;
    // Use this for initialization
    void Start() {
        var speciesObjectSelectButton = GetComponent<Button>();
        speciesObjectSelectButton.onClick.AddListener(ClickEvent);
    }
    void ClickEvent() {
        speciesListSelectScrollView.onSelectSpeciesObject.Invoke(this.speciesObject);
    }
    // Update is called once per frame
    void Update() {
        // With a text provider the second label comes from it; otherwise it shows the species'
        // current high score as text.
        if(speciesListSelectScrollView.speceisObjectSingleButtonData!=null) {
            maxScoreText.text = speciesListSelectScrollView.speceisObjectSingleButtonData.GetSecondaryButtonText(speciesObject);
        }
        else { 
            maxScoreText.text = speciesObject.currentHighScore + "";
        }
    }
    public void Setup(SpeciesObject _speciesObject,SpeciesListSelectScrollView _speciesListSelectScrollView) {
        speciesObject = _speciesObject;
        speciesListSelectScrollView = _speciesListSelectScrollView;
        string buttonTextValue = speciesObject.id;
        // Label order: the provider's primary text when a provider exists, and the species id when
        // there is no provider or it returns null.
        if(speciesListSelectScrollView.speceisObjectSingleButtonData!=null) {
            buttonTextValue = speciesListSelectScrollView.speceisObjectSingleButtonData.GetPrimaryButtonText(speciesObject);
        }
        if(buttonTextValue == null) {
            buttonTextValue = speciesObject.id;
        }
        speciesNameText.text = buttonTextValue;
    }
}
