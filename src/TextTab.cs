/*
 * A tab in a tabbed tower panel, with behavior chosen by TabType. NPC and INFO tabs form a pair
 * through otherTab: selecting one recolors it, deselects the other, and shows the matching menu.
 * The QUIT tab opens the quit menu without changing its own look. The NPC tab owns paging:
 * SwitchNPC loads an NPC's first page and rebuilds the PageIndicator, and SwitchPage steps through
 * pages with wraparound. Its Update maps the arrow keys to the same ClickArrow path that PageArrow
 * clicks take, and SwitchFloor fills the INFO tab from GameInformation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class TextTab : MonoBehaviour, IPointerClickHandler {
    public Sprite unselectedSprite;
    public Sprite selectedSprite;
    public bool selected = false;

    public enum TabType {NPC, INFO, QUIT}
    public TabType type;
    public TextTab otherTab;

    public TextMeshProUGUI tabText;
    public TextMeshProUGUI textBox;
    public TextMeshProUGUI perfectBox;
    public GameObject QuitMenu;
    public GameObject NPCMenu;
    public GameObject InfoMenu;

    public PageIndicator pageIndicator;

    private int page;
    private int last_page;

    public TowerIndicatorSpawner tower;

    // Start is called before the first frame update
    void Start()
    {
        // Applies the inspector's selected flag to the colors and sprite at startup.
        Select(selected);
    }

    // Update is called once per frame
    void Update()
    {
        // Only the NPC tab polls the arrow keys; INFO and QUIT tabs ignore them.
        if (type == TabType.NPC) {
            if (Input.GetButtonDown("Left Arrow")) {
                tower.ClickArrow(false);
            } else if (Input.GetButtonDown("Right Arrow")) {
                tower.ClickArrow(true);
            }
        }
    }

    public void Select(bool select) {
        selected = select;
        // QUIT tabs keep their look; only the selected flag is stored for them.
        if(type == TabType.NPC || type == TabType.INFO) {
            if (selected) {
                tabText.color = new Color32(255, 255, 255, 255);
                GetComponent<UnityEngine.UI.Image>().sprite = selectedSprite;
            } else {
                tabText.color = new Color32(125, 135, 154, 255);
                GetComponent<UnityEngine.UI.Image>().sprite = unselectedSprite;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        TextClick();
    }

    public void TextClick() {
        GameInformation.instance.space();
        Select(true);
        if (type == TabType.NPC || type == TabType.INFO) {
            // Deselecting the partner keeps only one of the NPC and INFO tabs highlighted.
            otherTab.Select(false);
        }
        if (selected) {
            if (type == TabType.NPC) {
                InfoMenu.SetActive(false);
                NPCMenu.SetActive(true);
            } else if (type == TabType.INFO) {
                InfoMenu.SetActive(true);
                NPCMenu.SetActive(false);
            } else if (type == TabType.QUIT) {
                QuitMenu.SetActive(true);
                // Open turns off typing on the listed selections until QuitMenu.Close turns it
                // back on and deselects the quit tab.
                QuitMenu.GetComponent<QuitMenu>().Open();
            }
        }
    }

    public bool IsSelected() {
        return selected;
    }

    public void SwitchNPC(NPC npc) {
        if (type == TabType.NPC) {
            if (npc != null) {
                
                // This is the index of the final page: with 3 text entries it is 2, and the
                // indicator gets 3 bubbles.
                last_page = npc.GetText().Count - 1;
                textBox.text = "";
                // An unfinished NPC gets an empty text box and no bubbles, and page keeps its old
                // value.
                if (npc.isFinished()) {
                    page = 0;

                    // ForceMeshUpdate regenerates perfectBox so its fontSize is current before
                    // textBox copies it.
                    perfectBox.ForceMeshUpdate();
                    textBox.fontSize = perfectBox.fontSize;
                    textBox.text = npc.GetText()[page];
                    pageIndicator.GeneratePageBubbles(page, last_page + 1);
                } else {
                    pageIndicator.GeneratePageBubbles(0, 0);
                }
            }
        }
    }

    public void SwitchFloor(int floor) {
        if (type == TabType.INFO) {
            string text = GameInformation.instance.GetEncounterInfo(floor);
            perfectBox.ForceMeshUpdate();
            textBox.fontSize = perfectBox.fontSize;
            textBox.text = text;
        }
    }

    public void SwitchPage(bool right, NPC npc) {
        // Nothing happens for an unfinished NPC, matching SwitchNPC, which shows no pages for one.
        // npc must be non-null here.
        if (npc.isFinished()) {
            last_page = npc.GetText().Count - 1;
            if (right) {
                page++;
            } else {
                page--;
            }
            //wrap around page
            if (page > last_page) {
                page = 0;
            } else if (page < 0) {
                page = last_page;
            }
            // perfectBox's current size becomes textBox's maximum font size, and no
            // ForceMeshUpdate runs before it here.
            textBox.fontSizeMax = perfectBox.fontSize;
            textBox.text = npc.GetText()[page];
            // Only the sprites change; the bubble count built by SwitchNPC is reused.
            pageIndicator.AdvancePage(page);
        }
    }
}
