/*
 * Hands out brain makers set up from the brain settings of the training room in use, which
 * GameManager and the brain maker panel publish in the static field.
 */
public class CTBrainMaker
{
    public static BrainMakerConfigData STATIC_brainMakerConfigData = new BrainMakerConfigData();

    public static BrainMaker GenerateBrain()
    {
        return new BrainMaker(STATIC_brainMakerConfigData);
    }
}
