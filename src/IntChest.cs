using UnityEngine;

/// <summary>
/// Chest that opens the inventory on E while the player stands in its trigger.
/// </summary>
public class IntChest : MonoBehaviour
{
    private Animator animator;
    private bool isFirstOpening = true;
    private string triggerTag;

    [Header("Объект: Инвентарь ")]
    public GameObject Inventory;

    // Start is called before the first frame update
    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Only the player's enter and exit set and clear the tag; other colliders are ignored.
        if (col.tag == "Player") triggerTag = col.tag;
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player") triggerTag = null;
    }

    // Update is called once per frame
    private void Update()
    {
        if (triggerTag == "Player")
        {
            // открывает при наждатии е
            GetComponent<UpToolTip>().ToolTipOpen(1);

            if (Input.GetKeyDown(KeyCode.E))
            {
                TabsSkills.IsActivateCanvas = -1;
                // Animator value 1 is the first opening and 3 a repeat until the inventory closes.
                if (isFirstOpening)
                {
                    animator.SetInteger("Chest", 1);
                    isFirstOpening = false;
                }
                else
                {
                    animator.SetInteger("Chest", 3);
                }
                // The animator runs on unscaled time so the chest still animates after timeScale
                // is set to 0.
                animator.updateMode = AnimatorUpdateMode.UnscaledTime;
                Time.timeScale = 0;
            }
        }

    }

    // метод открытие инвентаря
    public void OpenChestInventory()
    {

        // Called from the chest animation; back to normal time before showing the inventory.
        animator.updateMode = AnimatorUpdateMode.Normal;
        animator.SetInteger("Chest", 2);
        Inventory.SetActive(true);
    }

    // метод закрытие инвентаря
    public void CloseChestInventory()
    {
        animator.SetInteger("Chest", 0);
        Inventory.SetActive(false);
        // Unpauses and resets so the next E plays the first-opening animation again.
        Time.timeScale = 1;
        isFirstOpening = true;
    }
}
