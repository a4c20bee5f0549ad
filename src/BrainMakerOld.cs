/// <summary>
/// Empty abstract base class with a protected parameterless constructor for subclasses.
/// </summary>
public abstract class BrainMakerOld
{
    protected BrainMakerOld() { }
}
