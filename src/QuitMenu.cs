using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While open, the listed keyboard selections stop accepting typing.
/// </summary>
public class QuitMenu : MonoBehaviour
{

    public TextTab QuitTab;

    public List<KeyboardSelection> todisable;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Open() {
        foreach (KeyboardSelection selection in todisable) {
            selection.SetTypable(false);
        }
    }

    public void Close() {
        foreach (KeyboardSelection selection in todisable) {
            selection.SetTypable(true);
        }
        // Closing also deselects the quit tab; Select does not restyle that tab type.
        QuitTab.Select(false);
    }
}
