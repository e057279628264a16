/*
 * Handles pointer events on a skill element. It acts only when the hovered object carries the
 * skill tag. On hover it anchors the shared ToolTipManager panel by the configured min and max,
 * places the panel next to the element, and fills it with this component's name, description and
 * price. On exit the panel is hidden. A click first asks the manager to try unlocking the skill
 * named after the clicked object, then refills the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToolTip : MonoBehaviour, IPointerClickHandler, IPointerExitHandler, IPointerEnterHandler
{
    private const string skillTag = "SkillCommon";

    [SerializeField] private ToolTipManager toolTipManager;
    [Header("В центре:\nMin 0 0\nMax 1 1")]
    [Header("Нижний левый угол:\nMin 0 0\nMax 0 0")]
    [Header("Нижний середина:\nMin 0.5 0\nMax 0.5 0")]
    [Header("Нижний правый угол:\nMin 1 0\nMax 1 0")]
    [Header("Верхний левый угол:\nMin 0 1\nMax 0 1")]
    [Header("Верхняя середина:\nMin 0.5 1\nMax 0.5 1")]
    [Header("Верхний правый угол:\nMin 1 1\nMax 1 1")]
    [SerializeField] private Vector2 min;
    [SerializeField] private Vector2 max;
    [Header("Название")]
    [SerializeField] private string nameSkill;
    [Header("Описание")]
    [SerializeField] private string descriptionSkills;
    [Header("Цена")]
    [SerializeField] private int priceSkills;



    public void OnPointerEnter(PointerEventData eventData)
    {
        if (eventData.pointerEnter.tag == skillTag)
        {
            ToolTipInfoSkill(eventData);
        }

    }

    private void ToolTipInfoSkill(PointerEventData eventData)
    {
        toolTipManager.transform.GetComponent<RectTransform>().anchorMin = min;
        toolTipManager.transform.GetComponent<RectTransform>().anchorMax = max;
        // The pivot equals the anchor min, so the panel grows away from its anchored corner.
        toolTipManager.transform.GetComponent<RectTransform>().pivot = min;
        var imgSkill = eventData.pointerEnter.GetComponent<Image>();

        // The base offset of 0.12 on each axis is flipped or zeroed according to the anchor. Min
        // (0.5,0) gives (0,0.12) and min (0.5,1) gives (0,-0.12). Min (0,1) gives (0.12,0.12) and
        // min (1,1) gives (-0.12,0.12). Min (0,0) gives (-0.12,0.12) and min (1,0) gives
        // (0.12,0.12).
        Vector3 globalPosition = new(0.12f, 0.12f, 0);
        if (min.x == 0.5 || min.y == 0.5)
        {
            globalPosition.x = 0;
            globalPosition.y *= (min.y == 0 ? 1 : -1);
        }
        else if (min.y > 0.5)
        {
            globalPosition.x *= (min.x == 0 ? 1 : -1);
        }
        else if (min.y < 0.5)
        {
            globalPosition.x *= (min.x == 0 ? -1 : 1);
        }

        // Uses world positions, so the offset is added in world units to the hovered element's
        // position.
        toolTipManager.transform.GetComponent<RectTransform>().transform.position = eventData.pointerEnter.GetComponent<RectTransform>().transform.position + globalPosition;
        toolTipManager.SetAndShowToolTip(imgSkill, nameSkill, descriptionSkills, priceSkills);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (eventData.pointerEnter.tag == skillTag)
        {
            toolTipManager.HideToolTip();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.pointerEnter.tag == skillTag)
        {
            // The clicked object's name must equal a skill type name for the manager to find it.
            toolTipManager.ValidateUnlocked(eventData.pointerClick.name, priceSkills);
            // Refilled after the unlock attempt, so the panel reads the element's image as it is
            // now.
            ToolTipInfoSkill(eventData);
        }
    }
}
