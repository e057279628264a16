/*
 * Contract for objects that have a readable and writable Health, accept hits with or without a
 * knockback vector, and expose RemoveObject.
 */
using UnityEngine;

namespace Assets.Characters.Enemy
{
    public interface IDamageble
    {
        public float Health { get; set; }
        public void OnHit(float damage, Vector2 knockback);
        public void OnHit(float damage);

        public void RemoveObject();
    }
}
