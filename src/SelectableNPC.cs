using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Click target that passes its id to the tower.
/// </summary>
public class SelectableNPC : MonoBehaviour, IPointerClickHandler
{
    public int id;

    public TowerIndicatorSpawner tower;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerClick(PointerEventData eventData) {
        tower.ClickNPC(id);
    }
}
