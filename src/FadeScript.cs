using UnityEngine;

public class FadeScript : MonoBehaviour
{
    public InitializeScript init;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Animation event that ends the fade; init must be assigned.
    /// </summary>
    public void Init() {
        init.FinishInitialization();
    }
}
