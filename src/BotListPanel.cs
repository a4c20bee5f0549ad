/*
 * Lists the living bots and opens a bot's detail view when one is picked. Show rebuilds the list
 * from every id in the bot manager, keeping only bots whose entity exists and reports alive.
 * Selections from the scroll view are forwarded to the menu manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BotListPanel : MonoBehaviour
{

    public BotListScrollView botListScrollView;

    // Start is called before the first frame update
    void Start()
    {
        botListScrollView.onSelectBotController.AddListener(OnBotSingleButtonClickEvent);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show()
    {
        SetupBotList();
    }

    public void SetupBotList()
    {
        ICollection<string> botIds = GameManager.instance.botManager.BotIds();
        List<BotController> botControllers = new List<BotController>();
        foreach (string botId in botIds)
        {
            BotController botController = GameManager.instance.botManager.GetBot(botId);
            // Bots with no entity, or whose entity is no longer alive, are left out of the list.
            if (botController.entity != null && botController.entity.isAlive())
            {
                botControllers.Add(botController);
            }
        }
        botListScrollView.Setup(botControllers);
    }

    public void OnBotSingleButtonClickEvent(BotController botController)
    {
        GameManager.instance.menuManager.ShowBotDetail(botController);
    }
}
