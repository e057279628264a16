/*
 * Read-only item asset that holds an id, name, sprite, stack limit, price, exchange option, text
 * and a help type with an amount.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ItemInfo", menuName = "GamePlay/New ItemInfo")]
public class ItemInfo : ScriptableObject
{
    /// <summary>
    /// Values run 0 to 4 in declaration order, so None is 0 and HelthProc is 4.
    /// </summary>
    public enum TypeHelps: int
    {
        None,
        Mana,
        ManaProc,
        Helth,
        HelthProc,
    }

    /// <summary>
    /// Values run 0 to 3, with None as the default 0 for fields that were never set.
    /// </summary>
    public enum Exchange
    {
        None,
        One,
        Two,
        Tree
    }

    [SerializeField] private int id;
    [SerializeField] private string nameItem;
    [SerializeField] private Sprite img;
    /// <summary>
    /// Upper limit on how many of this item a slot can hold. It is only stored here and is not
    /// checked in this class.
    /// </summary>
    [SerializeField] private int maxCountObject;
    [SerializeField] private int priceKulta;
    [SerializeField] private Exchange listExchange;
    [SerializeField] private string info;
    [SerializeField] private TypeHelps typeHelp;
    [SerializeField] private int help;

    public int Id => id;
    public string Name => nameItem;
    public Sprite Img => img;
    public int MaxCountObject => maxCountObject;
    public int PriceKulta => priceKulta;
    public Exchange ListExchange => listExchange;
    public string Info => info;
    public TypeHelps TypeHelp => typeHelp;
    public int Help => help;
}
