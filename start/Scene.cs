/*
 * Does the host's part that a scene would: makes the objects the scripts reach through their
 * inspector fields. The canvas holds every panel MenuManager names, each with the widgets its
 * fields name; blank-art prefabs for tiles, entities and list items live under an inactive root.
 * Every object is named after the field or prefab it fills.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build must run before anything else here: Make, Tile, Entity, Fill and Template all use the
/// prefab root and template cache that Build resets, and Make with a null parent leaves the object
/// a root instead of a prefab.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Inactive parent of every prefab and template, so their scripts get no Awake, Start or
    /// Update. The objects under it stay active themselves, and since Instantiate makes each clone
    /// a root, clones come out live.
    /// </summary>
    static Transform prefabs;
    /// <summary>
    /// Template cache keyed by list item type, so fields naming the same type, such as both Image
    /// entries, share one template object.
    /// </summary>
    static readonly Dictionary<Type, GameObject> templates = new Dictionary<Type, GameObject>();

    /// <summary>The list item script each template field holds, by the owner's type and field.</summary>
    static readonly Dictionary<string, Type> templateTypes = new Dictionary<string, Type>
    {
        { "TrainingRoomListPanel.prefab", typeof(TrainingRoomSingleButton) },
        { "LevelBuilderSidebarPanel.buttonPrefab", typeof(LevelBuilderGameObjectSelectButton) },
        { "BotListScrollView.buttonPrefab", typeof(BotSingleButton) },
        { "SpeciesListSelectScrollView.buttonPrefab", typeof(SpeciesObjectSingleButton) },
        { "FitnessManagerConfigPanel.botFitnessRuleButton", typeof(BotFitnessRuleButton) },
        { "TrainingRoomStateManagmentPanel.buttonPrefab", typeof(TrainingRoomStateLoadButton) },
        { "BotBreedingPanel.buttonPrefab", typeof(BotBreedingButton) },
        { "BotNNetPanel.neuronDisplayPrefab", typeof(NeuronDisplayPrefab) },
        { "BotNNetPanel.neuronDepPrefab", typeof(Image) },
        { "SpeciesStatsPanel.linePrefab", typeof(Image) },
        { "TileFilterForm.tileMultiSelectScrollViewTogglePrefab", typeof(Toggle) },
    };

    /// <summary>The game's scripts that a panel holds as a part of itself.</summary>
    static readonly HashSet<Type> parts = new HashSet<Type> { typeof(BotListScrollView), typeof(BotFitnessRuleEditForm), typeof(TileFilterForm) };

    public static void Build()
    {
        // Clearing the engine first drops every object from an earlier Build; the template cache
        // is emptied with it because its objects are now dead.
        EngineLoop.Clear();
        templates.Clear();

        GameObject prefabRoot = new GameObject("Prefabs");
        prefabRoot.SetActive(false);
        prefabs = prefabRoot.transform;

        GameObject board = new GameObject("Board", typeof(BoardGameObject));

        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(CameraManager));
        // Over the middle of the template room, which spans 0 to 8 on both axes.
        camera.transform.position = new Vector3(4, 4, -10);

        GameObject canvas = Make("Canvas", null, true, typeof(Canvas));

        // The manager object stays inactive while its scripts are added and wired. AddComponent
        // wakes only objects active in the hierarchy, so no Awake runs until SetActive(true)
        // below, when every field is set.
        GameObject managers = new GameObject("GameManager");
        managers.SetActive(false);
        BoardManager boardManager = managers.AddComponent<BoardManager>();
        PrefabManager prefabManager = managers.AddComponent<PrefabManager>();
        managers.AddComponent<BotManager>();
        MenuManager menuManager = managers.AddComponent<MenuManager>();
        GameManager gameManager = managers.AddComponent<GameManager>();

        boardManager.boardGameObject = board.GetComponent<BoardGameObject>();
        gameManager.cameraManager = camera.GetComponent<CameraManager>();
        gameManager.menuCanvas = canvas.GetComponent<Canvas>();

        // Each tile prefab gets its script, a collider that is a trigger unless solid, a sprite
        // and a BoardGameObject; only OuterWall1 passes true.
        prefabManager.tiles = new[]
        {
            Tile("Floor1", typeof(TileObject), false),
            Tile("OuterWall1", typeof(OuterWallTile), true),
            Tile("LavaTile", typeof(LavaTileObject), false),
            Tile("SpawnTile", typeof(SpawnTile), false),
            Tile("WaypointTile", typeof(WaypointTile), false),
            Tile("ExitTile", typeof(ExitTile), false),
        };
        // Entity prefabs are scaled on x and y by the given factor, 0.5 for the bot and 0.8 for
        // the box.
        prefabManager.entities = new[]
        {
            Entity("Bot", typeof(Player), 0.5f),
            Entity("WoodenBox", typeof(WoodenBoxEntity), 0.8f),
        };
        prefabManager.shadowObject = Make("ShadowObject", prefabs, false, typeof(ShadowObject), typeof(SpriteRenderer));
        prefabManager.noiseObject = Make("NoiseObject", prefabs, false, typeof(NoiseObject), typeof(SpriteRenderer), typeof(BoxCollider2D));
        prefabManager.noiseObject.GetComponent<BoxCollider2D>().isTrigger = true;
        // The score text is a UI object, so it gets a RectTransform, and Fill without parts gives
        // it the widgets its fields name.
        prefabManager.scoreEventText = Make("ScoreEventText", prefabs, true, typeof(ScoreEventText));
        Fill(prefabManager.scoreEventText.GetComponent<ScoreEventText>(), false);
        prefabManager.lineImage = Make("LineImage", prefabs, true, typeof(LineImage), typeof(Image));

        // DeclaredOnly limits panels to MenuManager's own public fields, so inherited public
        // fields such as Behaviour.enabled don't become panels. Each panel is named after its
        // field and carries a script of the field's type.
        foreach (FieldInfo field in typeof(MenuManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            GameObject panel = Make(field.Name, canvas.transform, true, field.FieldType);
            ((RectTransform)panel.transform).sizeDelta = new Vector2(Camera.screenWidth, Camera.screenHeight);
            // The panel's script is filled with parts, then stored in MenuManager so the manager
            // reaches the same object that sits on the canvas.
            Component script = panel.GetComponent(field.FieldType);
            Fill(script, true);
            field.SetValue(menuManager, script);
        }

        // Activating last wakes all five manager scripts at once, after the panels they read are
        // in place.
        managers.SetActive(true);
    }

    /// <summary>
    /// RectTransform goes first because the GameObject constructor makes the transform a
    /// RectTransform only when that type is named. SetParent with false keeps the local values as
    /// made.
    /// </summary>
    static GameObject Make(string name, Transform parent, bool ui, params Type[] components)
    {
        List<Type> types = new List<Type>(components);
        if (ui)
        {
            types.Insert(0, typeof(RectTransform));
        }
        GameObject gameObject = new GameObject(name, types.ToArray());
        if (parent != null)
        {
            gameObject.transform.SetParent(parent, false);
        }
        return gameObject;
    }

    static GameObject Tile(string name, Type script, bool solid)
    {
        GameObject tile = Make(name, prefabs, false, script, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(BoardGameObject));
        tile.GetComponent<BoxCollider2D>().isTrigger = !solid;
        return tile;
    }

    static GameObject Entity(string name, Type script, float size)
    {
        GameObject entity = Make(name, prefabs, false, script, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer));
        entity.transform.localScale = new Vector3(size, size, 1);
        return entity;
    }

    /// <summary>
    /// Gives each empty widget field of the script a child of that name holding the widget, and
    /// each template field its list item template. Contents named ...ScrollViewContent sit in a
    /// scroll view, two levels under its ScrollRect; empty lists get a list. A panel's parts (withParts) are filled too.
    /// </summary>
    static void Fill(Component script, bool withParts)
    {
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            Type type = field.FieldType;
            // A field already set, by an initializer or an earlier Fill, is left alone, so filling
            // a script twice adds nothing.
            if (field.GetValue(script) != null)
            {
                continue;
            }

            Type templateType;
            // The engine's serializer gives a public list field an empty list.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                field.SetValue(script, Activator.CreateInstance(type));
            }
            else if (templateTypes.TryGetValue(script.GetType().Name + "." + field.Name, out templateType))
            {
                // The key is the script's own type name and the field, for example
                // BotListScrollView.buttonPrefab, which gets the shared BotSingleButton template.
                field.SetValue(script, Template(templateType));
            }
            else if (type == typeof(Transform) && field.Name.EndsWith("ScrollViewContent"))
            {
                // For a field named xScrollViewContent this builds xScrollView with a ScrollRect,
                // a Viewport under it and xScrollViewContent under that, then points the
                // ScrollRect at the content. Replace drops every Content in the name, not just the
                // last.
                GameObject scrollView = Make(field.Name.Replace("Content", ""), script.transform, true, typeof(ScrollRect));
                GameObject viewport = Make("Viewport", scrollView.transform, true);
                RectTransform content = (RectTransform)Make(field.Name, viewport.transform, true).transform;
                scrollView.GetComponent<ScrollRect>().content = content;
                field.SetValue(script, content);
            }
            else if (type == typeof(Transform))
            {
                // Any other Transform field gets a plain UI child named after it.
                field.SetValue(script, Make(field.Name, script.transform, true).transform);
            }
            else if (type == typeof(GameObject) && (field.Name == "speciesObjectListSelect" || field.Name == "speciesListSelectScrollViewGameObject"))
            {
                // Either of these two GameObject fields gets a species list scroll view whose own
                // fields are filled without parts.
                GameObject scrollView = Make(field.Name, script.transform, true, typeof(SpeciesListSelectScrollView));
                Fill(scrollView.GetComponent<SpeciesListSelectScrollView>(), false);
                field.SetValue(script, scrollView);
            }
            else if (type == typeof(GameObject) && field.Name == "neuronDisplayBoard")
            {
                GameObject neuronDisplayBoard = Make(field.Name, script.transform, true);
                ((RectTransform)neuronDisplayBoard.transform).sizeDelta = new Vector2(Camera.screenWidth, Camera.screenHeight);
                field.SetValue(script, neuronDisplayBoard);
            }
            else if (type.Namespace == "UnityEngine.UI" || (withParts && parts.Contains(type)))
            {
                // UI widgets are made at any depth, but game scripts from the parts set only when
                // withParts is true. A part made here is filled with parts in turn, so nested
                // parts also get their widgets.
                GameObject child = Make(field.Name, script.transform, true, type);
                Component part = child.GetComponent(type);
                if (parts.Contains(type))
                {
                    Fill(part, true);
                }
                field.SetValue(script, part);
            }
        }
    }

    /// <summary>
    /// One template per list item script, kept under the inactive prefab root; items that are
    /// clicked carry a Button, and toggles and state buttons a text label.
    /// </summary>
    static GameObject Template(Type type)
    {
        GameObject template;
        if (templates.TryGetValue(type, out template))
        {
            return template;
        }

        List<Type> components = new List<Type> { type };
        // BotBreedingButton takes an Image instead of a Button. Every other game script except
        // NeuronDisplayPrefab takes a Button, and engine types such as Toggle or Image take
        // nothing extra.
        if (type == typeof(BotBreedingButton))
        {
            components.Add(typeof(Image));
        }
        else if (type.Assembly == typeof(GameManager).Assembly && type != typeof(NeuronDisplayPrefab))
        {
            components.Add(typeof(Button));
        }
        template = Make(type.Name, prefabs, true, components.ToArray());
        if (type == typeof(Toggle) || type == typeof(TrainingRoomStateLoadButton))
        {
            Make("Label", template.transform, true, typeof(Text));
        }
        // Only the game's own scripts get their fields filled, without parts; engine widgets like
        // Toggle are left as made. Instantiate clones the children and remaps fields to them, so
        // each clone gets its own widgets.
        if (type.Assembly == typeof(GameManager).Assembly)
        {
            Fill(template.GetComponent(type), false);
        }
        templates[type] = template;
        return template;
    }
}
