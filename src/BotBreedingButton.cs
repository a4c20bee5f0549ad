/*
 * Labels and colors one gene button in the breeding panel: Setup shows the gene's innovation
 * number with its neuron or neuron dependency, then picks a color from which parents carry it.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class BotBreedingButton : MonoBehaviour {

    public UnityEngine.UI.Text innovationNumberText;

    protected BreedAction.GenomeHolder genomeHolder;
	protected BreedAction.ParentHolder parentHolder;
    protected BotBreedingPanel botBreedingPanel;

    public void Setup(BreedAction.GenomeHolder _genomeHolder, BreedAction.ParentHolder _parentHolder, BotBreedingPanel _botBreedingPanel) {

        this.botBreedingPanel = _botBreedingPanel;
        this.genomeHolder = _genomeHolder;
        this.parentHolder = _parentHolder;

        UnityEngine.UI.Image image = this.GetComponent<UnityEngine.UI.Image>();
        innovationNumberText.text = this.genomeHolder.innovationNumber + " - ";

        if(this.genomeHolder.neuronDep == null) { 
            innovationNumberText.text += this.genomeHolder.neuron.ToString();
        }
        else if (this.genomeHolder.neuronDep != null) {
            innovationNumberText.text += "NeuronDep: " + this.genomeHolder.neuronDep.ToString();
        }

        // Gray marks a gene that every parent carries: with three parent bots, a gene listing
        // three parent indexes is gray.
        if(this.genomeHolder.parentIndexs.Count == this.botBreedingPanel.breedAction.parentBots.Count) {
            image.color = Color.gray;
        }
        else if (this.parentHolder != null) {
            // With a parent selected, green means that parent carries the gene and red means it
            // does not.
            if(this.genomeHolder.parentIndexs.Contains(this.parentHolder.parentIndex)) {
                image.color = Color.green;
            }
            else {
                image.color = Color.red;
            }
        }
        else if (this.genomeHolder.included) {
            // With no parent selected, the color follows whether the gene is marked as included.
            image.color = Color.green;
        }
        else {
            image.color = Color.red;
        }
    }

	void Start () {

	}


    void Update () {

    }

}
