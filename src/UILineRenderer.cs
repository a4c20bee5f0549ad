/*
 * Draws a straight UI line between two points as a stretched, rotated copy of prefab, parented to
 * this object and width units thick.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILineRenderer : MonoBehaviour
{
    public GameObject prefab;
    public Color color;
    public float width;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetPosition()
    {
        
    }

    public void DrawLine(Vector2 v1, Vector2 v2)
    {
        // v1 and v2 are world positions: the line gets its left-middle pivot at v1 and points
        // toward v2, with its length divided by the canvas scale factor to give canvas units.
        var line = GameObject.Instantiate(prefab, v2, Quaternion.identity);
        line.transform.SetParent(transform, false);
        var comparison = v2 - v1;
        var rect = line.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(comparison.magnitude / line.GetComponent<Image>().canvas.scaleFactor, width);
        rect.pivot = new Vector2(0, .5f);
        float angle = Mathf.Atan2(comparison.y, comparison.x) * Mathf.Rad2Deg;
        rect.SetPositionAndRotation(v1, Quaternion.Euler(0, 0, angle));
    }
}
