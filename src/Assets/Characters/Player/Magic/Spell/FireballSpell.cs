/*
 * A spell component that keeps its attribute in a private field serialized for the Unity Inspector
 * and exposes it by overriding the base property. Activate only logs a fixed message and does not
 * call the base Activate.
 */
using UnityEngine;
namespace Assets.Characters.Player.Magic.Spell
{
    using Characters.Player.Magic;
    public class FireballSpell : Spells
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
            Debug.Log("Активация Fireball");
        }
    }
}
