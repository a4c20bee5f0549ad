/*
 * Edits the brain-building settings held in the training room data through toggles and text
 * fields. Show hides the other overlays, takes the shared config object from the training room
 * data, and copies every value into the controls. The update button does the reverse: it parses
 * each control back into that same object, lets it recompute its odds, saves the training room
 * data, and publishes the object to CTBrainMaker's static field. The close button only hides the
 * panel. Any edits that were not applied are overwritten the next time Show runs, because Show
 * reloads every control from the config.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BrainMakerPanel : MonoBehaviour
{
    /// <summary>
    /// Holds a reference to the training room's own config object, not a copy, so Show must run
    /// before an update click; until then this field is whatever was assigned in the Inspector.
    /// </summary>
    public BrainMakerConfigData brainMakerConfigData;
    public Button closeButton;
    public Button updateButton;

    // IO
    public Toggle inputBasicMovmentToggle;
    public Toggle outbutBasicMovementToggle;
    public Toggle ioBasicNoiseToggle;

    // Senses
    public Toggle inputBasicVisionToggle;
    public Toggle inputBasicSelfAwearnessToggle;

    // Brain Logic
    public Toggle lstmLogicEnabledToggle;
    public Toggle useBinaryNeuronOutputToggle;
    public Toggle useBinaryNeuronInputToggle;

    // NEAT
    public InputField NEATStartNeuronDepCountInputField;
    public InputField NEATMutationsPerGenerationInputField;
    public InputField NEATMaxGenomeDiffBeforeNewSpeciesInputField;


    // NEAT Mutation Odds
    public InputField adjustNeuronDepWeightChanceInputField;
    public InputField addNewNeuronDepChanceInputField;
    public InputField setNewNeuronDepWeightChanceInputField;
    public InputField addNewNeuronChanceInputField;
    public InputField adjustBiasNeuronChanceInputField;
    public InputField toggleNeuronDepEnabledChanceInputField;

    // Evolve Action Odds
    public InputField EVOLVE_ACTION_breedChanceInputField;
    public InputField EVOLVE_ACTION_mutateChanceInputField;

    // Start is called before the first frame update
    void Start()
    {
        // Listeners are added once in Start, so a click that comes before the panel's first
        // activation does nothing.
        closeButton.onClick.AddListener(CloseButtonClickEvent);
        updateButton.onClick.AddListener(UpdateButtonClickEvent);
    }

    public void Show()
    {
        // only one cumstom menu at a time
        GameManager.instance.menuManager.HideOverlays();

        gameObject.SetActive(true);
        // The config is fetched again on each Show, so the panel always edits whatever object the
        // training room data holds at that moment.
        brainMakerConfigData = GameManager.instance.trainingRoomData.brainMakerConfigData;

        inputBasicMovmentToggle.isOn = brainMakerConfigData.inputBasicMovment;
        outbutBasicMovementToggle.isOn = brainMakerConfigData.outputBasicMovment;
        ioBasicNoiseToggle.isOn = brainMakerConfigData.ioBasicNoise;

        inputBasicVisionToggle.isOn = brainMakerConfigData.inputBasicVision;
        inputBasicSelfAwearnessToggle.isOn = brainMakerConfigData.inputBasicSelfAwearness;

        lstmLogicEnabledToggle.isOn = brainMakerConfigData.lstmLogicEnabled;
        useBinaryNeuronOutputToggle.isOn = brainMakerConfigData.useBinaryNeuronOutput;
        useBinaryNeuronInputToggle.isOn = brainMakerConfigData.useBinaryNeuronInput;


        // Numbers are written with the current culture's ToString, and the Parse calls in
        // UpdateButtonClickEvent read them back with the same culture.
        NEATStartNeuronDepCountInputField.text = brainMakerConfigData.NEATStartNeuronDepCount.ToString();
        NEATMutationsPerGenerationInputField.text = brainMakerConfigData.NEATMutationsPerGeneration.ToString();
        NEATMaxGenomeDiffBeforeNewSpeciesInputField.text = brainMakerConfigData.NEATMaxGenomeDiffBeforeNewSpecies.ToString();
        adjustNeuronDepWeightChanceInputField.text = brainMakerConfigData.adjustNeuronDepWeightChance.ToString();
        addNewNeuronDepChanceInputField.text = brainMakerConfigData.addNewNeuronDepChance.ToString();
        setNewNeuronDepWeightChanceInputField.text = brainMakerConfigData.setNewNeuronDepWeightChance.ToString();
        addNewNeuronChanceInputField.text = brainMakerConfigData.addNewNeuronChance.ToString();
        adjustBiasNeuronChanceInputField.text = brainMakerConfigData.adjustBiasNeuronChance.ToString();
        toggleNeuronDepEnabledChanceInputField.text = brainMakerConfigData.toggleNeuronDepEnabledChance.ToString();


        EVOLVE_ACTION_breedChanceInputField.text = brainMakerConfigData.EVOLVE_ACTION_breedChance.ToString();
        EVOLVE_ACTION_mutateChanceInputField.text = brainMakerConfigData.EVOLVE_ACTION_mutateChance.ToString();

    }


    /// <summary>
    /// Assignments happen in field order, so a throwing Parse leaves a half-updated config. Every
    /// toggle and every field before the bad one has already been written, and nothing is saved.
    /// For example, if the mutations-per-generation field holds "abc", then int.Parse throws a
    /// FormatException. At that point the toggles and the start neuron count are already changed,
    /// but the remaining fields, RefreshOdds and Save are skipped.
    /// </summary>
    void UpdateButtonClickEvent()
    {
        brainMakerConfigData.inputBasicMovment = inputBasicMovmentToggle.isOn;
        brainMakerConfigData.outputBasicMovment = outbutBasicMovementToggle.isOn;
        brainMakerConfigData.ioBasicNoise = ioBasicNoiseToggle.isOn;

        brainMakerConfigData.inputBasicVision = inputBasicVisionToggle.isOn;
        brainMakerConfigData.inputBasicSelfAwearness = inputBasicSelfAwearnessToggle.isOn;

        brainMakerConfigData.lstmLogicEnabled = lstmLogicEnabledToggle.isOn;
        brainMakerConfigData.useBinaryNeuronOutput = useBinaryNeuronOutputToggle.isOn;
        brainMakerConfigData.useBinaryNeuronInput = useBinaryNeuronInputToggle.isOn;

        brainMakerConfigData.NEATStartNeuronDepCount = int.Parse(NEATStartNeuronDepCountInputField.text);
        brainMakerConfigData.NEATMutationsPerGeneration = int.Parse(NEATMutationsPerGenerationInputField.text);
        // This is the only float setting; all the other numeric fields must hold whole numbers, or
        // int.Parse throws.
        brainMakerConfigData.NEATMaxGenomeDiffBeforeNewSpecies = float.Parse(NEATMaxGenomeDiffBeforeNewSpeciesInputField.text);

        brainMakerConfigData.adjustNeuronDepWeightChance = int.Parse(adjustNeuronDepWeightChanceInputField.text);
        brainMakerConfigData.addNewNeuronDepChance = int.Parse(addNewNeuronDepChanceInputField.text);
        brainMakerConfigData.setNewNeuronDepWeightChance = int.Parse(setNewNeuronDepWeightChanceInputField.text);
        brainMakerConfigData.addNewNeuronChance = int.Parse(addNewNeuronChanceInputField.text);
        brainMakerConfigData.adjustBiasNeuronChance = int.Parse(adjustBiasNeuronChanceInputField.text);
        brainMakerConfigData.toggleNeuronDepEnabledChance = int.Parse(toggleNeuronDepEnabledChanceInputField.text);

        brainMakerConfigData.EVOLVE_ACTION_breedChance = int.Parse(EVOLVE_ACTION_breedChanceInputField.text);
        brainMakerConfigData.EVOLVE_ACTION_mutateChance = int.Parse(EVOLVE_ACTION_mutateChanceInputField.text);


        // Runs only after every chance and evolve-action value has been written, so it sees the
        // complete new set.
        brainMakerConfigData.RefreshOdds();

        // Save
        GameManager.instance.trainingRoomData.brainMakerConfigData = brainMakerConfigData;
        GameManager.instance.trainingRoomData.Save();
        // Both references point at the same config object, so later edits through this panel also
        // reach CTBrainMaker without this line running again. Only replacing the object needs this
        // assignment to run again.
        CTBrainMaker.STATIC_brainMakerConfigData = GameManager.instance.trainingRoomData.brainMakerConfigData;
    }


    void CloseButtonClickEvent()
    {
        gameObject.SetActive(false);
    }
}
