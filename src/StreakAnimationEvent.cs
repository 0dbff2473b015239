/*
 * FinishStreak notifies InputManager, and Recover fills the three counters and plays
 * Streak_Recover.
 */
using UnityEngine;
using TMPro;

public class StreakAnimationEvent : MonoBehaviour
{
    public TextMeshProUGUI streakNumber;
    public TextMeshProUGUI spacesNumber;
    public TextMeshProUGUI wpmNumber;

    public void FinishStreak() {
        InputManager.instance.FinishStreakAnimation();
    }

    public void Recover(int streak, int spaces, int wpm) {
        // Concatenating with an empty string turns the int into text, so 12 becomes "12".
        streakNumber.text = string.Empty + streak;
        spacesNumber.text = string.Empty + spaces;
        wpmNumber.text = string.Empty + wpm;
        GetComponent<Animator>().Play("Streak_Recover");
    }
}
