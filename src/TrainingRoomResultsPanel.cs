/*
 * Shows the global leaderboard's bots in a scroll list. Choosing a bot opens its detail view, and
 * the close button hides the panel. Show reads the leaderboard again on every call.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingRoomResultsPanel : MonoBehaviour
{
    public BotListScrollView botListScrollView;
    public Button closeButton;

    // Start is called before the first frame update
    void Start()
    {
        // Found among the children at Start, replacing any value set in the inspector.
        botListScrollView = GetComponentInChildren<BotListScrollView>();
        botListScrollView.onSelectBotController.AddListener(OnBotSingleButtonClickEvent);
        closeButton.onClick.AddListener(CloseButtonClickEvent);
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
        var botControllers = GameManager.instance.fitnessManager.globalLeaderBoard.GetBotControllers();
        
        botListScrollView.Setup(botControllers);
    }

    public void OnBotSingleButtonClickEvent(BotController botController)
    {
        GameManager.instance.menuManager.ShowBotDetail(botController);
    }

    private void CloseButtonClickEvent()
    {
        gameObject.SetActive(false);
    }
}
