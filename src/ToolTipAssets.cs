/*
 * Exposes the tooltip prefab through a static Instance set when the component is constructed.
 */
using UnityEngine;

public class ToolTipAssets : MonoBehaviour
{
    public static ToolTipAssets Instance { get; private set; } 
    [SerializeField] public Transform pfUpToolTip;

    public ToolTipAssets() => Instance = this;
}
