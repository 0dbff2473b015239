using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands typed letters to the typable entries of its context: the main menu, or the options panel
/// while the title shows it. With init set, its one entry starts the first-run setup.
/// </summary>
public class KeyboardController : MonoBehaviour
{
    public static KeyboardController instance = null;
    public List<KeyboardSelection> mainSelections;
    public List<KeyboardSelection> optionSelections;
    public TitleScript title;
    public InitializeScript init;

    void Awake()
    {
        // The setup controller is not the menu's, so it never becomes instance.
        if (instance == null && init == null)
        {
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        List<KeyboardSelection> context = mainSelections;
        if (title != null && title.onOptions) {
            context = optionSelections;
        }
        foreach (char c in Input.inputString) {
            foreach (KeyboardSelection selection in context) {
                if (c == '\b') {
                    selection.Backspace();
                } else if (selection.Type(c) && init != null) {
                    init.Initialize();
                }
            }
        }
    }

    /// <summary>
    /// Called when the panel switches; typed progress of every entry starts over.
    /// </summary>
    public void ChangeContext() {
        foreach (KeyboardSelection selection in mainSelections) {
            selection.ResetText();
        }
        foreach (KeyboardSelection selection in optionSelections) {
            selection.ResetText();
        }
    }
}
