/*
 * Keeps three static spell slots and restores them, together with each spell's bought and in-use
 * flags, from saved player data on Awake. Saved slots name children of the magic object. Buying a
 * spell checks prerequisites, then level, then money. Equipping a spell toggles it in or out of
 * the first free slot and updates the matching MagicSlot button. IsSlotOccupied lets the UI read
 * slot state without an instance.
 */
using Assets.Characters.Player;
using Assets.Characters.Player.Magic;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSpell : MonoBehaviour
{
    [SerializeField]
    private GameObject magic;
    /// <summary>
    /// Static slots are shared by every PlayerSpell; null means an empty slot.
    /// </summary>
    public static Spells Slot1 { get; set; }
    public static Spells Slot2 { get; set; }
    public static Spells Slot3 { get; set; }

    public void Awake()
    {
        // An unknown child name yields null through ?. in the lines below, and a null saved name
        // leaves the static slot as it was.
        DataPlayerSerializer player = BinarySerializer.DeserializePlayer();
        if (player.Slot1 != null)
            Slot1 = magic.transform.Find(player.Slot1)?.GetComponent<Spells>();
        if (player.Slot2 != null)
            Slot2 = magic.transform.Find(player.Slot2)?.GetComponent<Spells>();
        if (player.Slot3 != null)
            Slot3 = magic.transform.Find(player.Slot3)?.GetComponent<Spells>();
        // Each spell gets its saved bought flag back, and the spells in the slots are in use.
        foreach (Spells spell in magic.GetComponentsInChildren<Spells>(true))
        {
            // A spell counts as bought only when the saved map holds its magic type set to true; a
            // missing key gives false.
            spell.AttributeSpell.IsBy = player.ByMagicType.TryGetValue(PlayerMagic.GetMagicType(spell), out bool isBy) && isBy;
            spell.AttributeSpell.IsUse = spell == Slot1 || spell == Slot2 || spell == Slot3;
        }
    }
    public (bool, string) SlotBy(Spells spell)
    {
        // Every prerequisite spell must already be bought; an empty list passes.
        List<AttributeSpell> attributes = spell.AttributeSpell.Requirements;
        (bool, string) cond = (false, "Разблокируйте, предыдущую магию!");
        foreach (var attr in attributes)
            if (!attr.IsBy) return cond;

        cond.Item2 = "Недостаточный уровень!";
        // The level rule is one below ConditionLevel: a ConditionLevel of 5 accepts level 4 or
        // more.
        if (PlayerCharacter.Level < spell.AttributeSpell.ConditionLevel-1) return cond;

        // Money equal to the price is enough; on success the price is deducted, the flag is set
        // and PlayerMagic records the purchase.
        bool isBy = PlayerCharacter.Money >= spell.AttributeSpell.Price;
        string message = "Недостаточно средств";
        if (isBy)
        {
            PlayerCharacter.Money -= spell.AttributeSpell.Price;
            spell.AttributeSpell.IsBy = true;
            PlayerMagic.SetByMagicType(spell);
            message = "Покупка, произошла успешно";
        }
        cond.Item1 = isBy;
        cond.Item2 = message;
        return cond;
    }
    public string SlotUse(Spells spell)
    {
        // Choosing a spell that is already in use takes it off, so the call toggles.
        if (spell.AttributeSpell.IsUse)
        {
            return SlotNotUse(spell);
        }
        // Slots are tried in the order 1, 2, 3, and only the first empty one is filled.
        if (Slot1 == null)
        {
            Slot1 = spell;
            spell.AttributeSpell.IsUse = true;
            MagicSlot.Instance.UpdateSlot(1, Slot1);
            return "Первый слот занят!";
        }
        if (Slot2 == null)
        {
            Slot2 = spell;
            spell.AttributeSpell.IsUse = true;
            MagicSlot.Instance.UpdateSlot(2, Slot2);
            return "Второй слот занят!";
        }
        if (Slot3 == null)
        {
            Slot3 = spell;
            spell.AttributeSpell.IsUse = true;
            MagicSlot.Instance.UpdateSlot(3, Slot3);
            return "Третий слот занят!";
        }
        // When all three slots are full nothing changes and IsUse stays false.
        return "Нет свободного слота";
    }
    /// <summary>
    /// Clears every slot that holds the spell, and its button, and clears IsUse even when no slot
    /// held it.
    /// </summary>
    private string SlotNotUse(Spells spell)
    {
        if (Slot1 == spell)
        {
            Slot1 = null;
            MagicSlot.Instance.UpdateSlot(1, Slot1);
        }
        if (Slot2 == spell)
        {
            Slot2 = null;
            MagicSlot.Instance.UpdateSlot(2, Slot2);
        }
        if (Slot3 == spell)
        {
            Slot3 = null;
            MagicSlot.Instance.UpdateSlot(3, Slot3);
        }
        spell.AttributeSpell.IsUse = false;
        return "Предмет снят";
    }
    /// <summary>
    /// Returns the occupied colour with the slot number, or -1 when the spell sits in no slot. A
    /// spell flagged IsUse but in no slot still gets the occupied colour.
    /// </summary>
    public static (Color, int) IsSlotOccupied(Spells spell)
    {
        if (Slot1 == spell) return (Color_UI.ColorMagicSlotIsOccupied,1);
        if (Slot2 == spell) return (Color_UI.ColorMagicSlotIsOccupied, 2);
        if (Slot3 == spell) return (Color_UI.ColorMagicSlotIsOccupied, 3);
        if (spell.AttributeSpell.IsUse) return (Color_UI.ColorMagicSlotIsOccupied, -1);

        return (Color_UI.ColorMagicSlotIsNotOccupied, -1);
    }
}
