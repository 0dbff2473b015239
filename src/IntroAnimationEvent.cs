/*
 * Parameterless hooks for the intro's animation events. Text steps and sounds go to IntroText,
 * credits, title and Speedtime go to IntroScript, and StopSnow halts the particle system.
 */
using UnityEngine;

public class IntroAnimationEvent : MonoBehaviour
{
    public IntroText introText;
    public IntroScript intro;
    public ParticleSystem particles;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartIntro() {
        introText.StartIntro();
    }

    public void FinishIntro() {
        introText.FinishIntro();
    }

    public void AdvanceText() {
        introText.AdvanceText();
    }

    public void ClearText() {
        introText.ClearText();
    }

    public void ThunderSFX() {
        introText.PlayThunder();
    }

    public void DustSFX() {
        introText.PlayDust();
    }

    public void FlyingSFX() {
        introText.PlayFlying();
    }

    public void ShowCredits() {
        intro.Credits();
    }

    /// <summary>
    /// By default Stop only halts emission, so snow already falling lives out its lifetime.
    /// </summary>
    public void StopSnow() {
        particles.Stop();
    }

    public void ToTitle() {
        intro.TitleScreen();
    }

    public void Speedtime() {
        intro.Speedtime();
    }
}
