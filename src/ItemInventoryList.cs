/*
 * Keeps a list of inventory slots tied to a chest asset and an Inventory asset, and changes the
 * slots in place by index. UpdateValues and Clear fill one slot from an itemInfos array indexed by
 * item id. Filling puts the Inventory's slots in front of this list, and Remove trims slots from
 * the front. Removing as many slots as Filling added leaves only this list's own entries.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

[CreateAssetMenu(fileName = "ItemInventoryList", menuName = "GamePlay/New ItemInventoryList")]
public class ItemInventoryList : ScriptableObject
{
    [SerializeField] private ChestInfo chestInfos;
    [SerializeField] private int IdList;
    [SerializeField] private Inventory inventory;
    [SerializeField] private List<ItemInventoryInfo> itemInventoryLists;

    public ChestInfo ChestInfos => chestInfos;
    public int IDLIST => IdList;
    public Inventory Inventorys => inventory;
    public List<ItemInventoryInfo> ItemInventoryLists { get => itemInventoryLists; set => itemInventoryLists = value; }

    public void UpdateValues(int id, ItemInventoryObject itemInventoryObject, ItemInfo[] itemInfos)
    {
        try
        {
            // The slot's id also serves as the index into itemInfos, so ids must stay within the
            // array's bounds.
            ItemInventoryLists[id].IdInventory = itemInventoryObject.idInventory;
            ItemInventoryLists[id].Count = itemInventoryObject.count;
            ItemInventoryLists[id].ItemObject = itemInfos[itemInventoryObject.idInventory];
        }
        catch (Exception e)
        {
            // If any of the three assignments throws, the slot stays partly updated. The exception
            // is logged together with the slot index and the item id.
            Debug.LogException(e);
            Debug.Log(string.Format("id = {0} itemType = {1}", id, itemInventoryObject.idInventory));
        }
    }
    public void Clear(int id, ItemInfo[] itemInfos)
    {
        ItemInventoryLists[id].IdInventory = 0;
        ItemInventoryLists[id].Count = 0;
        // A cleared slot gets id 0, count 0 and the first entry of itemInfos.
        ItemInventoryLists[id].ItemObject = itemInfos[0];
    }

    public void Replace(int id, int count)
    {
        ItemInventoryLists[id].Count = count;
    }

    public void Filling(int maxCell)
    {
        if (ItemInventoryLists.Count < maxCell)
        {
            // Builds a new list with the Inventory's slots first and then this list's slots. The
            // slot objects themselves are shared references, so editing one edits it in both
            // lists. For example, 20 inventory slots plus 5 own slots gives 25 slots.
            ItemInventoryLists = Inventorys.InventoryList.Concat(ItemInventoryLists).ToList();
        }
    }

    public void Remove(int countInventory)
    {
        // Runs only when the list is strictly longer than countInventory. With 25 slots and
        // countInventory 20, the first 20 are removed and 5 remain; with exactly 20 slots, nothing
        // is removed.
        if(ItemInventoryLists.Count > countInventory)
        {
            for(int i = 0; i < countInventory; i++)
            {
                ItemInventoryLists.RemoveAt(0);
            }
        }
    }
}
