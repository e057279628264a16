using Assets.Characters.Player;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Monster skill tree panel. It runs the same colouring logic as TreeCommonSkills over the monster
/// skill types.
/// </summary>
public class TreeMonsterSkills : MonoBehaviour
{
    private PlayerSkills skills;
    private List<PlayerSkills.SkillType> skillTypes;

    [SerializeField] private TextMeshProUGUI skillsPoint;

    /// <summary>
    /// Each call adds another OnSkillUnlocked subscription, so it should be called only once per
    /// PlayerSkills.
    /// </summary>
    public void SetPlayerSkills(PlayerSkills skills, List<PlayerSkills.SkillType> monsterSkillTypes)
    {
        this.skills = skills;//записываем ссылку на навыки
        skillsPoint.text = PlayerSkills.SkillsCount.ToString();


        // UpdateVisuals relies on this list being set and non-null.
        skillTypes = monsterSkillTypes;

        skills.OnSkillUnlocked += Skills_OnSkillUnlocked;//подписываемся на событие, что навыки разблокированы
        UpdateVisuals();//обновляем цвета ячеек 
    }

    /// <summary>
    /// An unlock can change which of the other skills are unlockable, so every cell is recoloured.
    /// </summary>
    private void Skills_OnSkillUnlocked(object sender, PlayerSkills.OnSkillUnlockedEventArgs e)
    {
        skillsPoint.text = PlayerSkills.SkillsCount.ToString();//отображение текста об очках для прокачки навыков
        UpdateVisuals();
    }

    public void ExitMonsterTree()
    {
        gameObject.SetActive(false);
    }

    //<summary>
    //Обновление цветов ячеек для указанных типов навыков для текущего класса
    //</summary>
    public void UpdateVisuals()
    {
        for (int i = 0; i < skillTypes.Count; i++)
        {

            // The child under ImageTree/Skills must be named exactly after the enum value, or
            // GetComponent below throws on null.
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
    /// Copies the cell colour onto ImageLine0 to ImageLine9. The loop stops at the first missing
    /// index.
    /// </summary>
    private void UpdateLine(Transform skillsCanvas, Image imageSkill)
    {
        //Навыки будут уровней, которые поделены 10 линиями, переберем их, и установим цвет ячейки навыка для этих линий
        for (int j = 0; j < 10; j++)
        {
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
                // Does not depend on j, so a missing CanvasImage ends the loop straight away.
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
