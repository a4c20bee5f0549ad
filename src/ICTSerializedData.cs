/*
 * Marks the data classes that are saved to and loaded from the JSON files.
 */
public interface ICTSerializedData
{
}
