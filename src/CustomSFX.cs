using UnityEngine;

public class CustomSFX : MonoBehaviour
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
    /// Calls a method of this component by name after time seconds; the name must exist here.
    /// </summary>
    public void SetInvoke(string method, float time) {
        Invoke(method, time);
    }

    public void Kill() {
        Destroy(this.gameObject);
    }
}
