using UnityEngine;

/// <summary>
/// One cell of the inventory window: the item's index among the Resources/Item assets and its
/// count.
/// </summary>
public class ItemInventoryObject : MonoBehaviour
{
    public int idInventory;
    public int count;
}
