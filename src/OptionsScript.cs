/*
 * The main-menu Options button. It loads stored settings, activates the options panel and fills
 * its rows through OptionsBackScript.SetValues. It then swaps the menu animations, sets
 * title.onOptions so the option rows respond, and switches the keyboard context.
 * OptionsBackScript.OptionsBack reverses these steps.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class OptionsScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    private Color hoverColor = new Color32(140, 120, 110, 255);
    private Color normalColor = new Color32(63, 49, 39, 255);
    public Animator optionsMenu;
    public Animator mainMenu;
    public OptionsBackScript optionsBack;
    public TitleScript title;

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
    
    public void OnPointerClick(PointerEventData eventData) {
        Options();
    }

    public void Options() {
        // Settings are loaded before SetValues reads them, so the rows show the stored values.
        CrossSceneInformation.LoadOptions();
        optionsMenu.gameObject.SetActive(true);
        optionsBack.SetValues();
        optionsMenu.Play("OptionsMenuFadeIn");
        mainMenu.Play("OptionsMenuFadeOut");
        // Setting onOptions also blocks NewGameScript's hover and click handling while the panel
        // is open.
        title.onOptions = true;
        GetComponent<KeyboardSelection>().ResetText();
        mainMenu.gameObject.SetActive(false);
        GetComponent<TextMeshProUGUI>().color = normalColor;
        KeyboardController.instance.ChangeContext();

    }
}
