/*
 * Edit form for one fitness rule. Setup copies the rule's event type, three integer effects and
 * tile filter into the dropdown, input fields and tile filter form. Saving writes them back into
 * the same rule object and raises onSave; removing raises onRemove with the rule. The event-type
 * options are added in Start, so the dropdown selection in Setup finds a match only after Start
 * has run.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BotFitnessRuleEditForm : MonoBehaviour
{

    public FitnessManagerConfigData.BotFitnessRuleData botFitnessRule;
    public Dropdown eventTypeDropdown;
    public InputField maxLifeExpectancyEffectInputField;
    public InputField scoreEffectInputField;
    public InputField maxSpawnCountEffectInputField;

    public TileFilterForm tileFilterForm;

    public Button saveRuleButton, removeRuleButton;

    public class BotFitnessRuleEditFormEvent : UnityEvent<FitnessManagerConfigData.BotFitnessRuleData> { }
    public BotFitnessRuleEditFormEvent onSave = new BotFitnessRuleEditFormEvent();
    public BotFitnessRuleEditFormEvent onRemove = new BotFitnessRuleEditFormEvent();

    // Start is called before the first frame update
    void Start()
    {
        // These are appended to any options already set on the dropdown.
        eventTypeDropdown.options.Add(new Dropdown.OptionData("TILE_ENTER"));
        eventTypeDropdown.options.Add(new Dropdown.OptionData("COLLECT"));

        saveRuleButton.onClick.AddListener(SaveRuleButtonClickEvent);
        removeRuleButton.onClick.AddListener(RemoveRuleButtonClickEvent);
    }

    public void Setup(FitnessManagerConfigData.BotFitnessRuleData _botFitnessRule)
    {
        botFitnessRule = _botFitnessRule;

        //Setup tile filter from settings
        tileFilterForm.tileFilterData = botFitnessRule.tileFilterData;

        // Integers are shown as text; for example, a score effect of -5 appears as "-5".
        maxLifeExpectancyEffectInputField.text = botFitnessRule.maxLifeExpectancyEffect.ToString();
        scoreEffectInputField.text = botFitnessRule.scoreEffect.ToString();
        maxSpawnCountEffectInputField.text = botFitnessRule.maxSpawnCountEffect.ToString();

        // If no option matches, the dropdown keeps its current value. If several match, the last
        // one wins.
        for (var i = 0; i < eventTypeDropdown.options.Count; i++)
        {
            if (eventTypeDropdown.options[i].text == botFitnessRule.eventType)
            {
                eventTypeDropdown.value = i;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    void SaveRuleButtonClickEvent()
    {
        // The object received in Setup is changed in place, so the caller's rule is already
        // updated before onSave fires.
        botFitnessRule.eventType = eventTypeDropdown.options[eventTypeDropdown.value].text;
        // int.Parse throws on empty or non-numeric text such as "" or "1.5". In that case the
        // fields after the failing one are not written and onSave is not raised, but eventType has
        // already been changed.
        botFitnessRule.maxLifeExpectancyEffect = int.Parse(maxLifeExpectancyEffectInputField.text);
        botFitnessRule.scoreEffect = int.Parse(scoreEffectInputField.text);
        botFitnessRule.maxSpawnCountEffect = int.Parse(maxSpawnCountEffectInputField.text);
        botFitnessRule.tileFilterData = tileFilterForm.tileFilterData;

        onSave.Invoke(botFitnessRule);
    }

    void RemoveRuleButtonClickEvent()
    {
        onRemove.Invoke(botFitnessRule);
    }
}
