/*
 * A row of page bubbles for paged text. GeneratePageBubbles destroys the old bubbles and
 * instantiates max new ones, placed by anchors around the horizontal center, with the current page
 * drawn selected. AdvancePage only swaps sprites on the existing bubbles, so it needs an earlier
 * generate call to have a list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PageIndicator : MonoBehaviour
{

    public GameObject pageBubble;

    public Sprite selectedSprite;
    public Sprite unselectedSprite;

    public float anchorWidth = .025f;
    public float separation = .01f;
    private List<GameObject> bubbles;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void InitializePageBubbles() {
        bubbles = new List<GameObject>();
        GeneratePageBubbles(0, 0);

    }

    public void GeneratePageBubbles(int current, int max) {
        // On the first call, InitializePageBubbles sets the list before calling back here with max
        // 0, so the call does not recurse again.
        if (bubbles == null) {
            InitializePageBubbles();
        }
        foreach (GameObject bubble in bubbles) {
            Destroy(bubble);
        }
        bubbles = new List<GameObject>();
        //leftmost position to keep it centered
        float totalwidth = max * (anchorWidth + separation);
        // Example with 4 bubbles at the defaults: the total width is 4 * 0.035 = 0.14 and leftmost
        // is 0.43. The bubbles start at 0.43, 0.465, 0.5 and 0.535, and each is 0.025 wide.
        float leftmost = .5f - totalwidth / 2;
        for (int i = 0; i < max; i++) {
            GameObject bubble = GameObject.Instantiate(pageBubble, transform);
            bubble.GetComponent<RectTransform>().anchorMin = new Vector2(leftmost + (anchorWidth + separation) * i, .3f);
            bubble.GetComponent<RectTransform>().anchorMax = new Vector2(leftmost + (anchorWidth + separation) * i + anchorWidth, .7f);
            // A current outside 0 to max - 1 leaves every bubble unselected.
            if (i == current) {
                bubble.GetComponent<Image>().sprite = selectedSprite;
            } else {
                bubble.GetComponent<Image>().sprite = unselectedSprite;
            }
            bubbles.Add(bubble);
        }
    }

    public void AdvancePage(int current) {
        for (int i = 0; i < bubbles.Count; i++) {
            if (i == current) {
                bubbles[i].GetComponent<Image>().sprite = selectedSprite;
            } else {
                bubbles[i].GetComponent<Image>().sprite = unselectedSprite;
            }
        }

    }
}
