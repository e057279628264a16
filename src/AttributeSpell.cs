/*
 * Serializable spell data asset whose fields are set in the inspector and read or changed at run
 * time through matching properties. Requirements links this spell to other AttributeSpell assets,
 * so assets can form a dependency chain. Because the asset is shared, any change through a setter
 * is seen by every object that references the same asset.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "AttributeSpell", menuName = "Spell/AttributeSpell")]
public class AttributeSpell : ScriptableObject
{
    [Header("Описание")]
    [Header("Название навыка")]
    [SerializeField] private string title;
    [Header("Подробное Описание")]
    [Multiline(5)]
    [SerializeField] private string description;
    [Header("Отображение")]
    [SerializeField] private Sprite icon;
    [Header("Требуемый уровень")]
    [SerializeField] private int conditionLevel;
    [Header("Требуемая цена")]
    [SerializeField] private int price;
    [Header("Характеристики")]
    [Header("Требуемая мана")]
    [SerializeField] private int requirementMana;
    [Header("Откат")]
    [SerializeField] private int rollback;
    [Header("Продолжительность")]
    [SerializeField] private int step = 1;
    [Header("Является ли магия для босса")]
    [SerializeField] private bool isBoss;
    [Header("Куплен ли?")]
    [SerializeField] private bool isBy;
    [Header("Применен ли?")]
    [SerializeField] private bool isUse;
    [Header("Зависимость")]
    [SerializeField] private List<AttributeSpell> requirements;

    public string Title { get => title; set => title = value; }
    public string Description { get => description; set => description = value; }
    public Sprite Icon { get => icon; set => icon = value; }
    public int ConditionLevel { get => conditionLevel; set => conditionLevel = value; }
    public int Price { get => price; set => price = value; }
    public int RequirementMana { get => requirementMana; set => requirementMana = value; }
    public int Rollback { get => rollback; set => rollback = value; }
    public int Step { get => step; set => step = value; }
    public bool IsBoss { get => isBoss; set => isBoss = value; }
    public bool IsBy { get => isBy; set => isBy = value; }
    public bool IsUse { get => isUse; set => isUse = value; }
    public List<AttributeSpell> Requirements { get => requirements; set => requirements = value; }
}
