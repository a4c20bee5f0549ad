/*
 * The script on the main camera: it follows the player object when one is set, and zooms with the
 * mouse wheel, telling its zoom listeners (the net view redraws its links). paningEnabled lets
 * drags over the board pan it.
 */
using UnityEngine;
using UnityEngine.Events;

public class CameraManager : MonoBehaviour
{
    public bool paningEnabled;
    public GameObject player;

    protected UnityEvent onZoomChange = new UnityEvent();

    public void OnZoomChange(UnityAction action)
    {
        onZoomChange.AddListener(action);
    }

    void Update()
    {
        if (player != null)
        {
            transform.position = new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z);
        }

        float scroll = Input.mouseScrollDelta.y;
        if (scroll != 0)
        {
            Camera camera = GetComponent<Camera>();
            camera.orthographicSize = Mathf.Max(1, camera.orthographicSize - scroll);
            onZoomChange.Invoke();
        }
    }
}
