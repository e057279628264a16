/*
 * Holds a serialized prefab and exposes the last constructed component through the static
 * Instance; GetContent looks up the child named Content.
 */
using UnityEngine;

public class AssetsPFImageMagic : MonoBehaviour
{

    [SerializeField]
    public Transform pfImageMagic;

    public static AssetsPFImageMagic Instance { get; private set; }

    public AssetsPFImageMagic()
    {
        Instance = this;
    }

    public Transform GetContent()
    {
        return transform.Find("Content").transform;
    }

}
