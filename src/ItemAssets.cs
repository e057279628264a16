using UnityEngine;

/// <summary>
/// Global access to the item prefabs through Instance.
/// </summary>
public class ItemAssets : MonoBehaviour
{
    public static ItemAssets Instance { get; private set; }
    [Header("Вещь, лежащая на карте")]
    [SerializeField] public Transform pfItemWorld;
    [Header("Строка вещи в зоне подбора")]
    [SerializeField] public Transform pfItemEnter;

    /// <summary>
    /// Instance is set in the constructor, so it points to the last component Unity created.
    /// </summary>
    public ItemAssets() => Instance = this;
}
