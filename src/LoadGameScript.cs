/*
 * Shows and starts one save slot, the normal or the winter one, chosen by the winter flag. Start
 * reads the save once and caches its floor and heart text. Mouse hover and keyboard hover
 * (SetHover) both go through CursorEnter and CursorExit. A click goes through LoadGame. All of
 * these are guarded the same way: they do nothing while the title's options are open, after
 * something was already chosen, or when no save exists.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// Title-screen "Continue" entry for the normal or the winter save. Without that save it stays dark
/// and inert, checked once in Start.
/// </summary>
public class LoadGameScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Animator cameraAnimator;
    public Animator fadeAnimator;

    public TextMeshProUGUI saveInfo;
    public TextMeshProUGUI heartText;
    public TitleScript title;
    private Color hoverColor = new Color32(140, 120, 110, 255);
    private Color normalColor = new Color32(63, 49, 39, 255);
    private Color disabledColor = new Color32(20, 20, 20, 255);
    public bool pointeron = false;
    public GameObject cursorImage;

    public OptionSelector selector;

    public bool winter = false;
    private bool disabled = false;
    private string floorText;
    private string hearts;

    void Start()
    {
        disabled = !GameInformation.DirectoryExists(winter);
        if (disabled) {
            GetComponent<TextMeshProUGUI>().color = disabledColor;
        } else {
            GetComponent<TextMeshProUGUI>().color = normalColor;
            SaveData data;
            // Deserialization runs only when the save directory exists; the stream is closed by
            // the using block before the text is built.
            using (FileStream fs = File.Open(GameInformation.GetDataPath(winter), FileMode.Open)) {
                data = (SaveData)new BinaryFormatter().Deserialize(fs);
            }
            // A save on floor 3 gives "Floor \n3", with the number on its own line.
            floorText = "Floor \n" + data.GetFloor();
            // Cached here so hovering only copies strings; for example 3 hearts of 5 shows as
            // "3/5".
            hearts = data.GetHearts() + "/" + data.GetMaxHearts();
        }
        GetComponent<KeyboardSelection>().SetTypable(false);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The options are revealed on every pointer entry, even when the entry itself is disabled.
        selector.ShowOptions();
        pointeron = true;
        CursorEnter();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        pointeron = false;
        CursorExit();
    }

    void CursorEnter() {
        if (!title.onOptions && !title.IsClicked() && !disabled) {
            GetComponent<TextMeshProUGUI>().color = hoverColor;
            saveInfo.text = floorText;
            heartText.text = hearts;
        }
    }

    void CursorExit() {
        if (!title.onOptions && !title.IsClicked() && !disabled) {
            GetComponent<TextMeshProUGUI>().color = normalColor;
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        LoadGame();
    }

    public void LoadGame() {
        if (!title.onOptions && !title.IsClicked() && !disabled) {
            // These flags tell the next scene to load this slot rather than start fresh or restore
            // after a death.
            CrossSceneInformation.winter = winter;
            CrossSceneInformation.SetLoad(true);
            CrossSceneInformation.isLoadingFromDeath = false;
            // zoom marks the title as clicked, so the guard above rejects any second click or
            // hover afterwards.
            TitleScript.instance.zoom();
            cameraAnimator.Play("TitleZoom");
            fadeAnimator.Play("FadeOut");
            cursorImage.SetActive(false);
        }
    }

    /// <summary>
    /// Keyboard hover is ignored while the mouse is over the entry, as in NewGameScript.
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
}
