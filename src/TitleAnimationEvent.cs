using UnityEngine;
using UnityEngine.SceneManagement;


public class TitleAnimationEvent : MonoBehaviour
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
    /// A loaded save goes straight to Game. A new game plays an intro first, the winter one while
    /// winter is set (default true).
    /// </summary>
    public void LoadGame() {
        if (CrossSceneInformation.isLoading) {
            SceneManager.LoadScene("Game");
        } else {
            if (CrossSceneInformation.winter)
            {
                SceneManager.LoadScene("Winter Intro");
            } else {
                SceneManager.LoadScene("Intro");
            }
        }
    }

    public void FinishIntro() {
        SceneManager.LoadScene("Game");
    }
}
