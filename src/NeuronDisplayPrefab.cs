/*
 * Shows one neuron of a neural network as a UI node. Setup links the node to its neuron and to the
 * network panel. ConnectNeuronDeps draws a line sprite to each dependency's node. Update writes
 * the neuron type and last value and tints the sprite by neuron kind, and a click raises
 * onNeuronSelect with the neuron.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class NeuronDisplayPrefab : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
    public class NeuronSelectEvent:UnityEvent<BaseNeuron>{};
    protected BaseNeuron _neuron;
    public Text neuronTypeText;
    public Image neuronSprite;
    public bool isOver = false;
    public List<GameObject> neuronDepGameObjects = new List<GameObject>();
    public GameObject neuronDepPrefab;
    public NeuronSelectEvent onNeuronSelect = new NeuronSelectEvent();
    private BotNNetPanel botNNetPanel;
    /// <summary>
    /// Must run before Update or ConnectNeuronDeps, which both read the neuron and the panel.
    /// </summary>
    public void Setup(BaseNeuron neuron,BotNNetPanel _botNNetPanel) {
        this._neuron = neuron;
        botNNetPanel = _botNNetPanel;

    }
    public BaseNeuron neuron {
        get {
            return this._neuron;
        }
    }
    // Use this for initialization
    void Start() {
    }
    /// <summary>
    /// Every dependency's node must already be registered with the panel, since each is looked up
    /// by the dependency neuron's id.
    /// </summary>
    public void ConnectNeuronDeps() {
        //Add deps
        foreach (NeuronDep dep in _neuron.dependencies) {
            AddNeuronDep(dep);
        }
    }
    void AddNeuronDep(NeuronDep neuronDep) {
        NeuronDisplayPrefab depNeuronDisplayPrefab = botNNetPanel.GetNeuronDisplayPrefabById(neuronDep.depNeuron.id);
        // Vector2.Angle gives the unsigned angle in degrees, 0 to 180, between the two positions
        // taken as vectors from the origin; that angle becomes the line's z rotation.
        var angle = Vector2.Angle(depNeuronDisplayPrefab.transform.position, this.transform.position);
        GameObject newDepPrefab = Instantiate(neuronDepPrefab, this.transform.position, Quaternion.Euler(new Vector3(0, 0, angle)));
        newDepPrefab.transform.SetParent(botNNetPanel.neuronDisplayBoard.transform, false);
        var diff = depNeuronDisplayPrefab.transform.position - this.transform.position;
        SpriteRenderer spriteRenderer = newDepPrefab.GetComponentInChildren<SpriteRenderer>();
        // The line sprite's width is the distance between the two node centers and its height is
        // fixed at 10; nodes 30 apart horizontally and 40 vertically give a width of 50.
        spriteRenderer.size = new Vector2(diff.magnitude, 10);
    }
    // Update is called once per frame
    void Update() {
        neuronTypeText.text = neuron.GetType().Name+" "+neuron.lastValue;
        // Each kind lowers one color channel by lastValue: a hidden neuron at 0.25 becomes (1, 1,
        // 0.75), output lowers red and input lowers green; any other base type keeps its color.
        switch (this._neuron._base_type) {
            case "hidden":
                neuronSprite.color = new Color(1,1,1-neuron.lastValue);
                break;
            case "output":
                neuronSprite.color = new Color (1-neuron.lastValue, 1, 1);
                break;
            case "input":
                neuronSprite.color = new Color (1, 1-neuron.lastValue, 1);
                break;
        }

    }
    public void OnPointerEnter(PointerEventData eventData) {
        isOver = true;
        
    }
    public void OnPointerExit(PointerEventData eventData) {
        isOver = false;

    }
	public void OnPointerClick(PointerEventData eventData) {
        onNeuronSelect.Invoke(this.neuron);
    }
}
