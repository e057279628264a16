/*
 * Switches the skills window between its tab canvases using one shared static index, which other
 * code such as SpecificationsInterface sets and which Update applies every frame. Index 0 shows
 * the stat canvas with its six upgrade texts and buttons, index 1 the skills canvas, and index 2
 * the armament canvas. Each tab image is colored selected only for its own index. Index -1, set in
 * Start, hides all three canvases plus the tooltip and the common skills canvas.
 */
using Scripts.All_Inventory.Inventory_Script;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//Перед выбором пользователя при нажатии на таб очишаем его
//0 - скиллы
//1 - основные
//2 - вооружение
//По нажатию на крестик(в скрипте пользователский инвентарь) вызывается тип данного инвентаря
public class TabsSkills : MonoBehaviour
{
    [SerializeField] private Canvas canvasSpecific;

    [SerializeField] private Image canvasSpecificImage;

    [SerializeField] private Canvas canvasSkills;

    [SerializeField] private Canvas canvasCommonSkills;

    [SerializeField] private Image canvasSkillsImage;

    [SerializeField] private Canvas canvasArmament;

    [SerializeField] private Image canvasArmamentImage;

    [SerializeField] private GameObject toolTipPanelSkills;

    /// <summary>
    /// Static, so any script can switch tabs without a reference to this component, and every
    /// instance reads the same value.
    /// </summary>
    private static int isActivateCanvas;

    public static int IsActivateCanvas
    {
        get => isActivateCanvas;
        set
        {
            isActivateCanvas = value;
        }
    }

    [Header("Текст улучшения атаки")]
    [SerializeField] private TextMeshProUGUI infoPowerAttack;

    [Header("Кнопка улучшения атаки")]
    [SerializeField] private Button butAttackUpgrade;

    [Header("Текст улучшения защиты")]
    [SerializeField] private TextMeshProUGUI infoPowerDefense;

    [Header("Кнопка улучшения защиты")]
    [SerializeField] private Button butDefenseUpgrade;

    [Header("Текст улучшения маны")]
    [SerializeField] private TextMeshProUGUI infoPowerMana;

    [Header("Кнопка улучшения маны")]
    [SerializeField] private Button butManaUpgrade;

    [Header("Текст улучшения cкорости")]
    [SerializeField] private TextMeshProUGUI infoPowerSpeed;

    [Header("Кнопка улучшения cкорости")]
    [SerializeField] private Button butSpeedUpgrade;

    [Header("Текст улучшения интеллекта")]
    [SerializeField] private TextMeshProUGUI infoPowerIntellect;

    [Header("Кнопка улучшения интеллекта")]
    [SerializeField] private Button butIntellectUpgrade;

    [Header("Текст улучшения удачи")]
    [SerializeField] private TextMeshProUGUI infoPowerLucky;

    [Header("Кнопка улучшения удачи")]
    [SerializeField] private Button butLuckyUpgrade;

    private void Start()
    {
        IsActivateCanvas = -1;

        InitializeTabInventory(-1);
    }

    /// <summary>
    /// Re-applies the index every frame, so a change made elsewhere takes effect on the next frame
    /// and a canvas toggled by other code is set back to match.
    /// </summary>
    private void Update()
    {
        InitializeTabInventory(IsActivateCanvas);
    }

    /// <summary>
    /// Событие изменения активности канваса инвентаря
    /// </summary>
    /// <param name="value"></param>
    private void TabsSkills_OnIsActiveCanvasChanged(int isActiveValue, int value)
    {
    }

    /// <summary>
    /// Инициализируем инвентарь
    /// </summary>
    private void InitializeTabInventory(int value)
    {
        canvasSpecific.gameObject.SetActive(value == 0);
        canvasSpecificImage.color = value == 0 ? Color_UI.ColorTabsSkillsSelected : Color_UI.ColorTabsSkillsDeselected;

        canvasSkills.gameObject.SetActive(value == 1);
        canvasSkillsImage.color = value == 1 ? Color_UI.ColorTabsSkillsSelected : Color_UI.ColorTabsSkillsDeselected;

        canvasArmament.gameObject.SetActive(value == 2);
        canvasArmamentImage.color = value == 2 ? Color_UI.ColorTabsSkillsSelected : Color_UI.ColorTabsSkillsDeselected;

        // The tooltip and the common skills canvas are only hidden here, never shown, so indices 0
        // to 2 leave them as they are.
        if (value == -1)
        {
            toolTipPanelSkills.SetActive(false);
            canvasCommonSkills.gameObject.SetActive(false);
        }

        // The upgrade texts and buttons follow index 0, the same as the stat canvas.
        infoPowerAttack.gameObject.SetActive(value == 0);
        butAttackUpgrade.gameObject.SetActive(value == 0);
        infoPowerDefense.gameObject.SetActive(value == 0);
        butDefenseUpgrade.gameObject.SetActive(value == 0);
        infoPowerMana.gameObject.SetActive(value == 0);
        butManaUpgrade.gameObject.SetActive(value == 0);
        infoPowerSpeed.gameObject.SetActive(value == 0);
        butSpeedUpgrade.gameObject.SetActive(value == 0);
        infoPowerIntellect.gameObject.SetActive(value == 0);
        butIntellectUpgrade.gameObject.SetActive(value == 0);
        infoPowerLucky.gameObject.SetActive(value == 0);
        butLuckyUpgrade.gameObject.SetActive(value == 0);
    }
}
