using UnityEngine;
using TMPro;

/// <summary>
/// The player's figures and what the player is doing; typed input goes where the mode says.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static InputManager instance = null;
    public int spaces;
    public SpeedrunTimer timer = new SpeedrunTimer();
    public TextMeshProUGUI inputText;
    public float fontScale = 0.05f;

    public enum Mode {Exploring, Falling, Battle};
    private Mode mode = Mode.Exploring;
    private double hearts = 3;
    private double maxHearts = 3;
    private int heartPieces;
    private int snowballs;
    private Pit pit;

    /// <summary>
    /// The speedrun clock.
    /// </summary>
    public class SpeedrunTimer
    {
        public void Stop() { }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        UpdateSpaces();
    }

    public int GetSpaces() { return spaces; }
    public double GetHearts() { return hearts; }
    public double GetMaxHearts() { return maxHearts; }
    public int GetHeartPieces() { return heartPieces; }
    public int GetSnowballs() { return snowballs; }

    public void SetPlayerInformation(int spaces, double hearts, double maxHearts, int heartPieces, int snowballs) {
        this.spaces = spaces;
        this.hearts = hearts;
        this.maxHearts = maxHearts;
        this.heartPieces = heartPieces;
        this.snowballs = snowballs;
        UpdateSpaces();
    }

    public bool IsExploring() {
        return mode == Mode.Exploring;
    }

    public void UpdateSpaces() {
        SpacebarScript.instance.ShowSpaces(spaces);
    }

    /// <summary>
    /// The typed text keeps its size in proportion to the window's height.
    /// </summary>
    public void ResizeWindowFix() {
        inputText.fontSize = Screen.height * fontScale;
    }

    /// <summary>
    /// The camera's fall clip ends in FinishFalling.
    /// </summary>
    public void Fall(Pit pit) {
        this.pit = pit;
        mode = Mode.Falling;
        GameInformation.instance.fall();
        RenderCameraController.instance.GetComponent<Animator>().Play("Fall", -1, 0);
    }

    public void BeginBattle(Battle battle) {
        mode = Mode.Battle;
    }

    public void FinishFalling() {
        GameInformation.instance.DownFloor();
        Movement.instance.SetCoords(pit.GetTargetY(), pit.GetTargetX());
        Movement.instance.LoadMap(false);
        mode = Mode.Exploring;
    }

    public void Spit() { }
    public void FinishSpit(string text) { }
    public void FuriBackspace() { }
    public void FinishEatingWord() { }
    public void FinishScramble() { }
    public void ActuallyBeginCutscene() { }
    public void FinishStreakAnimation() { }
    public void FadeOut() { }
}
