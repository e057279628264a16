using System.Collections.Generic;
using Assets;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The friendly monster's exchange: tells whether the hero stands in its trigger, and empties the
/// exchange slots when the panel closes.
/// </summary>
public class TraderCenterExchange : MonoBehaviour
{
    [Header("Слоты обмена")]
    [SerializeField] private List<ItemInventoryObject> exchangeSlots;

    private static bool isTriggerEnter;

    public static bool GetIsTriggerEnter()
    {
        return isTriggerEnter;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            isTriggerEnter = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            isTriggerEnter = false;
        }
    }

    // Without the trader there is no trigger to stand in.
    private void OnDestroy()
    {
        isTriggerEnter = false;
    }

    public void TraderExit()
    {
        foreach (ItemInventoryObject slot in exchangeSlots)
        {
            slot.idInventory = 0;
            slot.count = 0;
            slot.GetComponent<Image>().sprite = ImageUI.GetEmptySprite();
        }
    }
}
