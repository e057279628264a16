/*
 * Shows a hover tooltip for a magic icon. On pointer enter it finds the tagged canvas and text,
 * enables the canvas and fills the text with a description looked up from the hovered image's
 * sprite. In PVP mode it also copies the icon's Rollback child text and its sprite into the
 * optional fields. On exit or destroy it hides the canvas again, using the references cached by
 * the last enter.
 */
using static Assets.Characters.Player.PlayerMagic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DamageMagicEnter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    private Canvas canvasDamageMagic;
    private TextMeshProUGUI textDamageMagic;

    [SerializeField]
    private bool isPVP;

    [SerializeField]
    private TextMeshProUGUI textRollback;

    [SerializeField]
    private Image imageMagic;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Tagged objects are looked up on each enter and cached in fields, so OnPointerExit and
        // OnDestroy can act only after at least one enter.
        canvasDamageMagic = GameObject.FindGameObjectWithTag("DamageMagicCanvas").GetComponent<Canvas>();
        canvasDamageMagic.enabled = true;

        textDamageMagic = GameObject.FindGameObjectWithTag("DamageMagicText").GetComponent<TextMeshProUGUI>();
        string description = DamageMagic.GetDescriptionMagicInfoType(
            DamageMagic.GetMagicInfoType(eventData.pointerEnter.GetComponent<Image>().sprite));

        textDamageMagic.text = description;

        // если не PVP то идем дальше ниже не надо

        if (!isPVP)
        {
            return;
        }

        if (textRollback != null)
        {
            // The hovered object must have a child named Rollback with a TextMeshProUGUI
            // component.
            textRollback.text = eventData.pointerEnter.transform.Find("Rollback").GetComponent<TextMeshProUGUI>().text;
        }
        if (imageMagic != null)
        {
            imageMagic.sprite = eventData.pointerEnter.GetComponent<Image>().sprite;
        }
        return;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Without a prior enter both references are null, so exit does nothing.
        if (canvasDamageMagic == null || textDamageMagic == null)
        {
            return;
        }
        canvasDamageMagic.enabled = false;
        textDamageMagic.text = "Какой-то текст";
    }

    private void OnDestroy()
    {
        if (canvasDamageMagic == null)
        {
            return;
        }

        canvasDamageMagic.enabled = false;
    }
}
