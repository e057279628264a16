/*
 * A spell component that keeps its attribute in a private Inspector-serialized field behind the
 * overridden base property. Activate only logs a fixed message and does not call the base
 * Activate.
 */
using UnityEngine;
namespace Assets.Characters.Player.Magic.SpellMagic
{
    public class UraganIceSpell : Spells
    {
        [Header("Атрибут магии")]
        [SerializeField]
        private AttributeSpell attributeSpell;
        public override AttributeSpell AttributeSpell
        {
            get { return attributeSpell; }
            set { attributeSpell = value; }
        }

        public override void Activate()
        {
            Debug.Log($"Активация UraganIce");
        }
    }
}
