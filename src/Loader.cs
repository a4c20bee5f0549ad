/*
 * Holds references to the manager prefabs; its Awake performs no work at all.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    public GameObject gameManager;          //GameManager prefab to instantiate.
    public GameObject soundManager;         //SoundManager prefab to instantiate.
    
    void Awake ()
    {
    }
}
