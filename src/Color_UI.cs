/*
 * Gathers the colors the UI uses for skills, hits, tooltips, the trader screen and magic slots
 * into static properties that other classes read. Private setters keep each value fixed outside
 * this class. Every value is built once, when the class is first used.
 */
using UnityEngine;

public static class Color_UI
{
    public static Color ColorSkillsCanUnlocked { get; private set; } = new Color(0.4f, 0.4f, 0.4f, 255f);
    public static Color ColorSkillsCanLocked { get; private set; } = Color.red;
    public static Color ColorSkillsUnlocked { get; private set; } = Color.white;
    public static Color ColorGameOriginPerson { get; private set; } = Color.white;
    public static Color ColorGameHIT { get; private set; } = Color.red;
    public static Color ColorGameFreezing { get; private set; } = Color.cyan;
    public static Color ColorGameTextDamage { get; private set; } = Color.yellow;
    /// <summary>
    /// Color takes red, green, blue and alpha as floats from 0 to 1, so (1, 0.5, 0.5, 1) is a fully
    /// opaque light red.
    /// </summary>
    public static Color ColorGameBackKeyboard { get; private set; } = new Color(1f, 0.5f, 0.5f, 1f);
    public static Color ColorGameBackKeyboardActive { get; private set; } = new Color(0f, 255f, 255f, 255f);
    /// <summary>
    /// The three-argument Color constructor sets alpha to 1, so this gray 0.67 is fully opaque.
    /// </summary>
    public static Color ColorItemInfoNotActive { get; private set; } = new Color(0.67f, 0.67f, 0.67f);
    public static Color ColorItemInfoActive { get; private set; } = Color.green;
    public static Color ColorMagicBase { get; private set; } = Color.white;
    public static Color ColorSpeceficDefault { get; private set; } = Color.white;
    public static Color ColorSpeceficBlock { get; private set; } = Color.red;
    public static Color ColorSpeceficActive { get; private set; } = Color.green;
    public static Color ColorTabsSkillsSelected { get; private set; } = Color.green;
    public static Color ColorTabsSkillsDeselected { get; private set; } = Color.white;
    public static Color ColorToolTipBlocked { get; private set; } = Color.red;
    public static Color ColorToolTipNotActive { get; private set; } = Color.white;
    public static Color ColorToolTipActive { get; private set; } = Color.green;
    public static Color ColorChangeTraderUnblocked { get; private set; } = Color.green;
    /// <summary>
    /// Red at alpha 0.5 draws half transparent, letting whatever is beneath it show through.
    /// </summary>
    public static Color ColorChangeTraderBlocked { get; private set; } = new Color(1f, 0f, 0f, 0.5f);
    public static Color ColorChangeTraderSelected { get; private set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
    public static Color ColorChangeTraderImageActiveOn { get; private set; } = Color.white;
    public static Color ColorChangeTraderImageActiveOff { get; private set; } = Color.red;
    public static Color ColorChangeTraderNonInvisible { get; private set; } = Color.white;
    /// <summary>
    /// White at alpha 0 renders fully transparent; it differs from the non-invisible white above
    /// only in alpha.
    /// </summary>
    public static Color ColorChangeTraderInvisible { get; private set; } = new Color(1f, 1f, 1f, 0f);
    public static Color ColorMagicSlotIsOccupied { get; private set; } = Color.white;
    /// <summary>
    /// A value of 0.4 on each channel gives a dim gray, distinct from the plain white of an
    /// occupied slot.
    /// </summary>
    public static Color ColorMagicSlotIsNotOccupied { get; private set; } = new Color(0.4f, 0.4f, 0.4f, 1f);
}
