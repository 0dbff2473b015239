/*
 * Keyboard navigation for the option rows. Up and Down move a wrapping selection index, and Left
 * and Right step the selected row while keyboard mode is on. isKeyboard is read by each row in
 * SetText to decide whether to draw arrow brackets, so every mode change rerenders all rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class OptionsKeyboardController : MonoBehaviour
{

    public List<OptionItemScript> options;
    private int selected;
    private bool isKeyboard;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnEnable()
    {
        // Select forces keyboard mode on, so the previous mode is saved and restored. Reopening
        // the menu keeps mouse mode if it was in use.
        bool keyboard = isKeyboard;
        Select();
        SetKeyboard(keyboard);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetButtonDown("Up Arrow")) {
            selected--;
            Select();
        } else if (Input.GetButtonDown("Down Arrow")) {
            selected++;
            Select();
        }

        if (isKeyboard) {
            if (Input.GetButtonDown("Left Arrow")) {
                options[selected].ChangeLeft();
            } else if (Input.GetButtonDown("Right Arrow")) {
                options[selected].ChangeRight();
            }
        }
    }

    public void UnSelectOthers() {
        foreach (OptionItemScript i in options) {
            i.UnSelect();
        }
    }

    private void Select() {
        // The index wraps in both directions: with 6 rows, -1 becomes 5 and 6 becomes 0.
        if (selected < 0) {
            selected = options.Count - 1;
        }
        if (selected > options.Count - 1) {
            selected = 0;
        }
        options[selected].Select();
        SetKeyboard(true);
    }

    public void SetKeyboard(bool keyboard) {
        isKeyboard = keyboard;
        foreach(OptionItemScript i in options) {
            i.SetText();
        }
    }

    public bool GetKeyboard() {
        return isKeyboard;
    }
}
