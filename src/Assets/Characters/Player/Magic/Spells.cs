/*
 * Abstract MonoBehaviour base for spells. Subclasses override the virtual AttributeSpell
 * auto-property and Activate, whose default implementation only logs a generic message.
 */
using System;
using UnityEngine;

namespace Assets.Characters.Player.Magic
{
    [Serializable]
    public abstract class Spells : MonoBehaviour
    {
        public virtual AttributeSpell AttributeSpell { get; set; }
        public virtual void Activate()
        {
            Debug.Log("Активация навыка");
        }
    }
}
