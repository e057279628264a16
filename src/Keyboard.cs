using UnityEngine;

//Класс управления горячих клавиш
public class Keyboard : MonoBehaviour
{
    public Menu menu;
    public GameObject inventory;
    public Canvas canvasEnterTrader;
    public TraderCenterExchange traderCenterExchange;
    public InventoryPlayer inv;
    public PlayerController player;
    public ZoneItem zoneItemPlayer;
    public Canvas miniMap;
    [SerializeField] private GameObject toolTipPanelSkills;

    /// <summary>
    /// The order of checks matters. The trader branch and the item pickup branch both return early,
    /// which blocks Esc, the inventory, F12 and M while the player is in those zones.
    /// </summary>
    void Update()
    {
        //Если не включено окно уведомлений, то функционал доступен
        if (player.isLevelUp == false)
        {
            //Код, если игрок кликнет левой кнопкой мыши
            if (Input.GetMouseButtonDown(0))
            {
                //То запускаем метод атаки у игрока
                player.Attack();
            }

            //Если зашли на дружелюбного монстра, то нажатие g, означает, что открыть область обмена
            if (TraderCenterExchange.GetIsTriggerEnter() == true)
            {
                if (Input.GetKeyDown(KeyCode.G))
                {
                    // Time stops while the exchange opens and runs again when it closes.
                    Time.timeScale = canvasEnterTrader.gameObject.activeSelf ? 1 : 0;
                    // The exchange panel and the inventory are flipped together, so both are
                    // expected to start in the same state.
                    canvasEnterTrader.gameObject.SetActive(!canvasEnterTrader.gameObject.activeSelf);
                    inventory.SetActive(!inventory.activeSelf);

                    //Если область обмена закрывается, то очищаем слоты обмена
                    if (canvasEnterTrader.gameObject.activeSelf == false)
                    {
                        traderCenterExchange.TraderExit();
                    }

                    //Обновление визуалов в инвентаря игрока
                    inv.InventoryUpdateVisual();
                }
                return;
            }

            //Код нажатия Esc, меню будет активно
            if (Input.GetKeyDown(KeyCode.Escape) && (Time.timeScale != 0))
            {
                menu.MenuClick();
            }

            //Код, если ячейка вещи будет в области
            if (zoneItemPlayer.isItemWorldEnter() == true)
            {
                if (Input.GetKeyDown(KeyCode.F))
                {
                    ItemWorld myItem = zoneItemPlayer.GetItemWorld();

                    //Берем данные вещи и к-ва этой вещи
                    ItemInfo item = myItem.GetItem();
                    int value;

                    //Если не удалось спарсить: то вернется 1
                    if (!int.TryParse(myItem.GetText(), out value))
                    {
                        value = 1;
                    }

                    //Если вещь не захвачена в инвентаре игрока
                    if (inv.AddInventoryItemFreeSlot(item, value) == false)
                    {
                        Debug.Log("Не хватает места!!!");
                        return;
                    }
                    
                    myItem.DestroySelf();//Удаляем объект вещи
                }
                return;
            }

            //Открыть этот функционал можно только если есть окно хранилища
            if (Input.GetKeyDown(KeyCode.I) && inv.backGroundChest.activeSelf)
            {
                toolTipPanelSkills.SetActive(false);

                //Создаем вещи в сундуках
                inv.allItemInventoryList[inv.IDLIST].Filling(inv.maxCount);

                // Opening leaves time at 0, and closing brings it back to 1.
                Time.timeScale = 0;
                if (inventory.activeSelf)
                {
                    //Обновление визуалов в инвентаря игрока
                    inv.UpdateInventory();

                    Time.timeScale = 1;

                    //Остальные необходимые вещи в сундуках удалим
                    inv.allItemInventoryList[inv.IDLIST].Remove(inv.maxCountPlayer);

                }

                //Обновление визуалов в инвентаря игрока
                TabsSkills.IsActivateCanvas = -1;
                inv.InventoryUpdateVisual();
                inventory.SetActive(!inventory.activeSelf);//Открытие и закрытие инвентаря
            }

            //Полное закрытие игры при нажатии F12
            if (Input.GetKeyDown(KeyCode.F12))
            {
                Application.Quit();
            }

            //Код, который отвечает за появление миникарты
            if (Input.GetKeyDown(KeyCode.M))
            {
                miniMap.gameObject.SetActive(!miniMap.gameObject.activeSelf);
            }
        }

    }

    //Показать или скрыть инвентарь, останавливая время игры
    public void MouseOnInventory(bool active)
    {
        inventory.SetActive(active);
        Time.timeScale = 0;
    }
}
