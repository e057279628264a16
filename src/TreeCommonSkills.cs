using Assets.Characters.Player;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skill tree panel for the common skill types. It colours each listed skill cell and its lines
/// from the state held by PlayerSkills.
/// </summary>
public class TreeCommonSkills : MonoBehaviour
{
    private PlayerSkills skills;//хранит в себе все возможности навыков
    private List<PlayerSkills.SkillType> skillTypes;

    [SerializeField] private TextMeshProUGUI skillsPoint;//отображение очков для прокачки навыков на текущем скрипте

    /// <summary>
    /// Метод установки данных из экземпляра PlayerSkills(ссылающийся на данный
    /// по оболочке PlayerController) в текущий скрипт
    /// </summary>
    /// <param name="skills">Экземпляр на получения данных</param>
    /// <param name="commonSkillTypes">Указанные типы навыков, которые будут обработано в текущем классе</param>
    public void SetPlayerSkills(PlayerSkills skills, List<PlayerSkills.SkillType> commonSkillTypes)
    {
        this.skills = skills;//записываем ссылку на навыки
        // SkillsCount is static on PlayerSkills, so every tree panel shows the same point total.
        skillsPoint.text = PlayerSkills.SkillsCount.ToString();//отображает  к-во очков

        // Must be set before UpdateVisuals, which loops over this list and throws if it is still
        // null.
        skillTypes = commonSkillTypes;

        skills.OnSkillUnlocked += Skills_OnSkillUnlocked;//подписываемся на событие, что навыки разблокированы
        UpdateVisuals();//обновляем цвета ячеек 
    }

    /// <summary>
    /// Refreshes both the point counter and every cell's colour, since one unlock can make other
    /// skills unlockable.
    /// </summary>
    private void Skills_OnSkillUnlocked(object sender, PlayerSkills.OnSkillUnlockedEventArgs e)
    {
        skillsPoint.text = PlayerSkills.SkillsCount.ToString();//отображение текста об очках для прокачки навыков
        UpdateVisuals();
    }

    public void ExitCommonTree()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Обновление цветов ячеек для указанных типов навыков 
    /// для текущего класса
    /// </summary>
    public void UpdateVisuals()
    {
        for (int i = 0; i < skillTypes.Count; i++)
        {
            // Each skill's child under ImageTree/Skills must be named exactly as the enum value's
            // ToString(). A missing child gives null here and the next line throws.
            Transform skillsCanvas = transform.Find("ImageTree").Find("Skills").Find($"{skillTypes[i]}");

            //Название изображения ячейки навыка, которое будет в отдельном методе обрабатываться и ее дочерние линии
            Image imageSkill = skillsCanvas.GetComponent<Image>();

            //Если игрок разблокировал навык, то помечаем его цветом, если навык
            //доступен, но не разблокирован игроком, то изменим на соответсвущий цвет
            //иначе будет цвет, который без доступа для разблокирования
            if (skills.IsSkillUnlocked(skillTypes[i]))
            {
                imageSkill.color = Color_UI.ColorSkillsUnlocked;
            }
            else if (skills.CanUnlock(skillTypes[i]))
            {
                imageSkill.color = Color_UI.ColorSkillsCanUnlocked;
            }
            else
            {
                imageSkill.color = Color_UI.ColorSkillsCanLocked;
            }

            UpdateLine(skillsCanvas, imageSkill);
            VisualUpdateLine(i, skillsCanvas);
        }
    }

    /// <summary>
    /// Gives the cell's lines the same colour as the cell, trying ImageLine0 to ImageLine9.
    /// </summary>
    private void UpdateLine(Transform skillsCanvas, Image imageSkill)
    {
        //Навыки будут уровней, которые поделены 10 линиями, переберем их, и установим цвет ячейки навыка для этих линий
        for (int j = 0; j < 10; j++)
        {
            // Line names must run from 0 with no gaps. If ImageLine2 is missing, ImageLine3 and
            // later are never coloured.
            Transform skillsLine = skillsCanvas.Find($"ImageLine{j}");//Итерационный перебор отдельных линий для ячейки (их названия)

            if (skillsLine == null)
            {
                break; //Если будет выход за границы у навыка, то просто закончим подборку линий
            }

            skillsLine.GetComponent<Image>().color = imageSkill.color;//Зная, какой цвет должен быть у ячейки навыка - присвоим его линиям этой же ячейки
        }
    }

    //Если для разблокирования у навыка стоят несколько ячеек с навыками, то пометим последнюю цветом, которые необходимы ему
    private void VisualUpdateLine(int i, Transform skillsCanvas)
    {
        List<PlayerSkills.SkillType> list = skills.GetSkillRequirement(skillTypes[i]);//Получаем список существующих навыков, которые необходимы для разблокирования
        //Если кол-во навыков больше 2 (со старта только они будут у PlayerSkills.SkillType._1), то отрисовать возможны пути для дальнейшей отрисовки 
        //для разблокирования последующих (при условии  Skills_OnSkillUnlocked у всех ячеек определенный цвет разблокирования)
        if (list != null && list.Count >= 3)
        {
            Color color = skills.GetColorSkills(list);//получаем те цвета, которые были разблокированы на раых под-ячейках навыков, чтобы пометить их на том, что была разблокирован на уровне выше
            for (int j = 0; j < 10; j++)
            {
                // Looked up on every pass even though it does not depend on j. When it is missing
                // the loop ends on the first pass.
                Transform canvasImage = skillsCanvas.Find("CanvasImage");
                if (canvasImage == null)
                {
                    break; //Если будет выход за границы у навыка, то просто закончим подборку линий
                }
                Transform skillsLine = canvasImage.Find($"ImageLine{j}");//Итерационный перебор отдельных линий для ячейки (их названия)

                if (skillsLine == null)
                {
                    break; //Если будет выход за границы у навыка, то просто закончим подборку линий
                }

                skillsLine.GetComponent<Image>().color = color;//Установка цвета на линию, которая отобразит возможный путь для разблокирования данного навыка
            }
        }
    }
}
