/*
 * A fill bar whose anchors slide horizontally to show a fraction from 0 to 1, with the percentage
 * shown as text.
 */
using UnityEngine;
using TMPro;

public class ProgressBar : MonoBehaviour
{

    public TextMeshProUGUI percentText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetProgress(float percent) {
        string showtext = string.Empty;
        // Negative input means there is no value: the bar collapses to zero width at the left
        // edge.
        if (percent < 0) {
            showtext = "N/A";
            GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
            GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
        } else {
            showtext = (percent * 100).ToString("F1") + "%";
            // The bar stays one parent width wide and shifts. At 0.25 its anchors run from -0.75
            // to 0.25, so its last quarter overlaps the parent, and the text reads 25.0%.
            GetComponent<RectTransform>().anchorMin = new Vector2(percent - 1, 0);
            GetComponent<RectTransform>().anchorMax = new Vector2(percent, 1);
        }
        percentText.text = showtext;
        
    }
}
