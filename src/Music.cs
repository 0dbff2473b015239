/*
 * Plays one looping clip on the attached AudioSource, either at once at the music modifier's
 * volume or through the Animator's "FadeIn" and "FadeOut" states. While fading is set, Update
 * derives the volume each frame from musicBase times the modifier. Kill stops playback and
 * destroys the object.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    public float musicBase = 1;
    public bool fading = false;
    AudioSource source;
    Animator anim;

    void Awake()
    {
        source = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (fading)
        {
            // The volume is recomputed every frame, so a change to musicBase or to the modifier is
            // heard at once.
            source.volume = musicBase * CrossSceneInformation.GetMusicModifier();
        }
    }
    public void Play(AudioClip clip, bool fadein)
    {
        source.clip = clip;
        source.loop = true;
        
        if (fadein)
        {
            fading = true;
            // The source is not started here: playback waits until StartFadingIn is called.
            anim.Play("FadeIn");
        }
        else
        {
            fading = false;
            // With musicBase reset to 1, a later fade starts from full modifier volume.
            musicBase = 1;
            source.volume = CrossSceneInformation.GetMusicModifier();
            source.Play();
        }
    }
    public void StartFadingIn()
    {
        source.Play();
    }
    public void FinishFadingIn()
    {
        fading = false;
    }
    public void FadeOut()
    {
        anim.Play("FadeOut");
        fading = true;
    }
    public void Kill()
    {
        source.Stop();
        Destroy(gameObject);
    }
    public AudioClip GetClip()
    {
        return source.clip;
    }
}
