using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// An entry of the quit menu: confirming goes back to the title, the other entry closes the menu.
/// </summary>
public class QuitOption : MonoBehaviour, IPointerClickHandler
{
    public QuitMenu menu;
    public bool confirm;

    public void OnPointerClick(PointerEventData eventData) {
        if (confirm) {
            SceneManager.LoadScene("Title");
        } else {
            menu.Close();
            menu.gameObject.SetActive(false);
        }
    }
}
