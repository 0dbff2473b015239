using UnityEngine;
using UnityEngine.SceneManagement;

public class GameoverScript : MonoBehaviour
{
    public static GameoverScript instance = null;
    public GameObject gameoverView;
    public GameObject returnView;
    private bool shown;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A key on the game-over view brings the game back at the last save.
        if (shown && Input.anyKeyDown) {
            shown = false;
            CrossSceneInformation.isLoadingFromDeath = true;
            SceneManager.LoadScene("Game");
        }
    }

    /// <summary>
    /// The hearts ran out.
    /// </summary>
    public void Gameover() {
        gameoverView.SetActive(true);
        gameoverView.GetComponent<Animator>().Play("Gameover", -1, 0);
        shown = true;
    }

    /// <summary>
    /// The return view's clip ends in GameoverAnimationEvent.ResetGameover, which hides it.
    /// </summary>
    public void LoadAsDeath() {
        returnView.SetActive(true);
        returnView.GetComponent<Animator>().Play("Return", -1, 0);
    }
}
