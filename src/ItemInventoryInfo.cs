/*
 * Serializable inventory slot holding an id, a count and a reference to an ItemInfo asset. The
 * count setter never stores a negative value.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemInventoryInfo
{
    [SerializeField] private int idInventory;
    [SerializeField] private int count;
    [SerializeField] private ItemInfo itemObject;

    public int IdInventory { get => idInventory; set => idInventory = value; }
    public int Count { 
        get => count;
        set
        {
            // Clamps the value: a count of -3 or 0 is stored as 0, and 5 is stored as 5.
            if (value > 0)
            {
                count = value;
            }
            else
            {
                count = 0;
            }
        }
    }
    public ItemInfo ItemObject { get => itemObject; set => itemObject = value; }
}
