/*
 * Chooses between an initialization screen and the main menu: Start loads options, then shows the
 * menu at once if CrossSceneInformation is already initialized, or else enables only the init
 * controller; Initialize marks it initialized and plays the "InitFade" animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitializeScript : MonoBehaviour
{
    public KeyboardController keyController;
    public KeyboardController initController;
    public RectTransform logo;
    public RectTransform mainmenu;
    public Animator fade;
    // Use this for initialization
    void Start()
    {
        CrossSceneInformation.LoadOptions();
        if (CrossSceneInformation.initialized)
        {
            FinishInitialization();
        }
        else
        {
            initController.gameObject.SetActive(true);
            keyController.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Initialize()
    {
        CrossSceneInformation.Initialize();
        fade.Play("InitFade");
    }
    
    public void FinishInitialization()
    {
        // Reverses Start's else branch so only the menu's keyboard controller stays active, then
        // reveals the logo and menu.
        initController.gameObject.SetActive(false);
        keyController.gameObject.SetActive(true);
        logo.gameObject.SetActive(true);
        mainmenu.gameObject.SetActive(true);
    }
}
