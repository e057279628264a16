/*
 * Holds the Inspector-assigned sprites number1 to number3 and the pfNumberSlot prefab transform.
 * Other code reaches them through the static Instance, which the constructor sets to the most
 * recently constructed SpellAssets.
 */
using UnityEngine;
namespace Assets.Characters.Player.Magic.SpellMagic
{
    public class SpellAssets : MonoBehaviour
    {
        public static SpellAssets Instance { get; private set; }
        public SpellAssets() { Instance = this; }

        [Header("Указывают какой слот магии занят")]
        [SerializeField] public Sprite number1;
        [SerializeField] public Sprite number2;
        [SerializeField] public Sprite number3;
        [SerializeField] public Transform pfNumberSlot;
    }
}
