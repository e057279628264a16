/*
 * Lists the world items that the owner's trigger overlaps. Trigger enter and exit for colliders
 * tagged ItemsWorld add them to or remove them from itemObject and set a dirty flag. The next
 * Update with a non-empty list destroys all ItemsEnter-tagged rows and builds one row per collider
 * from the pfItemEnter prefab. The first row is highlighted and becomes the current ItemWorld. The
 * enter canvas appears on an enter and hides, with the current item cleared, when the list
 * empties.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ZoneItem : MonoBehaviour
{
    [Header("GameObject отображения объекта в зоне")]
    [SerializeField]
    private GameObject contentItem;

    [Header("Canvas отображения объекта при попадание в зону")]
    [SerializeField]
    private Canvas itemWorldEnter;

    [Header("List отображения объекта в зоны")]
    [SerializeField]
    private List<Collider2D> itemObject = new List<Collider2D>();

    private string itemTag = "ItemsWorld";

    /// <summary>
    /// Dirty flag, so rows are rebuilt once per change rather than every frame.
    /// </summary>
    private bool isTrigger;

    private ItemWorld currentItemWorld = null;


    public bool isItemWorldEnter()
    {
        return itemWorldEnter.gameObject.activeSelf;
    }


    public List<Collider2D> GetItemObjectList()
    {
        return itemObject;
    }

    public ItemWorld GetItemWorld()
    {
        return currentItemWorld;
    }

    public void SetItemWorld(ItemWorld itemWorld)
    {
        currentItemWorld = itemWorld;
    }

    private void Update()
    {
        // With an empty list nothing is rebuilt and the flag stays set until the list fills again.
        if (itemObject.Count != 0 && isTrigger)
        {
            // Rows are found by tag across the whole scene, so every ItemsEnter object is removed,
            // not only this zone's.
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("ItemsEnter"))
            {
                Destroy(g);
            }
            for (int i = 0; i < itemObject.Count; i++)
            {
                // Each row is expected to have children named ImageBack, TextItem, TextItemName, N
                // and ImageItem.
                GameObject contentNewItemKey = Instantiate(ItemAssets.Instance.pfItemEnter.gameObject, contentItem.transform);

                ItemWorld itemWorld = itemObject[i].GetComponent<ItemWorld>();

                Image imageBack = contentNewItemKey.transform.Find("ImageBack").GetComponent<Image>();

                imageBack.color = Color_UI.ColorItemInfoNotActive;

                if (i == 0)
                {
                    imageBack.color = Color_UI.ColorItemInfoActive;
                    SetItemWorld(itemObject[0].GetComponent<ItemWorld>());
                }

                TextMeshProUGUI textItem = contentNewItemKey.transform.Find("TextItem").GetComponent<TextMeshProUGUI>();
                TextMeshProUGUI textItemName = contentNewItemKey.transform.Find("TextItemName").GetComponent<TextMeshProUGUI>();
                TextMeshProUGUI number = contentNewItemKey.transform.Find("N").GetComponent<TextMeshProUGUI>();

                contentNewItemKey.transform.Find("ImageItem").GetComponent<Image>().sprite = itemWorld.GetItem().Img;

                textItem.text = itemWorld.GetText();
                textItemName.text = itemWorld.GetItem().Name;
                // Row numbers start at 0, matching list positions.
                number.text = i.ToString();
            }
            isTrigger = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == itemTag)
        {
            itemWorldEnter.gameObject.SetActive(true);
            itemObject.Add(collider);
            isTrigger = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag == itemTag)
        {
            // List.Remove drops the first matching entry only.
            itemObject.Remove(collider);
            isTrigger = true;
            if (itemObject.Count == 0)
            {
                // The enter canvas hides and the current item clears only after the last tagged
                // collider has left.
                itemWorldEnter.gameObject.SetActive(false);
                SetItemWorld(null);
            }
        }
    }
}
