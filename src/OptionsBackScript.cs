/*
 * The back button of the options menu, which syncs the option rows with CrossSceneInformation in
 * both directions. SetValues copies the stored settings into the rows as indices, with speedrun as
 * 0 or 1. OptionsBack reads the rows back and saves them through SetOptions, then applies
 * fullscreen and music volume. It also swaps the menus and clears title.onOptions so the rows stop
 * reacting.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class OptionsBackScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    private Color hoverColor = new Color32(140, 120, 110, 255);
    private Color normalColor = new Color32(63, 49, 39, 255);
    public Animator optionsMenu;
    public Animator mainMenu;
    public OptionItemScript fullscreen;
    public OptionItemScript motion;
    public OptionItemScript screenshake;
    public OptionItemScript music;
    public OptionItemScript sfx;
    public OptionItemScript speedrun;
    public TitleScript title;
    public AudioSource titleMusic;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        GetComponent<TextMeshProUGUI>().color = hoverColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GetComponent<TextMeshProUGUI>().color = normalColor;
    }
    
    public void SetValues() {
        // Each getter result is cast to int and used directly as the row's index into its values
        // array, so each stored setting must lie within its row's range.
        fullscreen.SetValue((int)CrossSceneInformation.GetFullscreen());
        motion.SetValue((int)CrossSceneInformation.GetMotion());
        screenshake.SetValue((int)CrossSceneInformation.GetScreenshake());
        music.SetValue((int)CrossSceneInformation.GetMusic());
        sfx.SetValue((int)CrossSceneInformation.GetSFX());
        // The speedrun setting is a bool, mapped to index 1 for true and 0 for false.
        if (CrossSceneInformation.GetSpeedrun()) {
            speedrun.SetValue(1);
        } else {
            speedrun.SetValue(0);
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        OptionsBack();
    }

    public void OptionsBack() {
        mainMenu.gameObject.SetActive(true);
        // The arguments are passed in the same order SetValues reads them: fullscreen, motion,
        // screenshake, music, sfx, speedrun.
        CrossSceneInformation.SetOptions(fullscreen.GetValue(),
                                        motion.GetValue(),
                                        screenshake.GetValue(),
                                        music.GetValue(),
                                        sfx.GetValue(),
                                        speedrun.GetValue());
        optionsMenu.Play("OptionsMenuFadeOut");
        mainMenu.Play("OptionsMenuFadeIn");

        // From here on, OptionItemScript ignores value changes and hover colors, and NewGameScript
        // responds again.
        title.onOptions = false;
        CrossSceneInformation.SetFullscreen();
        optionsMenu.gameObject.SetActive(false);
        GetComponent<TextMeshProUGUI>().color = normalColor;
        KeyboardController.instance.ChangeContext();
        // The volume is reapplied from the saved setting, so the title music reflects the new
        // music option at once.
        titleMusic.volume = CrossSceneInformation.GetMusicModifier();
    }
}
