/*
 * Handles a spell icon in the skill tree. On Start it takes the Spells component on the same
 * object, renames the object after the spell and raises OnChangeAttributeSpell. Its own handler
 * then refreshes the icon: the color comes from PlayerSpell.IsSlotOccupied, a slot-number badge
 * appears when that color is the base magic color, and the ImageLine color shows whether the spell
 * is bought. A click passes the spell and this event to TreeMagicSkills, so the tree can trigger
 * the same refresh after buying or equipping.
 */
using Assets.Characters.Player.Magic;
using Assets.Characters.Player.Magic.SpellMagic;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class MagicClick : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private TreeMagicSkills treeMagicSkills;

    private Spells spell;

    private Color colorStart;

    public event EventHandler OnChangeAttributeSpell;

    private void Awake()
    {
        // Subscribed in Awake so the handler is in place before Start raises the event.
        OnChangeAttributeSpell += MagicClick_OnChangeAttributeSpell;
    }

    private void OnDestroy()
    {
        OnChangeAttributeSpell -= MagicClick_OnChangeAttributeSpell;
    }

    private void MagicClick_OnChangeAttributeSpell(object sender, EventArgs e)
    {
        Image imageClick = GetComponent<Image>();
        (Color color, int number) = PlayerSpell.IsSlotOccupied(spell);
        imageClick.color = color;

        Sprite imageNumberSlot = null;
        string nameImageNumberSlot = "ImageNumberSlot";
        // Any earlier badge is destroyed first, so repeated refreshes leave only one.
        Transform oldNumberSlot = transform.Find(nameImageNumberSlot);
        if (oldNumberSlot != null)
        {
            Destroy(oldNumberSlot.gameObject);
        }

        if (imageClick.color == Color_UI.ColorMagicBase)
        {
            // Slot numbers 1 to 3 map to badge sprites; any other number gives no badge.
            imageNumberSlot = number switch
            {
                1 => SpellAssets.Instance.number1,
                2 => SpellAssets.Instance.number2,
                3 => SpellAssets.Instance.number3,
                _ => null,
            };
            if (imageNumberSlot != null)
            {
                Transform numberSlot = Instantiate(SpellAssets.Instance.pfNumberSlot, transform.position, Quaternion.identity, imageClick.transform);
                numberSlot.name = nameImageNumberSlot;
                // Places the badge 70 units right and up from the icon's origin, in the icon's
                // local space.
                numberSlot.transform.localPosition = new Vector3(70, 70, 0);
                numberSlot.GetComponent<Image>().sprite = imageNumberSlot;
            }
        }

        Transform transformImageLine = transform.Find("ImageLine");

        if (transformImageLine != null)
        {
            transformImageLine.GetComponent<Image>().color = spell.AttributeSpell.IsBy ? Color_UI.ColorMagicSlotIsOccupied : Color_UI.ColorMagicSlotIsNotOccupied;
        }
    }

    private void Start()
    {
        spell = GetComponent<Spells>();
        name = spell.AttributeSpell.name;
        OnChangeAttributeSpell?.Invoke(this, EventArgs.Empty);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        treeMagicSkills.EnterMagicInfo(spell, OnChangeAttributeSpell);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The current color is saved so exit can restore it, while hover shows the base color.
        colorStart = GetComponent<Image>().color;
        GetComponent<Image>().color = Color_UI.ColorMagicBase;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GetComponent<Image>().color = colorStart;
    }
}
