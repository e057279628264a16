/*
 * Passes pointer click, enter and exit events to its TabGroup, and lets the group swap this
 * button's background sprite through SetBack.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TabButton : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private TabGroup tabGroup;
    private Image back;

    public void SetBack(Sprite sprite)
    {
        back.sprite = sprite;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        tabGroup.OnTabSelected(this);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        tabGroup.OnTabEnter(this);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        tabGroup.OnTabExit(this);
    }

    private void Start()
    {
        back = GetComponent<Image>();
        // Registers only after the Image is cached, so the group's later sprite changes find an
        // Image on this button.
        tabGroup.Subscribe(this);
    }
}
