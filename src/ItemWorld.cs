using TMPro;
using UnityEngine;

/// <summary>
/// Loot lying on the map: its item and amount. ZoneItem lists it and Keyboard picks it up.
/// </summary>
public class ItemWorld : MonoBehaviour
{
    [Header("Текст: количество")]
    [SerializeField] private TextMeshProUGUI textCount;

    private ItemInfo item;

    public static ItemWorld SpawnItemWorld(Vector3 position, ItemInfo item, int count)
    {
        ItemWorld itemWorld = Instantiate(ItemAssets.Instance.pfItemWorld, position, Quaternion.identity).GetComponent<ItemWorld>();
        itemWorld.item = item;
        itemWorld.GetComponent<SpriteRenderer>().sprite = item.Img;
        // A single item shows no number, and Keyboard takes it as 1.
        itemWorld.textCount.text = count > 1 ? count.ToString() : string.Empty;
        return itemWorld;
    }

    public ItemInfo GetItem()
    {
        return item;
    }

    public string GetText()
    {
        return textCount.text;
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
