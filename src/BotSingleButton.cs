/*
 * Shows one bot as a clickable list row and keeps its score text current every frame. Setup stores
 * the bot and the owning list view, writes the bot id, and wires two listeners: a click forwards
 * the bot through the list view's select event, and destruction of the bot's entity deletes the
 * row. Setup must run before the first Update, because Update reads bot with no null check.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotSingleButton : MonoBehaviour
{

    public BotController bot;
    public Text scoreText;
    public Text nameText;
    public BotListScrollView botListScrollView;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = bot.botFitnessController.cumulativeScore.ToString();
    }

    public void Setup(BotController _bot, BotListScrollView _botListScrollView)
    {
        bot = _bot;
        botListScrollView = _botListScrollView;


        Text theText = nameText.GetComponent<Text>();
        theText.text = bot.id;


        // Only bots that have an entity get the destroy hook, so this class never removes rows for
        // bots without one.
        if (bot.entity)
        {
            bot.entity.onDestroy.AddListener(BotDestroyedEvent);
        }
        Button button = GetComponent<Button>();
        button.onClick.AddListener(ClickEvent);
    }

    void ClickEvent()
    {
        botListScrollView.onSelectBotController.Invoke(bot);
    }

    void BotDestroyedEvent(WorldEvent worldEvent)
    {
        gameObject.SetActive(false);
        GameObject.Destroy(gameObject);
        GameObject.Destroy(this);
    }
}
