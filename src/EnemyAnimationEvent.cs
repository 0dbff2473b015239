/*
 * Parameterless hooks for animation events that forward to the light animator, three particle
 * systems, or the InputManager and GameInformation singletons.
 */
using UnityEngine;

public class EnemyAnimationEvent : MonoBehaviour
{
    public Animator enemylight;
    public ParticleSystem p1;
    public ParticleSystem p2;
    public ParticleSystem p3;
    public StaffScript staff;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LightFlash() {
        enemylight.Play("LightFlash");
    }

    public void Spit() {
        InputManager.instance.Spit();
    }

    public void FuriBackspace() {
        InputManager.instance.FuriBackspace();
    }

    public void FuriLaugh() {
        GameInformation.instance.furilaugh();
    }

    /// <summary>
    /// All three systems start in one call, so each of p1, p2 and p3 must be assigned.
    /// </summary>
    public void StartParticles() {
        p1.Play();
        p2.Play();
        p3.Play();
    }

    public void Thunder() {
        GameInformation.instance.thunder();
    }

    public void Staff() {
        GameInformation.instance.StaffActivate();
    }
}
