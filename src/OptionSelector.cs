/*
 * Runs one of two linked menu selectors, where opening one selector's options closes the other's.
 * ShowOptions fades this selector out and its options in and swaps keyboard typability to match,
 * and HideOptions reverses both. Update keeps the options open while the pointer rests on any of
 * them. It checks NewGameScript or LoadGameScript on each option, as newGame chooses.
 */
using System.Collections.Generic;
using UnityEngine;

public class OptionSelector : MonoBehaviour
{
    public List<GameObject> options;
    Animator anim;
    public bool newGame;
    public bool hovering;
    public OptionSelector otherselector;
    bool pointed;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (hovering) {
            // Opened under the pointer, the options close once it has left them all.
            hovering = !pointed;
            // Example: right after ShowOptions, pointed is false, so the options stay open until
            // the pointer first reaches one. After that, the first frame with no option under the
            // pointer clears hovering and hides them.
            pointed = false;
            if (newGame) {
                foreach (GameObject o in  options) {
                    if (o.GetComponent<NewGameScript>().pointeron) {
                        hovering = true;
                        pointed = true;
                        otherselector.StopHover();
                    }
                }
            } else {
                foreach (GameObject o in  options) {
                    if (o.GetComponent<LoadGameScript>().pointeron) {
                        hovering = true;
                        pointed = true;
                        otherselector.StopHover();
                    }
                }
            }
            if (!hovering) {
                HideOptions();
            }
        }
    }

    public void ShowOptions() {
        if (!hovering) {
            hovering = true;
            pointed = false;
            otherselector.StopHover();
            GetComponent<KeyboardSelection>().SetTypable(false);
            anim.Play("FadeOut");
            foreach (GameObject o in options) {
                o.GetComponent<KeyboardSelection>().SetTypable(true);
                o.GetComponent<Animator>().Play("FadeIn");
            }
        }
    }

    public void HideOptions() {
        hovering = false;
        GetComponent<KeyboardSelection>().SetTypable(true);
        anim.Play("FadeIn");
        foreach (GameObject o in options) {
            o.GetComponent<KeyboardSelection>().SetTypable(false);
            o.GetComponent<Animator>().Play("FadeOut");
        }
    }

    /// <summary>
    /// The guard stops repeated per-frame calls from the other selector from replaying the fade
    /// animations.
    /// </summary>
    public void StopHover() {
        if (hovering) {
            hovering = false;
            HideOptions();
        }
    }
}
