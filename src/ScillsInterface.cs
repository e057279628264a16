/*
 * Opens the skills canvas and its common, magic and monster tree canvases. On Start it splits the
 * SkillType enum into a common list and a monster list. The common and monster tree buttons hand
 * the controller's PlayerSkills and the matching list to the tree and the tooltip manager before
 * showing the canvas. Until Start has run, both lists are empty.
 */
using Assets.Characters.Player;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using Assets.Characters.Player.Magic;

public class ScillsInterface : MonoBehaviour
{
    [SerializeField]
    private ToolTipManager toolTipManager;
    [SerializeField]
    private Canvas canvasScills;
    [SerializeField]
    private Canvas canvasCommonTree;
    [SerializeField]
    private Canvas canvasMagicTree;
    [SerializeField]
    private Canvas canvasMonsterTree;
    [SerializeField]
    private PlayerController controller;
    [SerializeField]
    private TreeCommonSkills treeCommonSkills;
    [SerializeField]
    private TreeMonsterSkills treeMonsterSkills;

    private List<PlayerSkills.SkillType> skillTypes;
    private List<PlayerSkills.SkillType> skillTypesCommon = new List<PlayerSkills.SkillType>();
    private List<PlayerSkills.SkillType> skillTypesMonsters = new List<PlayerSkills.SkillType>();
    public void CanvasActivate()
    {
        // The flag is 1 when the skills canvas is hidden and -1 when it is shown.
        TabsSkills.IsActivateCanvas = (canvasScills.gameObject.activeSelf == false ? 1 : -1);
    }
    private void Start()
    {
        // Enum.GetValues returns values ordered by their numeric value, so the split below follows
        // that order.
        skillTypes = Enum.GetValues(typeof (PlayerSkills.SkillType)).Cast<PlayerSkills.SkillType>().ToList();
        // The first enum value is left out of both trees.
        skillTypes.RemoveAt(0);
        bool common = true;
        foreach (var skill in skillTypes)
        {
            // MonsterBoost and every value after it go to the monster list; all values before it
            // go to the common list.
            if (skill == PlayerSkills.SkillType.MonsterBoost)
            {
                common = false;
            }
            if (common == true)
            {
                skillTypesCommon.Add(skill);
            }
            else
            {
                skillTypesMonsters.Add(skill);
            }
        }
        
    }

    public void TreeCommon()
    {
        // The tree and the tooltip manager receive the same skills object and list, so they
        // describe the same skills.
        treeCommonSkills.SetPlayerSkills(controller.GetPlayerSkills(), skillTypesCommon);
        toolTipManager.SetPlayerSkills(controller.GetPlayerSkills(), skillTypesCommon);
        canvasCommonTree.gameObject.SetActive(true);
    }
    public void TreeMagic()
    {
        // The magic tree is only shown; it gets no skills data here.
        canvasMagicTree.gameObject.SetActive(true);
    }
    public void TreeMonster()
    {
        treeMonsterSkills.SetPlayerSkills(controller.GetPlayerSkills(), skillTypesMonsters);
        toolTipManager.SetPlayerSkills(controller.GetPlayerSkills(), skillTypesMonsters);
        canvasMonsterTree.gameObject.SetActive(true);
    }
    
}
