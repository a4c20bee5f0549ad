/*
 * A link gene: the neuron that holds it takes depNeuron's last value times weight into its sum
 * while the link is enabled. The innovation number names the gene across nets for breeding and
 * speciation.
 */
public class NeuronDep
{
    public BaseNeuron depNeuron;
    public float weight;
    public bool enabled = true;
    public int innovationNumber;

    public NeuronDep(BaseNeuron _depNeuron, float _weight, int _innovationNumber)
    {
        depNeuron = _depNeuron;
        weight = _weight;
        innovationNumber = _innovationNumber;
    }

    public override string ToString()
    {
        return depNeuron.id + " x " + weight + (enabled ? "" : " (disabled)");
    }
}
