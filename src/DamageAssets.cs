/*
 * Serialized holder for a damage prefab, a position transform and a sprite, reachable through a
 * static Instance set on construction.
 */
using UnityEngine;

public class DamageAssets : MonoBehaviour
{
    [SerializeField]
    public Transform pfDamageMagic;

    [SerializeField]
    public Transform damageMagicPosition;


    [SerializeField]
    private Sprite emptySprite;

    public static DamageAssets Instance { get; private set; }

    public DamageAssets()
    {
        Instance = this;
    }
}
