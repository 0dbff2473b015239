using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameoverScript : MonoBehaviour
{
    public static GameoverScript instance = null;
    public GameObject gameoverView;
    public GameObject returnView;
    public TextMeshProUGUI statsText;
    private bool shown;
    private float shownAt;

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
        // A key on the game-over view, from a later frame than the one that showed it, brings the
        // game back at the last save.
        if (shown && Time.time > shownAt && Input.anyKeyDown) {
            shown = false;
            CrossSceneInformation.isLoadingFromDeath = true;
            SceneManager.LoadScene("Game");
        }
    }

    /// <summary>
    /// The hearts ran out. The view tells how many battles were won and signs read.
    /// </summary>
    public void Gameover() {
        int won = GameInformation.instance.GetBattles().FindAll(b => b.isFinished()).Count;
        int read = GameInformation.instance.GetSigns().FindAll(s => s.isFinished()).Count;
        statsText.text = won + " battles won, " + read + " signs read";
        gameoverView.SetActive(true);
        gameoverView.GetComponent<Animator>().Play("Gameover", -1, 0);
        shown = true;
        shownAt = Time.time;
    }

    /// <summary>
    /// The return view's clip ends in GameoverAnimationEvent.ResetGameover, which hides it.
    /// </summary>
    public void LoadAsDeath() {
        returnView.SetActive(true);
        returnView.GetComponent<Animator>().Play("Return", -1, 0);
    }
}
