/*
 * Shows the game's messages to the player, newest last.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPanel : MonoBehaviour
{
    public Text logText;

    public void Log(string message)
    {
        logText.text += message + "\n";
    }
}
