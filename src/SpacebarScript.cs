/*
 * Keeps the first instance in a static field so any code can reach it, and writes the current
 * space count to its label as plain digits.
 */
using UnityEngine;
using TMPro;

public class SpacebarScript : MonoBehaviour
{
    public static SpacebarScript instance = null;
    public TextMeshProUGUI spacesText;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void ShowSpaces(int spaces) {
        spacesText.text = string.Empty + spaces;
    }
}
