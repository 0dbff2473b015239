using UnityEngine;
using UnityEngine.SceneManagement;

public class EndFadeScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Animation event at the end of the fade.
    /// </summary>
    public void TitleScreen() {
        SceneManager.LoadScene("Title");
    }
}
