/*
 * Makes a UI image react to the pointer: hovering halves its alpha, leaving restores the color
 * saved on enter, and a click raises onClick with this object's eventId so listeners can tell
 * which line was pressed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LineImage : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,IPointerClickHandler {
    public class LineImageInteractionEvent:UnityEvent<string>{};
    bool isOver = false;
    Color color;
    public LineImageInteractionEvent onClick = new LineImageInteractionEvent();
    public string eventId;
    Image image;
    // Use this for initialization
    void Start () {
        image = GetComponent<Image> ();
    }
    
    // Update is called once per frame
    void Update () {
        
    }
    public void OnPointerEnter(PointerEventData eventData) {
        isOver = true;
        // The color is saved before dimming; with alpha 0.8 the image shows 0.4 until exit puts
        // 0.8 back.
        this.color = image.color;
        Color newColor = image.color;
        newColor.a = image.color.a*0.5f;
        image.color = newColor;
    }
    public void OnPointerExit(PointerEventData eventData) {
        isOver = false;
        image.color = color;
    }
    public void OnPointerClick(PointerEventData eventData) {
        onClick.Invoke(eventId);
    }
}
