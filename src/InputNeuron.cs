/*
 * A neuron whose value comes from the bot's senses rather than from links.
 */
public abstract class InputNeuron : BaseNeuron
{
    public InputNeuron(string id) : base(id) { }

    public override string _base_type
    {
        get { return "input"; }
    }

    public abstract void Evaluate();
}
