/*
 * Empty overlay canvas component; its Start and Update methods do nothing.
 */
using UnityEngine;
using UnityEngine.UI;


public class InGameOverlayCanvas : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
