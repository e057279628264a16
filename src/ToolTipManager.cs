/*
 * Tooltip panel for skills, hidden at start and shown by SetAndShowToolTip. The status line is
 * chosen by comparing the hovered image's colour with fixed UI colours. ValidateUnlocked looks up
 * the skill type whose name matches the clicked object and runs three checks in order: already
 * unlocked, unlockable, then paid unlock. The first check that fails shows a help line and stops.
 * SetPlayerSkills has to be called before ValidateUnlocked, because both the lookup and the checks
 * use the stored skills and types. The help line stays visible until HideToolTip.
 */
using Assets.Characters.Player;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ToolTipManager : MonoBehaviour
{
    private PlayerSkills skills;
    [SerializeField] private Image imageSkill;
    [SerializeField] private TextMeshProUGUI txtNameSkills;
    [SerializeField] private TextMeshProUGUI txtStatusSkills;
    [SerializeField] private TextMeshProUGUI txtDescriptionSkills;
    [SerializeField] private TextMeshProUGUI txtPriceSkills;
    [SerializeField] private TextMeshProUGUI txtHelpSkills;

    private List<PlayerSkills.SkillType> skillTypes;

    private void Start()
    {
        gameObject.SetActive(false);
    }

    public void SetAndShowToolTip(Image imgSkill, string nameSkill, string description, int price)
    {
        imageSkill.sprite = imgSkill.sprite;
        txtNameSkills.text = nameSkill;
        var imgColor = imgSkill.color;
        var txtStatus = "";
        // Status comes only from the exact colour. The blocked colour is reused for the status
        // text, the not-active colour is shown as unlocked in the active colour, and any other
        // colour is shown as not activated.
        if (imgColor == Color_UI.ColorToolTipBlocked)
        {
            txtStatusSkills.color = imgColor;
            txtStatus = "Заблокирован";
        }
        else if (imgColor == Color_UI.ColorToolTipNotActive)
        {
            txtStatusSkills.color = Color_UI.ColorToolTipActive;
            txtStatus = "Разблокирован";
        }
        else
        {
            txtStatusSkills.color = Color_UI.ColorToolTipNotActive;
            txtStatus = "Не активирован";
        }

        txtStatusSkills.text = txtStatus;
        txtDescriptionSkills.text = description;
        txtPriceSkills.text = price.ToString();

        gameObject.SetActive(true);
    }

    public void HideToolTip()
    {
        gameObject.SetActive(false);
        // Also hides any help line left from an earlier click.
        txtHelpSkills.gameObject.SetActive(false);
    }

    public void SetPlayerSkills(PlayerSkills skills, List<PlayerSkills.SkillType> skillTypes)
    {
        this.skills = skills;
        this.skillTypes = skillTypes;
    }

    private void AddHelpSkillsToolTip(string text)
    {
        txtHelpSkills.text = text;
        txtHelpSkills.gameObject.SetActive(true);
    }

    public void ValidateUnlocked(string name, int priceSkills)
    {
        // If no type name matches, the checks run with None.
        var type = PlayerSkills.SkillType.None;
        for(int i = 0; i < skillTypes.Count; i++)
        {
            if(skillTypes[i].ToString() == name)
            {
                type = skillTypes[i];
                break;
            }
        }

        if (skills.IsSkillUnlocked(type))
        {
            AddHelpSkillsToolTip("Навык уже разблокирован!");
            return;
        }

        if (!skills.CanUnlock(type))
        {
            AddHelpSkillsToolTip("Навык заблокирован!\n\rРазблокируйте предыдущие навыки!");
            return;
        }

        // A successful unlock shows no help line.
        if (!skills.TryUnlockSkill(type, priceSkills))
        {
            AddHelpSkillsToolTip("Не хватает очков навыков!");
            return;
        }
    }
}
