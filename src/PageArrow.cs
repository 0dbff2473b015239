/*
 * A clickable page arrow that swaps sprites on hover and forwards clicks, with its direction flag,
 * to TowerIndicatorSpawner.ClickArrow.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PageArrow : MonoBehaviour, IPointerClickHandler, IPointerExitHandler, IPointerEnterHandler
{

    public Sprite selectedSprite;
    public Sprite unselectedSprite;

    public bool right;

    public TowerIndicatorSpawner tower;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnEnable()
    {
        // Each time the arrow is enabled it starts with the unselected sprite, whatever state it
        // was left in.
        GetComponent<Image>().sprite = unselectedSprite;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerClick(PointerEventData eventData) {
        tower.ClickArrow(right);
    }

    public void OnPointerEnter(PointerEventData eventData) {
        GetComponent<Image>().sprite = selectedSprite;
    }


    public void OnPointerExit(PointerEventData eventData) {
        GetComponent<Image>().sprite = unselectedSprite;
    }
}
