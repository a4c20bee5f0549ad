/*
 * Handles clicks and drags on the level builder surface, based on the mode string in the sidebar.
 * In PLACE_OBJECT mode, a pointer press records the screen position. While the button stays down
 * with a tile selected, every frame discards the old preview tiles and creates new ones across the
 * rectangle between the press point and the current mouse position, both rounded to whole world
 * units. Releasing the pointer either adds one entity or turns each preview tile into a real board
 * tile, then clears the preview. MOVE_CAMERA mode ignores everything, and any other mode string
 * throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelBuilderMainPanel : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Set by a pointer press in PLACE_OBJECT mode and cleared on release; while it is true, Update
    /// rebuilds the tile preview every frame.
    /// </summary>
    public bool mouseIsDown;
    /// <summary>
    /// Stored in screen pixels, not world units; it is converted to world space when the preview
    /// is drawn or an entity is placed.
    /// </summary>
    public Vector2 dragStartPos;
    public Vector2 lastPreviewVector = new Vector2();
    public GameObject lineObject;
    public LineRenderer lineRenderer;

    /// <summary>
    /// Holds the preview tiles that exist now. They are destroyed and created again each frame
    /// during a drag, and on release they are the source of the tile positions.
    /// </summary>
    public List<GameObject> previewGameObjects = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {

    }

    void Update()
    {
        // The mode string must be one of the two cases; any other value throws every frame.
        switch (GameManager.instance.menuManager.levelBuilderSidebar.mode)
        {
            case LevelBuilderSidebarPanel.LevelBuilderMode.PLACE_OBJECT:
                PlaceObjectUpdate();
                break;
            case LevelBuilderSidebarPanel.LevelBuilderMode.MOVE_CAMERA:
                break;
            default:
                throw new Exception("Invalid LevelBuilderMode: " + GameManager.instance.menuManager.levelBuilderSidebar.mode);

        }
    }

    private void PlaceObjectUpdate()
    {
        // Only tiles get a drag preview; entities are placed on release with no preview.
        if (mouseIsDown && GameManager.instance.menuManager.levelBuilderSidebar.levelBuilderGameObjectSelectButton.gameObjectType == "tile")
        {
            Color targetColor = Color.blue;
            // Create a line object if it doesn't exist
            if (lineObject == null)
            {
                lineObject = new GameObject("DebugLine");
                lineObject.SetActive(false);
                lineRenderer = lineObject.AddComponent<LineRenderer>();
                lineRenderer.positionCount = 5;
                lineRenderer.startWidth = 0.2f;
                lineRenderer.endWidth = lineRenderer.startWidth;
                lineRenderer.sortingOrder = 1;
                lineRenderer.sortingLayerName = "UI";
                lineRenderer.material = new Material(Shader.Find("Sprites/Diffuse"));
                lineRenderer.material.color = targetColor;

                lineRenderer.startColor = targetColor;
                lineRenderer.endColor = targetColor;
            }

            Vector3 startPos = Camera.main.ScreenToWorldPoint(new Vector3(dragStartPos.x, dragStartPos.y));
            // Rounding snaps the drag corners to integer world coordinates, so tiles line up on a
            // one-unit grid.
            Vector2 startPosRound = new Vector2(Mathf.Round(startPos.x), Mathf.Round(startPos.y));
            Debug.Log("Rerendering...."+ startPosRound.x + " / " + startPosRound.y);

            ClearPreview();


            Vector3 pos = startPosRound;
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 endPos = new Vector3(Mathf.Round(mousePos.x), Mathf.Round(mousePos.y), Mathf.Round(mousePos.z));
            // The five points trace the rectangle's outline and return to the start corner to
            // close it: start, (start x, end y), end, (end x, start y), start.
            lineRenderer.SetPosition(0, pos);
            pos = new Vector2(Mathf.Round(startPos.x), Mathf.Round(endPos.y));
            lineRenderer.SetPosition(1, pos);
            pos = new Vector2(Mathf.Round(endPos.x), Mathf.Round(endPos.y));
            lineRenderer.SetPosition(2, pos);
            pos = new Vector2(Mathf.Round(endPos.x), Mathf.Round(startPos.y));
            lineRenderer.SetPosition(3, pos);
            pos = startPosRound;
            lineRenderer.SetPosition(4, pos);

            lastPreviewVector = startPosRound;


            // The corners are ordered into a min and max for each axis, so dragging in any
            // direction covers the same area. If the span on an axis is less than one unit, it is
            // raised to exactly one, so a press without movement still previews a single tile.
            float xMin = lastPreviewVector.x;
            float xMax = endPos.x;
            if (lastPreviewVector.x > endPos.x)
            {
                xMin = endPos.x;
                xMax = lastPreviewVector.x;
            }
            if (xMax-xMin < 1)
            {
                xMax = xMin + 1f;
            }

            float yMin = lastPreviewVector.y;
            float yMax = endPos.y;
            if (lastPreviewVector.y > endPos.y)
            {
                yMin = endPos.y;
                yMax = lastPreviewVector.y;
            }
            if (yMax - yMin < 1)
            {
                yMax = yMin + 1f;
            }

            // Tiles
            for (float x = xMin; x <  xMax; x++)
            {
                for (float y = yMin; y < yMax; y++)
                {
                    string objectName = GameManager.instance.menuManager.levelBuilderSidebar.levelBuilderGameObjectSelectButton.gameObjectPrefab.name;
                    GameObject obj = GameManager.instance.prefabManager.GetTile(objectName);

                    // Each preview clone is placed at z 1 and parented under the board holder.
                    GameObject prev = GameObject.Instantiate(obj, new Vector3(x, y, 1), Quaternion.identity);
                    prev.transform.SetParent(GameManager.instance.boardManager.boardHolder);
                    previewGameObjects.Add(prev);
                }
            }
        }
    }

    /// <summary>
    /// Destroys every preview tile and empties the list. Each one is deactivated first so it
    /// disappears in this frame, since Destroy takes effect only at the end of the frame.
    /// </summary>
    void ClearPreview()
    {
        foreach (GameObject b in previewGameObjects)
        {

            if (b != null)
            {
                b.SetActive(false);
                GameObject.Destroy(b);
            }

        }
        previewGameObjects.Clear();
    }

    // Called when the mouse button is pressed down
    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        switch (GameManager.instance.menuManager.levelBuilderSidebar.mode)
        {
            case LevelBuilderSidebarPanel.LevelBuilderMode.PLACE_OBJECT:
                PlaceObjectOnPonterDown(eventData);
                break;
            case LevelBuilderSidebarPanel.LevelBuilderMode.MOVE_CAMERA:
                break;
            default:
                throw new Exception("Invalid LevelBuilderMode: " + GameManager.instance.menuManager.levelBuilderSidebar.mode);

        }
    }

    void PlaceObjectOnPonterDown(PointerEventData pointerEvent)
    {
        mouseIsDown = true;
        // Reads Input.mousePosition rather than the event data's position, so the stored point is
        // the mouse position in screen pixels.
        dragStartPos = Input.mousePosition;
    }


    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        switch (GameManager.instance.menuManager.levelBuilderSidebar.mode)
        {
            case LevelBuilderSidebarPanel.LevelBuilderMode.PLACE_OBJECT:
                PlaceObjectPointerUp(eventData);
                break;
            case LevelBuilderSidebarPanel.LevelBuilderMode.MOVE_CAMERA:
                break;
            default:
                throw new Exception("Invalid LevelBuilderMode: " + GameManager.instance.menuManager.levelBuilderSidebar.mode);

        }
    }

    /// <summary>
    /// This method needs a selected palette button; with none selected, the switch dereferences
    /// null. For entities, the press's screen position, in world space, is passed to AddEntity, and the new
    /// object must carry an EntityObject component. For tiles, one board tile is added at the x and
    /// y of each preview object. This means that if no Update ran during the press, no preview
    /// exists and nothing is placed.
    /// </summary>
    void PlaceObjectPointerUp(PointerEventData eventData)
    {
        GameObject go = null;
        switch (GameManager.instance.menuManager.levelBuilderSidebar.levelBuilderGameObjectSelectButton.gameObjectType)
        {

            case "entity":
                string objectName = GameManager.instance.menuManager.levelBuilderSidebar.levelBuilderGameObjectSelectButton.gameObjectPrefab.name;
                go = GameManager.instance.boardManager.AddEntity(objectName, Camera.main.ScreenToWorldPoint(new Vector3(dragStartPos.x, dragStartPos.y, 0)));
                GameManager.instance.AddEntityToList(go.GetComponent<EntityObject>());
                break;

            case "tile":
                foreach (GameObject prev in previewGameObjects)
                {

                    string objectName2 = GameManager.instance.menuManager.levelBuilderSidebar.levelBuilderGameObjectSelectButton.gameObjectPrefab.name;
                    go = GameManager.instance.boardManager.AddTile(objectName2, new Vector3(prev.transform.position.x, prev.transform.position.y));
                }

                break;

        }

        // The preview is cleared after the real tiles are added, because their positions are read
        // from the preview objects.
        ClearPreview();
        mouseIsDown = false; // Set the mouse button state to not pressed
    }
}
