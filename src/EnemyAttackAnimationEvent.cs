using UnityEngine;

public class EnemyAttackAnimationEvent : MonoBehaviour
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
    /// Animation event on an enemy attack clip: starts the shared screen shake.
    /// </summary>
    public void Shake() {
        GameInformation.instance.shake.Shake();
    }
}
