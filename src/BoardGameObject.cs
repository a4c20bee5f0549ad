/*
 * Pans the main camera when the user drags over board objects: OnMouseDown records the start point
 * and OnMouseDrag moves the camera by the mouse delta, and both do nothing while panning is
 * disabled.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

//Used to agnostically call common functions on Board Game Objects, like Tiles and Entities
public class BoardGameObject : MonoBehaviour {

    protected Vector3 lastPos;

    private Rigidbody2D rb;

    private Vector3 dragOrigin;
    protected float dragSpeed = 2;

    void Start () {
        this.rb = this.GetComponent<Rigidbody2D>();
	}

    void Update () {

    }

    public void OnMouseUp() {

    }

    public void OnMouseDrag()
    {
        
        if (GameManager.instance.cameraManager.paningEnabled == false) {
            return;
        }

        // The screen delta becomes a viewport fraction, then scales by dragSpeed times the camera
        // size: a 0.1 drag at size 5 and speed 2 moves 1 world unit.
        Vector3 dragVector = Camera.main.ScreenToViewportPoint(Input.mousePosition - dragOrigin);
        //this -> handles drag from pretty much anywhere
        Vector3 targetPos = new Vector3(dragVector.x * (this.dragSpeed * Camera.main.orthographicSize), dragVector.y * (this.dragSpeed * Camera.main.orthographicSize), 0);
        Camera.main.transform.Translate(targetPos, Space.World);
        // Resetting the origin makes each drag step relative to the previous frame rather than to
        // the initial press.
        dragOrigin = Input.mousePosition;
    }


    public void OnMouseDown()
    {

        if (GameManager.instance.cameraManager.paningEnabled == false) {
            return;
        }

        dragOrigin = Input.mousePosition;
    }
}
