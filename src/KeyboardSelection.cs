using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// A menu entry chosen by typing its text. Typed letters that match the start of the word turn
/// green; the whole word acts as a click on the entry.
/// </summary>
public class KeyboardSelection : MonoBehaviour
{
    private string word;
    private int typed;
    private bool typable = true;
    private TextMeshProUGUI mesh;

    void Awake()
    {
        mesh = GetComponent<TextMeshProUGUI>();
        word = mesh.text;
    }

    /// <summary>
    /// A letter that is not the next one of the word, or one for a hidden entry, changes nothing.
    /// Returns true when the word is complete.
    /// </summary>
    public bool Type(char c) {
        if (!typable || !gameObject.activeInHierarchy || typed >= word.Length || char.ToLower(word[typed]) != char.ToLower(c)) {
            return false;
        }
        typed++;
        if (typed < word.Length) {
            ShowTyped();
            SetHover(true);
            return false;
        }
        ResetText();
        Select();
        return true;
    }

    public void Backspace() {
        if (typable && typed > 0) {
            typed--;
            ShowTyped();
            if (typed == 0) {
                SetHover(false);
            }
        }
    }

    public void SetTypable(bool typable) {
        this.typable = typable;
        ResetText();
    }

    public void ResetText() {
        typed = 0;
        mesh.text = word;
    }

    void ShowTyped() {
        mesh.text = "<color=green>" + word.Substring(0, typed) + "</color>" + word.Substring(typed);
    }

    void SetHover(bool hover) {
        if (GetComponent<NewGameScript>() != null) {
            GetComponent<NewGameScript>().SetHover(hover);
        }
        if (GetComponent<LoadGameScript>() != null) {
            GetComponent<LoadGameScript>().SetHover(hover);
        }
    }

    /// <summary>
    /// A selector opens its entries; any other entry gets its pointer-click handlers.
    /// </summary>
    void Select() {
        SetHover(false);
        if (GetComponent<OptionSelector>() != null) {
            GetComponent<OptionSelector>().ShowOptions();
        }
        foreach (IPointerClickHandler handler in GetComponents<IPointerClickHandler>()) {
            handler.OnPointerClick(null);
        }
    }
}
