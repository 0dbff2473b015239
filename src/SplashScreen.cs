/*
 * Loads saved options and applies the fullscreen setting when the splash starts. Its
 * animation-event hooks play the glitch and imp sounds and tune or disable the AnalogGlitch and
 * DigitalGlitch components on this object. The last hook loads the Title scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Kino;

public class SplashScreen : MonoBehaviour
{
    public AudioSource sfx;
    public AudioClip glitch;
    public AudioClip imp;
    // Start is called before the first frame update
    void Start()
    {
        CrossSceneInformation.LoadOptions();
        CrossSceneInformation.SetFullscreen();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GlitchSoundAnimationEvent() {
        sfx.clip = glitch;
        // Volume follows the SFX setting; for example, Medium gives 0.4.
        sfx.volume = CrossSceneInformation.GetSFXModifier();
        sfx.Play();
    }

    public void DeGlitchAnimationEvent() {
        GetComponent<AnalogGlitch>().enabled = false;
        GetComponent<DigitalGlitch>().enabled = false;
    }

    public void BigGlitchAnimationEvent() {
        GetComponent<AnalogGlitch>().verticalJump = 0.4f;
        GetComponent<AnalogGlitch>().horizontalShake = 0.6f;
    }

    public void UnBigGlitchAnimationEvent() {
        GetComponent<AnalogGlitch>().verticalJump = 0.01f;
        GetComponent<AnalogGlitch>().horizontalShake = 0.2f;
    }

    public void ImpAnimationEvent() {
        // Volume stays as last set on sfx, such as by GlitchSoundAnimationEvent.
        sfx.clip = imp;
        sfx.Play();
    }

    public void EndSplashScreenAnimationEvent() {
        SceneManager.LoadScene("Title");
    }
}
