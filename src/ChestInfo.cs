/*
 * Read-only asset that pairs a string id with a prefab and an icon sprite, all filled in from the
 * inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ChestInfo", menuName = "GamePlay/New ChestInfo")]
public class ChestInfo : ScriptableObject
{
    [SerializeField] private string id;
    [SerializeField] private GameObject prefab;
    [SerializeField] private Sprite spriteIcon;

    public string Id => id;
    public GameObject Prefab => prefab;
    public Sprite SpriteIcon => spriteIcon;
}
