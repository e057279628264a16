/*
 * Shows a sprite above this object for a set time while pulsing its size. ToolTipOpen puts a clone
 * of the shared prefab under this transform as a child with a fixed name. It then starts two
 * coroutines: one toggles the clone's scale every 0.2 seconds, and the other destroys the clone
 * after the given time.
 */
using System.Collections;
using UnityEngine;

public class UpToolTip : MonoBehaviour
{
    private const string Name = "UpToolTip";
    [Header("Картинка отображаемая сверху объекта")]
    [SerializeField] private Sprite spriteUp;
    [Header("Смещение")]
    [SerializeField] private Vector3 offset;
    [Header("Увеличение")]
    [SerializeField] private Vector3 scale;

    public void ToolTipOpen(float time = 1f)
    {
        // The named child check allows only one tooltip per object at a time, so a second call
        // made while it is shown does nothing.
        if(transform.Find(Name) != null)
        {
            return;
        }
        var pfUpToolTip = ToolTipAssets.Instance.pfUpToolTip;
        // The sprite is set on the shared prefab before cloning, so the clone carries it, and so
        // do later clones from any object.
        pfUpToolTip.GetComponent<SpriteRenderer>().sprite = spriteUp;
        var objToolTip = Instantiate(pfUpToolTip, transform.position, Quaternion.identity, this.transform).gameObject;
        objToolTip.name = Name;
        // Places the clone 0.1 above this object plus the offset.
        objToolTip.transform.position = new Vector3( // позиция
            transform.position.x + offset.x,
            transform.position.y + 0.1f + offset.y,
            transform.position.z + offset.z);
        objToolTip.transform.localScale = new Vector3( // размер
            0.02f + scale.x,
            0.02f + scale.y,
            1);
        StartCoroutine(ToolTipAnimation(objToolTip));
        StartCoroutine(ToolTipClose(objToolTip, time));
    }

    IEnumerator ToolTipAnimation(GameObject obj)
    {
        while (true)
        {
            // After each wait the clone may already have been destroyed by ToolTipClose, so the
            // loop checks for null before touching it and ends the coroutine once the clone is
            // gone.
            yield return new WaitForSeconds(0.2f);
            if(obj == null)
            {
                yield break;
            }

            obj.transform.localScale = new Vector3( // размер
                0.02f + scale.x,
                0.02f + scale.y,
                1);
            yield return new WaitForSeconds(0.2f);
            if (obj == null)
            {
                yield break;
            }
            // With a scale of (0.01,0.01) the size alternates between 0.03 and 0.035 on x and y.
            obj.transform.localScale = new Vector3( // размер
                0.025f + scale.x,
                0.025f + scale.y,
                1);
        }
    }

    /// <summary>
    /// With the default time of 1 second, the clone goes through about two and a half pulse cycles
    /// before it is destroyed.
    /// </summary>
    IEnumerator ToolTipClose(GameObject obj,  float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(obj);
    } 
}
