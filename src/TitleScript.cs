using UnityEngine;

public class TitleScript : MonoBehaviour
{
    public static TitleScript instance = null;
    public bool onOptions;
    public AudioSource titleMusic;
    public float fadeSpeed = 0.5f;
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

    // Update is called once per frame
    void Update()
    {
        // After a start is chosen the music fades out while the camera zooms.
        if (clicked && titleMusic.volume > 0) {
            titleMusic.volume = Mathf.Max(0, titleMusic.volume - fadeSpeed * Time.deltaTime);
        }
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
