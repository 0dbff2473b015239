using UnityEngine;

public class InputManager : MonoBehaviour
{
    public static InputManager instance = null;
    public int spaces;
    public SpeedrunTimer timer = new SpeedrunTimer();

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

    public int GetSpaces() { return spaces; }
    public double GetHearts() { return 0; }
    public double GetMaxHearts() { return 0; }
    public int GetHeartPieces() { return 0; }
    public int GetSnowballs() { return 0; }
    public void SetPlayerInformation(int spaces, double hearts, double maxHearts, int heartPieces, int snowballs) { this.spaces = spaces; }
    public void UpdateSpaces() { }
    public void ResizeWindowFix() { }
    public void Spit() { }
    public void FinishSpit(string text) { }
    public void FuriBackspace() { }
    public void FinishEatingWord() { }
    public void FinishScramble() { }
    public void FinishFalling() { }
    public void ActuallyBeginCutscene() { }
    public void FinishStreakAnimation() { }
    public void FadeOut() { }
}
