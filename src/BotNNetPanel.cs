/*
 * Draws a bot's neural network as a diagram: inputs in a left column, outputs in a right column,
 * hidden neurons scattered between them, and one line per dependency. A line's thickness follows
 * the absolute weight, and its colour follows the weight's sign. Show clears the previous diagram,
 * derives spacing from the board size, creates a display per neuron, draws the lines and fills the
 * info text with the genome breakdown. Lines are redrawn whenever the camera zoom changes.
 * Selecting a neuron shows its details and passes it to the debug manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class BotNNetPanel : MonoBehaviour
{
    protected BotController botController;

    public GameObject neuronDisplayBoard;
    public GameObject neuronDisplayPrefab;
    public GameObject neuronDepPrefab;
    public Material lineMaterial;
    public Button closeButton;
    public Text infoText;

    /// <summary>
    /// Keyed by neuron id. The three maps below are keyed by arrival order within each category, so
    /// the current Count gives the next free slot.
    /// </summary>
    protected IDictionary<string, NeuronDisplayPrefab> neurons = new Dictionary<string, NeuronDisplayPrefab>();
    protected IDictionary<int, NeuronDisplayPrefab> outputNeurons = new Dictionary<int, NeuronDisplayPrefab>();
    protected IDictionary<int, NeuronDisplayPrefab> inputNeurons = new Dictionary<int, NeuronDisplayPrefab>();
    /// <summary>
    /// Maps each hidden layer to a second map from position within that layer to the display.
    /// </summary>
    protected IDictionary<int, IDictionary<int, NeuronDisplayPrefab>> hiddenNeurons = new Dictionary<int, IDictionary<int, NeuronDisplayPrefab>>();

    protected int hiddenLayerCount;
    protected float neuronXSpacing;
    protected float neuronYSpacing;
    protected RectTransform rectTransform;

    protected List<GameObject> lines = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        closeButton.onClick.AddListener(CloseButtonClickEvent);
        // Lines are sized from world positions and the canvas scale, so they are rebuilt whenever
        // the zoom changes.
        GameManager.instance.cameraManager.OnZoomChange(UpdateNeuronDeps);
    }

    void CloseButtonClickEvent()
    {
        this.gameObject.SetActive(false);
    }

    public NeuronDisplayPrefab GetNeuronDisplayPrefabById(string _id)
    {
        // An unknown id throws KeyNotFoundException.
        return neurons[_id];
    }

    public void Show( BotController _botController )
    {
        botController = _botController;
        Clear();

        hiddenLayerCount = botController.nNet.hiddenNeuronLayers.Keys.Count;

        rectTransform = (RectTransform)neuronDisplayBoard.transform;

        // There is a 50-unit margin on each side, and the columns are inputs, outputs and one per
        // hidden layer. Example: width 700 with 2 hidden layers gives (700-100)/4 = 150.
        neuronXSpacing = (rectTransform.rect.width - 100) / (2 + hiddenLayerCount);
        // This is float division, so a network with no inputs yields infinity rather than an
        // exception.
        neuronYSpacing = (rectTransform.rect.height - 100) / ( botController.nNet.inputNeurons.Count );

        // Walk through the model and generate the neurons.
        foreach (BaseNeuron neuron in botController.nNet.neurons.Values){
            InitNeuron(neuron);
        }

        // Lines are drawn only after every neuron has a display, because DrawNeuronDeps looks up
        // each dependency by id.
        UpdateNeuronDeps();

        DebugManager.NNetDebugData nNetDebugData = GameManager.instance.debugManager.DebugNNet(botController.nNet);
        infoText.text = string.Empty;
        infoText.text += "Total Genomes: " + nNetDebugData.totalGenomeCount.ToString() + "\n";
        infoText.text += "---------------------------\n";
        foreach (string speciesId in nNetDebugData.speciesBreakdown.Keys)
        {
            infoText.text += speciesId + " - " + nNetDebugData.speciesBreakdown[speciesId] + "\n";
        }
        infoText.text += "---------------------------\n";
        foreach (string botId in nNetDebugData.botBreakdown.Keys)
        {
            infoText.text += botId + " - " + nNetDebugData.botBreakdown[botId] + "\n";
        }
    }

    void UpdateNeuronDeps()
    {
        foreach (GameObject lineObj in lines)
        {
            if (lineObj != null)
            {
                lineObj.SetActive(false);
                Destroy(lineObj);
            }
        }
        lines.Clear();

        foreach (NeuronDisplayPrefab neuronDisplayPrefab in neurons.Values)
        {
            DrawNeuronDeps(neuronDisplayPrefab);
        }
    }

    public void Clear()
    {
        //Clean up the displayed model.
        List<NeuronDisplayPrefab> tempNeurons = new List<NeuronDisplayPrefab>();
        foreach (NeuronDisplayPrefab deleteNeurons in neurons.Values)
        {
            tempNeurons.Add(deleteNeurons);
        }

        foreach (NeuronDisplayPrefab deleteNeurons in tempNeurons)
        {
            deleteNeurons.gameObject.SetActive(false);
            Destroy(deleteNeurons.gameObject);
            Destroy(deleteNeurons);
        }

        // The line objects are destroyed here, but the lines list itself is emptied by
        // UpdateNeuronDeps.
        foreach (GameObject lineObj in lines)
        {
            if (lineObj != null)
            {
                lineObj.SetActive(false);
                Destroy(lineObj);
            }
        }

        neurons.Clear();
        outputNeurons.Clear();
        inputNeurons.Clear();
        hiddenNeurons.Clear();
    }

    public NeuronDisplayPrefab InitNeuron(BaseNeuron neuron)
    {
        Vector2 position = new Vector2();

        // The vertical slot is the count already placed in the category times (height-100) divided
        // by the category size. Example: height 500 with 4 outputs gives a step of 100, so the
        // third output lands at y = 250. Any other _base_type stays at the origin.
        switch (neuron._base_type)
        {
            case "output":
                position.y = 50 + (outputNeurons.Count * ((rectTransform.rect.height - 100) / botController.nNet.outputNeurons.Count));
                // Outputs sit one column beyond all hidden layers. With the example spacing of 150
                // and 2 layers, that is x = 50 + 3*150 = 500.
                position.x = 50 + ((1 + hiddenLayerCount) * neuronXSpacing);
                break;

            case "input":
                position.y = 50 + (inputNeurons.Count * ((rectTransform.rect.height - 100) / botController.nNet.inputNeurons.Count));
                position.x = 50;
                break;

            case "hidden":
                HiddenNeuron hiddenNeuron = (HiddenNeuron)neuron;
                // The first neuron seen in a layer creates that layer's inner map.
                if (!hiddenNeurons.ContainsKey(hiddenNeuron.layer))
                {
                    hiddenNeurons.Add(hiddenNeuron.layer, new Dictionary<int, NeuronDisplayPrefab>());
                }
                position.y = 50 + (hiddenNeurons[hiddenNeuron.layer].Count * ((rectTransform.rect.height - 100) / botController.nNet.hiddenNeuronLayers[hiddenNeuron.layer].Count));
                // Hidden x is random and ignores the layer. Random.Range(5, 95) gives 5 to 94
                // percent of the span to the output column; for a span of 450, that is 72.5 to
                // 473.
                position.x = 50 + (UnityEngine.Random.Range(5, 95) * 0.01f * ((1 + hiddenLayerCount) * neuronXSpacing));
                break;
        }

        GameObject neuronObj = Instantiate(neuronDisplayPrefab, position, Quaternion.identity);

        // With worldPositionStays false, the instantiate position becomes the local position on
        // the board.
        neuronObj.transform.SetParent(neuronDisplayBoard.transform, false);
        NeuronDisplayPrefab neuronScript = neuronObj.GetComponent<NeuronDisplayPrefab>();
        //add this before the setup so that we can setup deps (they may not have been setup yet)
        this.neurons.Add(neuron.id, neuronScript);
        neuronScript.Setup(neuron, this);
           
        switch (neuron._base_type)
        {
            case "output":
                // The key is the count before adding, so the slots run 0, 1, 2 and so on in
                // arrival order.
                outputNeurons.Add(outputNeurons.Count, neuronScript);
                break;

            case "input":
                inputNeurons.Add(inputNeurons.Count, neuronScript);
                break;

            case "hidden":
                HiddenNeuron hiddenNeuron = (HiddenNeuron)neuron;
                hiddenNeurons[hiddenNeuron.layer].Add(hiddenNeurons[hiddenNeuron.layer].Count, neuronScript);
                break;
        }

        neuronScript.onNeuronSelect.AddListener(NeuronSelectEvent);
        return neuronScript;
    }

    void NeuronSelectEvent(BaseNeuron baseNeuron)
    {
        // The neuron's details replace the genome breakdown written by Show.
        GameManager.instance.debugManager.SetDebugNeuron(baseNeuron);

        infoText.text = string.Empty;
        infoText.text += baseNeuron.id + "\n";
        infoText.text += baseNeuron.GetType().Name + "\n";
        infoText.text += baseNeuron.lastValue + "\n";
        infoText.text += "Origen NNet:" + baseNeuron.origenNNetId + "\n";
        infoText.text += "Origen Gen:" + baseNeuron.origenGen + "\n";
        infoText.text += "Origen Species:" + baseNeuron.origenSpecies + "\n";
    }

    void DrawNeuronDeps(NeuronDisplayPrefab _neuronDisplayPrefab)
    {
        // Each dependency must already have a display in neurons, or the lookup throws.
        foreach (NeuronDep neuronDep in _neuronDisplayPrefab.neuron.dependencies)
        {
            NeuronDisplayPrefab dependencyNeuron = neurons[neuronDep.depNeuron.id];

            // An empty holder object is also created and tracked, so the redraw removes it
            // together with the visible line.
            GameObject line = new GameObject("NeuronDep");
            line.transform.SetParent(neuronDisplayBoard.transform, false);
            lines.Add(line);

            float weight = neuronDep.weight;
            // Thickness uses the magnitude only; the sign is shown by colour instead.
            if (weight < 0)
            {
                weight = Mathf.Abs(weight);
            }

            Vector3 rectSource = _neuronDisplayPrefab.transform.position;
            Vector3 rectDest = dependencyNeuron.transform.position;
            // The line is created at the destination but then moved to the source by
            // SetPositionAndRotation.
            GameObject lineInstance = Instantiate(neuronDepPrefab, rectDest, Quaternion.identity);
            lineInstance.transform.SetParent(neuronDisplayBoard.transform, false);

            Vector3 dist = rectDest - rectSource;

            //linedrawing found on this article - https://discussions.unity.com/t/how-to-position-and-size-a-2d-image-between-two-points/241451
            RectTransform rectTransform = lineInstance.GetComponent<RectTransform>();
            Image lineInstanceImage = lineInstance.GetComponent<Image>();

            Color lineInstanceColour = Color.red;
            if (neuronDep.weight < 0)
            {
                lineInstanceColour = Color.blue;
            }

            lineInstanceImage.color = lineInstanceColour;

            // Dividing the world distance by the canvas scale factor gives the length in canvas
            // units. Thickness is |weight|*4+2.25, so a weight of -0.5 gives a 4.25-thick blue
            // line.
            rectTransform.sizeDelta = new Vector2(dist.magnitude / lineInstanceImage.canvas.scaleFactor, (weight*4)+2.25f);
            // A pivot at the left-centre makes the rectangle grow from the source point toward the
            // dependency.
            rectTransform.pivot = new Vector2(0, 0.5f);
            // Example: a distance of (3,4) gives atan2(4,3), about 53.13 degrees, which points the
            // line at the dependency.
            float angle = Mathf.Atan2(dist.y, dist.x) * Mathf.Rad2Deg;
            rectTransform.SetPositionAndRotation(rectSource, Quaternion.Euler(0, 0, angle));
            lines.Add(lineInstance);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
