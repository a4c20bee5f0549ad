/*
 * Side panel for one selected bot: it shows the bot's live status and lets the user follow it,
 * open its network view, save it, respawn it and draw its tracked paths. Setup moves the "being
 * followed" flag from the previously shown bot to the new one. Update rebuilds the info text every
 * frame from health, age, score and score events. The follow button replaces the debug line
 * renderers with one per tracked-position list, and Clear destroys them along with their
 * materials; both share the debugLines list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class BotDetailPanel : MonoBehaviour
{
    public Button backButton;
    public Button followButton;
    public Button viewBotNNetButton;

    public BotController botController;
    public Text botNameText;
    public Text botSpeciesText;

    public Text botInfoText;

    public Button saveBotButton;
    public Button respawnButton;
    public Button clearButton;

    protected List<GameObject> debugLines = new List<GameObject>();

    // Start is called before the first frame update
    public void Start()
    {
        backButton.onClick.AddListener(BackButtonClickEvent);
        followButton.onClick.AddListener(FollowButtonClickEvent);
        viewBotNNetButton.onClick.AddListener(ViewBotNNetButtonClickEvent);

        saveBotButton.onClick.AddListener(SaveBotButtonClickEvent);
        respawnButton.onClick.AddListener(RespawnButtonClickEvent);
        clearButton.onClick.AddListener(Clear);
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is drawn until Setup has assigned a bot.
        if (botController != null)
        {
            // The text is rebuilt from empty each frame so it always reflects current values, for
            // example "Lifespan: 12/60" followed by one line per score event.
            botInfoText.text = string.Empty;
            if (botController.entity != null)
            {
                botInfoText.text += "Entity Health: " + botController.entity.health + "\n";
                botInfoText.text += "Lifespan: " + botController.ageSeconds + "/" + botController.maxLifeExpectancy + "\n";
            }
            else
            {
                botInfoText.text += "Entity Loaded - No Health \n";
            }

            botInfoText.text += "Score: " + botController.botFitnessController.cumulativeScore + "\n";
            foreach(BotFitnessController.BotFitnessScoreEvent botFitnessScoreEvent in botController.botFitnessController.events)
            {
                botInfoText.text += botFitnessScoreEvent.scoreEffect.ToString() + "  " + botFitnessScoreEvent.notes + "\n";
            }
        }
    }

    public void Show()
    {
        // Other right-hand panels are hidden first so that only this one is visible.
        GameManager.instance.menuManager.HideRightHandPanels();
        gameObject.SetActive(true);
    }

    public void RespawnButtonClickEvent()
    {
        GameManager.instance.SpawnBot(botController, false);
    }

    public void Setup(BotController _botController)
    {
        // Clearing the flag on the previous bot ensures that only the bot currently shown is
        // marked as followed.
        if (botController != null && botController.entity != null)
        {
            botController.entity.isBeingFollowed = false;
        }

        botController = _botController;
        botNameText.text = botController.id;
        botSpeciesText.text = botController.speciesObject.id;

        // Setup expects the new bot to have an entity, because this flag is set without a null
        // check.
        botController.entity.isBeingFollowed = true;
    }

    void ViewBotNNetButtonClickEvent()
    {
        GameManager.instance.menuManager.ShowNNetView(this.botController);
    }

    void Clear()
    {
        foreach (GameObject debugLine in debugLines)
        {
            if (debugLine != null)
            {
                debugLine.gameObject.SetActive(false);
                // Each line was given its own new Material in FollowButtonClickEvent. Destroying
                // the GameObject does not free that material, so it is destroyed explicitly.
                Destroy(debugLine.GetComponent<LineRenderer>().material);
                Destroy(debugLine);
            }
        }
        debugLines.Clear();
    }

    void FollowButtonClickEvent()
    {
        Clear();

        // One line renderer is built for each list of tracked positions, and the positions are
        // joined in order.
        foreach (List<Vector2> trackedPositions in botController.debugPositionTracking)
        {
            Color debugColor = Color.green;
            if (botController.entity != null)
            {
                GameManager.instance.cameraManager.player = botController.entity.gameObject;
                debugColor = botController.entity.GetComponent<SpriteRenderer>().color;
            }
            // The integer Random.Range excludes its maximum, so each channel falls in 0 to
            // 254/255. Alpha is fixed at half transparency.
            debugColor.r = Random.Range(0, 255) / 255f;
            debugColor.g = Random.Range(0, 255) / 255f;
            debugColor.b = Random.Range(0, 255) / 255f;
            debugColor.a = 0.5f;

            GameObject debugLine = new GameObject("DebugLine");
            LineRenderer lineRenderer = debugLine.AddComponent<LineRenderer>();
            lineRenderer.positionCount = trackedPositions.Count;
            //lines don't scale so adjust for camera to avoid really thick lines
            lineRenderer.startWidth = Camera.main.orthographicSize*0.005f+0.25f;
            // Example: an orthographic size of 100 gives 100*0.005+0.25 = 0.75 for both ends.
            lineRenderer.endWidth = lineRenderer.startWidth;

            int thisSetPoint = 0;
            foreach (Vector2 thisPosition in trackedPositions)
            {
                Vector3 newPoint = thisPosition;
                newPoint.z = 10;
                lineRenderer.SetPosition(thisSetPoint, newPoint);
                // thisSetPoint runs from 0 to Count-1, matching the positionCount set above.
                thisSetPoint += 1;
            }

            lineRenderer.sortingOrder = 1;
            lineRenderer.sortingLayerName = "UI";
            lineRenderer.material = new Material(Shader.Find("Sprites/Diffuse"));
            lineRenderer.material.color = debugColor;
            lineRenderer.startColor = debugColor;
            lineRenderer.endColor = debugColor;

            // Lines are tracked so that Clear or the next follow click can remove them.
            debugLines.Add(debugLine);
        }
    }

    void BackButtonClickEvent()
    {
        GameManager.instance.menuManager.HideOverlays();
        // This returns to the list view and calls Show, which rebuilds the list from the bots that
        // are currently alive.
        GameManager.instance.menuManager.botDetailPanel.gameObject.SetActive(false);
        GameManager.instance.menuManager.botListPanel.gameObject.SetActive(true);
        GameManager.instance.menuManager.botListPanel.Show();
    }

    void SaveBotButtonClickEvent()
    {
        // Saving goes through the network's serializer object rather than the bot itself.
        NNetData serializer = botController.nNet.GetSerializer();
        serializer.Save();
    }
    
}
