/*
 * Read-only asset that links one source item and a count to a result item, all set in the
 * inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ListOneItemsInfo", menuName = "GamePlay/ListOneItemsInfo")]
public class ListOneItemsInfo : ScriptableObject
{
    [SerializeField] private ItemInfo itemOne;
    [SerializeField] private int count;
    [SerializeField] private ItemInfo itemResult;

    public ItemInfo ItemOne => itemOne;
    public int Count => count;
    public ItemInfo ItemResult => itemResult;
}
