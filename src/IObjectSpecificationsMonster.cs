/*
 * A contract for a monster's data and behaviour: prefab name, position, name, float combat stats,
 * integer Exp and Rollback, and calls for hits and death.
 */
using UnityEngine;

public interface IObjectSpecificationsMonster
{
    string PrefabName { get; set; }
    Vector3 Position { get; set; }

    string Name { get; set; }
    float Attack { get; set; }
    float Defense { get; set; }
    float Health { get; set; }
    float HealthMax { get; set; }
    float Speed { get; set; }
    float Intellect { get; set; }
    float Lucky { get; set; }
    float Ratio { get; set; }
    int Exp { get; set; }
    int Rollback { get; set; }

    /// <summary>
    /// These have the same signatures as the IDamageble overloads, but this interface does not
    /// inherit IDamageble.
    /// </summary>
    public void OnHit(float damage, Vector2 knockback);
    public void OnHit(float damage);
    public void Dead();
}
