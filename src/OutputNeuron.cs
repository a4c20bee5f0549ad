/*
 * A neuron that acts on the bot's body with the value its links give it.
 */
public abstract class OutputNeuron : BaseNeuron
{
    public OutputNeuron(string id) : base(id) { }

    public override string _base_type
    {
        get { return "output"; }
    }

    public abstract void Execute(float score);
}
