/*
 * Represents one choice in the level builder palette: an entity or tile prefab shown by its name,
 * sprite and colour. Clicking it tells the sidebar panel to select this button and tints it green;
 * the sidebar can later call Deselct to tint it gray. The stored prefab and type string are what
 * the main panel reads when it places objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelBuilderGameObjectSelectButton : MonoBehaviour
{
    public GameObject gameObjectPrefab;
    public LevelBuilderSidebarPanel levelBuilderSidebarPanel;

    public Text text;
    public Image image;
    public Button button;

    public string gameObjectType;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Setup(GameObject _gameObjectPrefab, LevelBuilderSidebarPanel _levelBuilderSidebarPanel, string _gameObjectType)
    {
        gameObjectType = _gameObjectType;
        gameObjectPrefab = _gameObjectPrefab;
        levelBuilderSidebarPanel = _levelBuilderSidebarPanel;
        text.text = _gameObjectPrefab.name;

        // The prefab must have a SpriteRenderer, since its sprite and colour are copied into the
        // button image without a null check.
        SpriteRenderer spriteRenderer = gameObjectPrefab.GetComponent<SpriteRenderer>();
        levelBuilderSidebarPanel = _levelBuilderSidebarPanel;
        image.sprite = spriteRenderer.sprite;
        image.color = spriteRenderer.color;

        button = GetComponent<Button>();
        // Each Setup call adds another listener, so calling Setup twice on one button makes a
        // single click select it twice.
        button.onClick.AddListener(ButtonClickEvent);
    }

    void ButtonClickEvent()
    {
        // The sidebar is notified before the tint changes, so whatever deselection the sidebar
        // does on the previous button happens first.
        levelBuilderSidebarPanel.SelectGameObject(this);

        ColorBlock cb = button.colors;
        cb.normalColor = Color.green;
        button.colors = cb;
    }

    public void Deselct()
    {
        ColorBlock cb = button.colors;
        cb.normalColor = Color.gray;
        button.colors = cb;
    }
}
