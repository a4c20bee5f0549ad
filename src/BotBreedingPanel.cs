/*
 * Shows a breeding screen with three side-by-side scroll lists, one for each parent bot and one
 * for the offspring, filled with one button per genome entry. Show destroys the previous buttons,
 * labels both parents, and for every genome adds a button for each parent holder plus one for the
 * child column. AddBotButton picks the column from the holder's parent index. Scrolling any list
 * copies its content position into the other two, so a genome's buttons stay level across all
 * three columns. The breed button builds a network from the current breed action and logs its
 * per-species and per-bot breakdown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BotBreedingPanel : MonoBehaviour
{

    public GameObject buttonPrefab;
    public List<BotBreedingButton> buttons = new List<BotBreedingButton>();
    public Transform parent1ScrollViewContent, parent2ScrollViewContent, childScrollViewContent;
    public Button closeButton;

    public BreedAction breedAction;
    public Text parent1NameText, parent2NameText;

    public ScrollRect scrollRect1, scrollRect2, scrollRectChild;
    public bool currentlyChangingScrollValue = false;

    public Button breedButton;

    void Start()
    {
        closeButton.onClick.AddListener(CloseButtonClickEvent);
        // Each ScrollRect is found two levels above its content transform, so the content must sit
        // under a viewport that sits directly under the ScrollRect object.
        scrollRect1 = parent1ScrollViewContent.parent.parent.GetComponent<ScrollRect>();
        scrollRect2 = parent2ScrollViewContent.parent.parent.GetComponent<ScrollRect>();
        scrollRectChild = childScrollViewContent.parent.parent.GetComponent<ScrollRect>();
        scrollRect1.onValueChanged.AddListener(OnScroll1Event);
        scrollRect2.onValueChanged.AddListener(OnScroll2Event);
        scrollRectChild.onValueChanged.AddListener(OnScrollChildEvent);
        breedButton.onClick.AddListener(BreedButtonClickEvent);
    }

    private void OnScroll1Event(Vector2 value)
    {
        // Copying localPosition moves all three contents together, which keeps each genome's row
        // aligned across the parent and child columns.
        parent2ScrollViewContent.localPosition = parent1ScrollViewContent.localPosition;
        childScrollViewContent.localPosition = parent1ScrollViewContent.localPosition;
    }

    private void OnScroll2Event(Vector2 value)
    {
        parent1ScrollViewContent.localPosition = parent2ScrollViewContent.localPosition;
        childScrollViewContent.localPosition = parent2ScrollViewContent.localPosition;
    }

    private void OnScrollChildEvent(Vector2 value)
    {
        parent1ScrollViewContent.localPosition = childScrollViewContent.localPosition;
        parent2ScrollViewContent.localPosition = childScrollViewContent.localPosition;
    }

    public void Show(BreedAction _breedAction)
    {
        //destroy any existing
        foreach (BotBreedingButton botBreedingButton in buttons)
        {
            // Destroyed Unity objects compare equal to null, so entries already removed elsewhere
            // are skipped rather than destroyed twice.
            if (botBreedingButton != null)
            {
                // Deactivating first hides the button at once, because Destroy only takes effect
                // at the end of the frame.
                botBreedingButton.gameObject.SetActive(false);
                Destroy(botBreedingButton.gameObject);
            }
        }
        buttons.Clear();

        breedAction = _breedAction;
        // parentBots is read by the keys 0 and 1, so the breed action must hold exactly those
        // keys. Each label is the bot id followed by its species id.
        parent1NameText.text = breedAction.parentBots[0].botController.id + " " + breedAction.parentBots[0].botController.speciesObject.id;
        parent2NameText.text = breedAction.parentBots[1].botController.id + " " + breedAction.parentBots[1].botController.speciesObject.id;

        // Each genome gives one button per parent holder and then one child button. With holders
        // for index 0 and 1, every column gains exactly one button per genome, and that keeps the
        // rows in step.
        foreach (BreedAction.GenomeHolder thisGenomeHolder in breedAction.innovationGenomes.Values)
        {

            foreach (BreedAction.ParentHolder parentHolder in breedAction.parentBots.Values)
            {
                AddBotButton(thisGenomeHolder, parentHolder);
            }

            AddBotButton(thisGenomeHolder, null);

        }

    }

    public void AddBotButton(BreedAction.GenomeHolder genomeHolder, BreedAction.ParentHolder parentHolder)
    {

        Transform scrollView = null;
        //default to child unless we have a parent
        int parentIndex = -1;
        // A null holder leaves the index at -1, which routes the button to the child column.
        if (parentHolder != null)
        {
            parentIndex = parentHolder.parentIndex;
        }

        switch (parentIndex)
        {
            case -1:
                scrollView = childScrollViewContent;
                break;
            case 0:
                scrollView = parent1ScrollViewContent;
                break;
            case 1:
                scrollView = parent2ScrollViewContent;
                break;
            default:
                // Only -1, 0 and 1 are valid. Any other parent index throws, and parentHolder
                // cannot be null here because -1 is handled above.
                throw new System.Exception("Invalid ParentIndex: " + parentHolder.parentIndex);
        }

        GameObject thisButton = Instantiate(this.buttonPrefab);
        thisButton.transform.SetParent(null);
        thisButton.SetActive(true);
        // Parenting with worldPositionStays false keeps the prefab's local layout, so the button
        // fits the scroll content.
        thisButton.transform.SetParent(scrollView, false);
        BotBreedingButton botBreedingButton = thisButton.GetComponent<BotBreedingButton>();
        // The panel passes itself so the button can refer back to it.
        botBreedingButton.Setup( genomeHolder,  parentHolder,  this);
        buttons.Add(botBreedingButton);
    }

    void Update()
    {

    }

    void CloseButtonClickEvent()
    {
        this.gameObject.SetActive(false);
    }

    void BreedButtonClickEvent()
    {
        //build the NNet ad hoc to play with for now
        NNet newNNet = breedAction.GenerateNNet();
        DebugManager.NNetDebugData nNetDebugData = GameManager.instance.debugManager.DebugNNet( newNNet );

        foreach (string speciesId in nNetDebugData.speciesBreakdown.Keys)
        {
            Debug.Log(speciesId + " - " + nNetDebugData.speciesBreakdown[speciesId]);
        }
        foreach (string botId in nNetDebugData.botBreakdown.Keys)
        {
            Debug.Log(botId + " - " + nNetDebugData.botBreakdown[botId]);
        }
    }

}
