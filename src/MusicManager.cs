/*
 * Keeps one current Music and swaps it when a different clip is queued. The old song fades out,
 * and a new prefab instance plays the clip under this manager.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public Music musicprefab;
    private Music currentSong;
    public static MusicManager instance = null;

    void Awake()
    {
        // Only the first manager to awaken becomes instance, and later ones keep running
        // unassigned.
        if (instance == null)
        {
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void QueueSong(AudioClip song, bool fadein)
    {
        // Queueing the clip that is already current does nothing, so it is not restarted.
        if (currentSong == null || song != currentSong.GetClip())
        {
            if (currentSong != null)
            {
                // The old song is not destroyed here. It only begins fading out.
                currentSong.FadeOut();
            }
            Music music = Instantiate(musicprefab);
            music.Play(song, fadein);
            currentSong = music;
            currentSong.transform.parent = gameObject.transform;
        }
    }
}
