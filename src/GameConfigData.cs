/*
 * Serializable game settings holding the tick interval in seconds, which defaults to half a
 * second.
 */
using System;

[System.Serializable]
public class GameConfigData : ICTSerializedData {
	public float secondsBetweenTicks = 0.5f;

}
