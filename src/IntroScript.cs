/*
 * Starts the intro music at the shared music volume and plays one cutscene animation chosen by
 * this object's flags and the shared dad flag. Update then runs a two-step key sequence once
 * Credits has been called: the first key press fades the credits out and may show the speedrun
 * time, and the next key press fades everything out. TitleScreen loads the Title scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroScript : MonoBehaviour
{
    public bool intro = true;
    public bool introWinter;
    public bool endWinter;
    public AudioSource introMusic;
    public Animator imageAnim;
    public Animator fade;
    public GameObject credits;
    public TextMeshProUGUI speedtime;

    private bool creditsStarted;
    private bool end;

    private void Start()
    {
        introMusic.volume = CrossSceneInformation.GetMusicModifier();
        introMusic.Play();
        // The flags are checked in this order, so intro wins over introWinter and endWinter, and
        // the shared dad flag is consulted only when all three are false.
        if (intro)
        {
            imageAnim.Play("IntroCutscene");
        }
        else if (introWinter)
        {
            imageAnim.Play("Winter");
        }
        else if (endWinter)
        {
            imageAnim.Play("WinterEnd");
        }
        else if (CrossSceneInformation.dad)
        {
            imageAnim.Play("EndCutsceneDad");
            // Clearing dad means the dad ending plays once; later loads fall back to EndCutscene
            // until the flag is set again.
            CrossSceneInformation.dad = false;
        }
        else
        {
            imageAnim.Play("EndCutscene");
        }
    }

    private void Update()
    {
        // Setting end here moves the next key press into the else branch, so one key fades the
        // credits and a second starts the full fade.
        if (creditsStarted && !end)
        {
            if (Input.anyKeyDown)
            {
                fade.Play("CreditsFadeOut");
                end = true;
                if (CrossSceneInformation.GetSpeedrun() && !CrossSceneInformation.isLoading)
                {
                    speedtime.text = CrossSceneInformation.speedtime;
                }
            }
        }
        else if (end && Input.anyKeyDown)
        {
            // Resetting both flags makes later key presses do nothing, so AllFadeOut is not
            // replayed.
            creditsStarted = false;
            end = false;
            fade.Play("AllFadeOut");
        }
    }

    public void Credits()
    {
        creditsStarted = true;
        fade.Play("CreditsFadeIn");
    }

    public void TitleScreen()
    {
        SceneManager.LoadScene("Title");
    }

    public void Speedtime()
    {
        if (CrossSceneInformation.GetSpeedrun() && !CrossSceneInformation.isLoading)
        {
            speedtime.text = CrossSceneInformation.speedtime;
        }
    }
}
