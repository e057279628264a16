/*
 * Raises inspector-wired events when the pointer enters or leaves this UI element, and shows the
 * help canvas only while the pointer is over it; pointer events need an EventSystem in the scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MouseEnterAndExit : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler
{
    public UnityEvent onPointerEnter;
    public UnityEvent onPointerExit;

    /// <summary>
    /// Must be assigned in the inspector, because both handlers dereference it.
    /// </summary>
    [SerializeField] private Canvas canvasSpecificHelp;

    public void OnPointerEnter(PointerEventData eventData)
    {
        onPointerEnter.Invoke();
        canvasSpecificHelp.gameObject.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        onPointerExit.Invoke();
        canvasSpecificHelp.gameObject.SetActive(false);
    }
}
