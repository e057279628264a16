using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inventory window. Its cells show the open storage's list, which holds the hero's own slots
/// first while ItemInventoryList.Filling has put them in front; until then, the hero's own slots.
/// </summary>
public class InventoryPlayer : MonoBehaviour
{
    [Header("Окно хранилища")]
    public GameObject backGroundChest;
    [Header("Списки хранилищ")]
    public List<ItemInventoryList> allItemInventoryList;
    [Header("Номер открытого хранилища")]
    public int IDLIST;
    [Header("Ячеек вместе с хранилищем")]
    public int maxCount;
    [Header("Ячеек игрока")]
    public int maxCountPlayer;
    [Header("Ячейки окна")]
    [SerializeField] private List<ItemInventoryObject> cells;

    private ItemInfo[] items;

    private void Awake()
    {
        items = Resources.LoadAll<ItemInfo>("Item");
    }

    /// <summary>
    /// Writes the cells back into the open list.
    /// </summary>
    public void UpdateInventory()
    {
        ItemInventoryList list = allItemInventoryList[IDLIST];
        for (int i = 0; i < cells.Count && i < list.ItemInventoryLists.Count; i++)
        {
            list.UpdateValues(i, cells[i], items);
        }
    }

    /// <summary>
    /// Draws the open list into the cells.
    /// </summary>
    public void InventoryUpdateVisual()
    {
        ItemInventoryList open = allItemInventoryList[IDLIST];
        List<ItemInventoryInfo> list = open.ItemInventoryLists.Count < maxCount ? open.Inventorys.InventoryList : open.ItemInventoryLists;
        for (int i = 0; i < cells.Count && i < list.Count; i++)
        {
            cells[i].idInventory = list[i].IdInventory;
            cells[i].count = list[i].Count;
            cells[i].GetComponent<Image>().sprite = list[i].ItemObject.Img;
            cells[i].GetComponentInChildren<TextMeshProUGUI>(true).text = list[i].Count > 0 ? list[i].Count.ToString() : string.Empty;
        }
    }

    /// <summary>
    /// Puts the items into the hero's slots: onto a stack of the same item that has room, else into
    /// an empty slot. False when no slot takes them.
    /// </summary>
    public bool AddInventoryItemFreeSlot(ItemInfo item, int count)
    {
        List<ItemInventoryInfo> slots = allItemInventoryList[IDLIST].Inventorys.InventoryList;
        ItemInventoryInfo slot = slots.Find(s => s.Count > 0 && s.IdInventory == item.Id && s.Count + count <= item.MaxCountObject)
            ?? slots.Find(s => s.Count == 0);
        if (slot == null)
        {
            return false;
        }
        slot.IdInventory = item.Id;
        slot.ItemObject = item;
        slot.Count += count;
        // The open window must show the new items, or closing it would write the old cells back.
        InventoryUpdateVisual();
        return true;
    }
}
