/*
 * Shows one toggle per tile prefab plus option toggles, and exposes their state as a
 * TileFilterData. Start builds the tile toggles and names each after its tile, so the toggle name
 * is the tile type key. Reading tileFilterData copies the toggle state into the held instance and
 * returns that same instance. Assigning it replaces the instance and pushes its values back onto
 * the toggles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TileFilterForm : MonoBehaviour
{
    public Toggle uniqueObjectsToggle;
    public Toggle forceClimbToggle;
    public Toggle hasSeenBeforeToggle;
    public Toggle hasEnteredBeforeToggle;
    public Transform tileMultiSelectScrollViewContent;
    public GameObject tileMultiSelectScrollViewTogglePrefab;

    protected TileFilterData _tileFilterData = new TileFilterData();
    public List<Toggle> tileToggles = new List<Toggle>();

    public TileFilterData tileFilterData
    {
        // Rebuilt on every read: tileTypes is cleared and refilled from the toggles that are on,
        // so any reference kept from an earlier read changes too.
        get { 
            _tileFilterData.forceClimb = forceClimbToggle.isOn;
            _tileFilterData.uniqueObjects = uniqueObjectsToggle.isOn;
            _tileFilterData.tileTypes.Clear();
            foreach (var toggle in tileToggles)
            {
                if (toggle.isOn)
                {
                    _tileFilterData.tileTypes.Add(toggle.name);
                }
            }
            return _tileFilterData;
        }
        // Only toggles that already exist are updated; AddToggle also reads _tileFilterData, so a
        // value assigned before Start still shows once the toggles are built.
        set {
            _tileFilterData = value;
            forceClimbToggle.isOn = _tileFilterData.forceClimb;
            uniqueObjectsToggle.isOn = _tileFilterData.uniqueObjects;
            foreach (var toggle in tileToggles)
            {
                toggle.isOn = _tileFilterData.tileTypes.Contains(toggle.name);
            }
        }
    }

    void Start()
    {
        var tiles = GameManager.instance.prefabManager.tiles;
        foreach (var tile in tiles)
        {
            AddToggle(tile.name);
        }

        // Both are reset on every Start and are not part of tileFilterData.
        hasSeenBeforeToggle.isOn = false;
        hasEnteredBeforeToggle.isOn = false;
    }

    private void AddToggle(string tileName)
    {
        GameObject toggleObject = Instantiate(tileMultiSelectScrollViewTogglePrefab);
        toggleObject.transform.SetParent(null);
        toggleObject.SetActive(true);
        // worldPositionStays false makes the toggle take the content's local layout instead of
        // keeping its world placement.
        toggleObject.transform.SetParent(tileMultiSelectScrollViewContent, false);

        Toggle toggle = toggleObject.GetComponent<Toggle>();
        // Sets the GameObject's name, which the getter and setter match against tile types.
        toggle.name = tileName;
        Text text = toggle.GetComponentInChildren<Text>();
        text.text = tileName;

        toggle.isOn = _tileFilterData.tileTypes.Contains(toggle.name);
        tileToggles.Add(toggle);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void ChangeEvent()
    {
        
    }
}
