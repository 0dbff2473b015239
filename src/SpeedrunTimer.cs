/*
 * The clock measures Time.time against the shared start time, and only while speedrun mode is on
 * and a start time is set.
 */
using UnityEngine;

/// <summary>
/// The speedrun clock: time since the new game began, frozen once stopped.
/// </summary>
public class SpeedrunTimer
{
    /// <summary>
    /// -1 means still running; once set, Elapsed stays fixed and Stop does nothing more.
    /// </summary>
    private float stoppedAt = -1;

    public bool IsRunning() {
        return CrossSceneInformation.GetSpeedrun() && CrossSceneInformation.start_time >= 0;
    }

    public float Elapsed() {
        if (stoppedAt >= 0) {
            return stoppedAt - CrossSceneInformation.start_time;
        }
        return Time.time - CrossSceneInformation.start_time;
    }

    public void Stop() {
        if (IsRunning() && stoppedAt < 0) {
            stoppedAt = Time.time;
            int hundredths = Mathf.RoundToInt(Elapsed() * 100);
            // Minutes are not wrapped into hours: 7384.56 s gives 738456 hundredths, which formats
            // as "123:04.56".
            CrossSceneInformation.speedtime = (hundredths / 6000) + ":" + (hundredths / 100 % 60).ToString("00") + "." + (hundredths % 100).ToString("00");
        }
    }
}
