/*
 * Tracks at most one collider tagged Player inside this trigger zone and mirrors that on the
 * parent Animator's IsMoving flag. Enemies reads the tracked collider through GetDetectedObject on
 * each physics step to steer toward it. Start leaves the flag false, so a monster begins idle.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DetectionZoneMonster : MonoBehaviour
{
    private List<Collider2D> detectedObject;
    [SerializeField] private Collider2D col;
    private string tagTarget = "Player";
    private string paramMove = "IsMoving";
    private Animator animator;

    private void Start()
    {
        detectedObject = new List<Collider2D>();
        animator = GetComponentInParent<Animator>();
        if (animator.GetBool(paramMove))
        {
            animator.SetBool(paramMove, false);
        }
        else
        {
            Debug.Log("animator.SetBool(paramMove, false) не работает");
        }
    }

    public Collider2D GetDetectedObject()
    {
        if (detectedObject.Count > 0)
        {
            return detectedObject[0];
        }
        return null;
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // A second Player collider entering while one is already tracked is ignored, so the list
        // never holds more than one entry.
        if (collider.gameObject.tag == tagTarget && detectedObject.Count == 0)
        {
            if (!animator.GetBool(paramMove))
            {
                animator.SetBool(paramMove, true);
            }
            detectedObject.Add(collider);
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        // Only the tracked collider's exit clears IsMoving; an untracked Player collider leaving
        // changes nothing.
        if (collider.gameObject.tag == tagTarget
            && detectedObject.FirstOrDefault(x => x == collider) != null)
        {
            if (animator.GetBool(paramMove))
            {
                animator.SetBool(paramMove, false);
            }
            detectedObject.Remove(collider);
        }
    }

    private void OnDestroy()
    {
        detectedObject.Clear();
    }
}
