/*
 * Inventory asset holding a list of slots. FillingInventory overwrites the first 20 slots by index
 * from another list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "Inventory", menuName = "GamePlay/Only/Inventory")]
public class Inventory : ScriptableObject
{
    [SerializeField] private List<ItemInventoryInfo> inventoryList;

    public List<ItemInventoryInfo> InventoryList { get => inventoryList; set => inventoryList = value; }

    public void FillingInventory(List<ItemInventoryInfo> itemInventoryList)
    {
        // Stops early when this list is longer than the source. Otherwise the loop indexes slots 0
        // to 19 in both lists, so both must hold at least 20 entries.
        if (inventoryList.Count > itemInventoryList.Count)
            return;

        for (int a = 0; a < 20; a++)
            inventoryList[a] = itemInventoryList[a];
    }
}
