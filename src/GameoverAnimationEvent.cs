using UnityEngine;

public class GameoverAnimationEvent : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Deactivates instead of destroying, so the object stays in the scene.
    /// </summary>
    public void ResetGameover() {
        gameObject.SetActive(false);
    }
}
