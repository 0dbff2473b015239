/*
 * One cycling row in the options menu. It holds an index into values and renders itemName and the
 * current value, wrapped in angle brackets when the shared OptionsKeyboardController reports
 * keyboard mode. Entering with the mouse switches the controller out of keyboard mode and
 * highlights this row. Clicks and arrow keys step the index with wraparound, and value changes and
 * highlight colors only apply while title.onOptions is set.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class OptionItemScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public string itemName;
    public string[] values;
    private int currentValue;
    public TitleScript title;
    private Color hoverColor = new Color32(140, 120, 110, 255);
    private Color normalColor = new Color32(63, 49, 39, 255);
    public OptionsKeyboardController optionController;

    // Start is called before the first frame update
    void Start()
    {
        SetText();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Leaving keyboard mode rerenders every row without the arrow brackets.
        optionController.SetKeyboard(false);
        Select();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        optionController.UnSelectOthers();
    }

    public void OnPointerClick(PointerEventData eventData) {
        ChangeRight();
    }

    public void SetValue(int value) {
        currentValue = value;
        SetText();
    }

    public void SetText() {
        if (optionController.GetKeyboard()) {
            // values must be non-empty and currentValue in range, or this indexing throws.
            GetComponent<TextMeshProUGUI>().text = "< " + itemName + ": " + values[currentValue] + " >";
        } else {
            GetComponent<TextMeshProUGUI>().text = itemName + ": " + values[currentValue];
        }
    }

    public int GetValue() {
        return currentValue;
    }

    public void Select() {
        // Clearing every row first keeps at most one row highlighted.
        optionController.UnSelectOthers();
        if(title.onOptions) {
            GetComponent<TextMeshProUGUI>().color = hoverColor;
        }
    }

    public void UnSelect() {
        if(title.onOptions) {
            GetComponent<TextMeshProUGUI>().color = normalColor;
        }
    }

    public void ChangeRight() {
        if(title.onOptions) {
            // Example with three values: index 2 steps to 3, which exceeds Length - 1 = 2, so it
            // wraps to 0.
            currentValue++;
            if (currentValue > values.Length - 1) {
                currentValue = 0;
            }
            SetText();
        }
    }

    public void ChangeLeft() {
        if(title.onOptions) {
            currentValue--;
            // Example with three values: index 0 steps to -1 and wraps to 2.
            if (currentValue < 0) {
                currentValue = values.Length - 1;
            }
            SetText();
        }
    }
}
