using UnityEngine;

public class TitleScript : MonoBehaviour
{
    public static TitleScript instance = null;
    public bool onOptions;
    public AudioSource titleMusic;
    private bool clicked;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        titleMusic.volume = CrossSceneInformation.GetMusicModifier();
        titleMusic.Play();
    }

    /// <summary>
    /// True once a new game or a save was chosen.
    /// </summary>
    public bool IsClicked() {
        return clicked;
    }

    public void zoom() {
        clicked = true;
    }
}
