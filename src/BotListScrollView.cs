/*
 * Scrollable list of bot buttons. Setup destroys the existing buttons, stores an optional label
 * provider, then creates one button per bot under the content panel. Each button receives this
 * view in its Setup. onSelectBotController is the event that listeners subscribe to for bot
 * selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BotListScrollView : MonoBehaviour
{
    public GameObject buttonPrefab;
    public Transform contentPanel;
    /// <summary>
    /// This is null when the one-argument Setup is used.
    /// </summary>
    public IBotControllerSingleButtonData botControllerSingleButtonData;

    /// <summary>
    /// A caller can supply this to provide the primary and secondary label text for each bot's
    /// button.
    /// </summary>
    public interface IBotControllerSingleButtonData
    {
        string GetSecondaryButtonText(BotController botController);
        string GetPrimaryButtonText(BotController botController);
    }

    public List<BotSingleButton> botControllerSingleButtons = new List<BotSingleButton>();

    public class BotControllerSelectEvent : UnityEvent<BotController> { }
    public BotControllerSelectEvent onSelectBotController = new BotControllerSelectEvent();

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Setup(List<BotController> botControllers)
    {
        Setup(botControllers, null);
    }

    public void Setup(List<BotController> botControllers, IBotControllerSingleButtonData _botControllerSingleButtonData)
    {
        //destroy any existing
        foreach (BotSingleButton botControllerSingleButton in botControllerSingleButtons)
        {
            if (botControllerSingleButton != null)
            {
                // Deactivating first hides the button immediately, since Destroy completes at the
                // end of the frame.
                botControllerSingleButton.gameObject.SetActive(false);
                Destroy(botControllerSingleButton.gameObject);
            }
        }
        botControllerSingleButtons.Clear();

        // This is stored before the buttons are created, so it is already in place when each
        // button's Setup runs.
        botControllerSingleButtonData = _botControllerSingleButtonData;

        foreach (BotController botController in botControllers)
        {
            AddGameObject(botController);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AddGameObject(BotController botController)
    {
        GameObject thisButton = Instantiate(this.buttonPrefab);
        thisButton.transform.SetParent(null);
        thisButton.SetActive(true);
        // Parenting with worldPositionStays false keeps the prefab's local layout inside the
        // content panel.
        thisButton.transform.SetParent(contentPanel, false);
        BotSingleButton botSingleButton = thisButton.GetComponent<BotSingleButton>();
        botSingleButton.Setup(botController, this);
        botControllerSingleButtons.Add(botSingleButton);
    }
}
