/*
 * List button for one fitness rule. Setup stores the rule and shows its text, and a click raises
 * onSelect with that rule for any listeners.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using UnityEngine.UI;
using static BotManager;

public class BotFitnessRuleButton : MonoBehaviour
{

    protected FitnessManagerConfigData.BotFitnessRuleData botFitnessRule;
    public Text botFittnessRuleText;

    public class BotFittnessRuleButtonSelectEvent : UnityEvent<FitnessManagerConfigData.BotFitnessRuleData> { }
    public BotFittnessRuleButtonSelectEvent onSelect = new BotFittnessRuleButtonSelectEvent();

    // Start is called before the first frame update
    void Start()
    {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(ClickEvent);
    }

    public void Setup(FitnessManagerConfigData.BotFitnessRuleData _botFitnessRule)
    {
        botFitnessRule = _botFitnessRule;
        botFittnessRuleText.text = botFitnessRule.ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ClickEvent()
    {
        // If Setup was never called, the rule passed here is null.
        onSelect.Invoke(botFitnessRule);
    }
}
