/*
 * Shows a list of strings one character at a time with a green underscore cursor and a random key
 * click per character, then blinks the cursor once a string is complete. AdvanceText moves to the
 * next string and restarts the reveal, while ClearText blanks the text until the next advance.
 * Each sound plays on a fresh copy of the sfx source, and CustomSFX is told to run Kill after the
 * clip's length.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroText : MonoBehaviour
{
    public List<string> text;
    public TextMeshProUGUI reference;
    public float interval = 0.2f;
    public float blink_interval = 1.0f;
    public AudioClip thunderSFX;
    public AudioClip dustSFX;
    public AudioClip flyingSFX;
    public AudioSource sfx;
    public AudioClip[] keys;
    public bool winter;

    private TextMeshProUGUI mesh;
    private bool blink = true;
    private float lastPrinted;
    private string displayedText;
    private int text_index = 0;
    private int character_index = 0;
    private bool started;
    private bool displayed = true;


    // Start is called before the first frame update
    void Start()
    {
        mesh = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        if (started && displayed)
        {
            // The size is copied from reference every frame, so this text follows its size.
            mesh.fontSize = reference.fontSize;
            if (character_index < text[text_index].Length && Time.time - lastPrinted > interval)
            {
                lastPrinted = Time.time;
                // Substring(0, i) plus character i shows i+1 characters, so "Hi" becomes "H_" and
                // then "Hi_".
                displayedText = text[text_index].Substring(0, character_index) + text[text_index][character_index] + "<color=green>_</color>";
                character_index++;
                int index = Random.Range(0, keys.Length);
                PlaySFX(keys[index], 0.35f);
            }
            else if (character_index >= text[text_index].Length && Time.time - lastPrinted > blink_interval)
            {
                lastPrinted = Time.time;
                blink = !blink;
                displayedText = text[text_index];
                if (blink)
                {
                    displayedText += "<color=green>_</color>";
                }
                else
                {
                    // The alpha tag draws the underscore fully transparent, so the cursor
                    // disappears while the line keeps its width.
                    displayedText += "<alpha=#00>_</color>";
                }
            }
        }
        else
        {
            displayedText = string.Empty;
        }

        mesh.text = displayedText;
    }

    public void AdvanceText()
    {
        displayed = true;
        if (text.Count > text_index)
        {
            text_index++;
            character_index = 0;
            displayedText = string.Empty;
        }
        // The last string is shown in italics unless winter is set; with three strings, advancing
        // to index 2 turns italics on.
        if (text_index + 1 == text.Count && !winter)
        {
            mesh.fontStyle = FontStyles.Italic;
        }
        else
        {
            mesh.fontStyle = FontStyles.Normal;
        }
    }

    public void ClearText()
    {
        displayed = false;
        displayedText = string.Empty;
    }

    public void StartIntro()
    {
        started = true;
    }

    public void FinishIntro()
    {
        SceneManager.LoadScene("Game");
    }

    public void PlayThunder()
    {
        PlaySFX(thunderSFX, 1);
    }

    public void PlayDust()
    {
        PlaySFX(dustSFX, 1);
    }

    public void PlayFlying()
    {
        PlaySFX(flyingSFX, 1);
    }

    void PlaySFX(AudioClip clip, float volume)
    {
        AudioSource source = Instantiate(sfx);
        source.clip = clip;
        // The volume is scaled by the global SFX setting, so a 0.35 key click at a modifier of 0.5
        // plays at 0.175.
        source.volume = volume * CrossSceneInformation.GetSFXModifier();
        source.Play();
        source.GetComponent<CustomSFX>().SetInvoke("Kill", clip.length);
    }
}
