/*
 * A title-menu text button that starts a new game. Pointer events and keyboard-driven SetHover
 * calls both go through CursorEnter and CursorExit, which recolor the label and fill the shared
 * save panel with new-game text. A click calls NewGame, which writes the run's mode flags into
 * CrossSceneInformation and plays the zoom and fade animations. Every reaction is gated on the
 * title not being in options, not already clicked, and this button not being disabled. The winter
 * variant is disabled in Start while no completion is recorded.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class NewGameScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Animator cameraAnimator;
    public Animator logo;
    public Animator fadeAnimator;
    
    public TextMeshProUGUI saveInfo;
    public TextMeshProUGUI heartText;
    public TitleScript title;
    private Color hoverColor = new Color32(140, 120, 110, 255);
    private Color normalColor = new Color32(63, 49, 39, 255);
    private bool hover = false;
    private bool clicked = false;
    public bool pointeron = false;
    public GameObject cursorImage;

    public OptionSelector selector;

    public bool winter = false;
    private Color disabledColor = new Color32(20, 20, 20, 255);
    private bool disabled = false;

    void Start()
    {
        // The winter button is locked while completionValue is None, and any other value enables
        // it. Start runs once, so the lock is decided when the scene loads.
        disabled = winter && CrossSceneInformation.completionValue == CrossSceneInformation.Completion.None;
        if (disabled) {
            GetComponent<TextMeshProUGUI>().color = disabledColor;
        } else {
            GetComponent<TextMeshProUGUI>().color = normalColor;
        }
        GetComponent<KeyboardSelection>().SetTypable(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The selector options are shown even when the button is disabled; only the recolor in
        // CursorEnter is gated.
        selector.ShowOptions();
        // While pointeron is true, SetHover ignores keyboard highlight changes, so the mouse hover
        // wins.
        pointeron = true;
        CursorEnter();

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        pointeron = false;
        CursorExit();
    }
    
    void CursorEnter() {
        // This is the same three-part gate as in CursorExit and NewGame, so a disabled or
        // already-started button never changes color or overwrites the save panel.
        if (!title.onOptions && !title.IsClicked() && !disabled) {
            GetComponent<TextMeshProUGUI>().color = hoverColor;
            hover = true;
            // Overwrites the shared save panel with a fresh-game label and full hearts.
            saveInfo.text = "New \nGame";
            heartText.text = "3/3";
        }
    }

    void CursorExit() {
        if (!title.onOptions && !title.IsClicked() && !disabled) {
            GetComponent<TextMeshProUGUI>().color = normalColor;
            hover = false;
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        NewGame();
    }

    public void NewGame() {
        if (!title.onOptions && !title.IsClicked() && !disabled) {
            // These flags are written before the scene switch so the next scene reads the chosen
            // mode. The load and death flags are cleared so the run starts fresh instead of
            // resuming.
            CrossSceneInformation.winter = winter;
            CrossSceneInformation.SetLoad(false);
            CrossSceneInformation.isLoadingFromDeath = false;
            TitleScript.instance.zoom();
            cameraAnimator.Play("TitleZoom");
            fadeAnimator.Play("FadeOut");
            clicked = true;
            cursorImage.SetActive(false);
        }
    }

    public bool IsHovering() {
        return hover;
    }
    /// <summary>
    /// Keyboard navigation enters here. If the pointer is over the button the call is ignored;
    /// otherwise true and false map to CursorEnter and CursorExit.
    /// </summary>
    public void SetHover(bool hover) {
        if (!pointeron) {
            if (hover) {
                CursorEnter();
            } else {
                CursorExit();
            }
        }
        
    }

    public bool IsClicked() {
        return clicked;
    }

}
