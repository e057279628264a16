/*
 * Holds the player's state in static fields shared across the game: position, name, defeated
 * enemies, combat stats, health, mana, level progress, an animation flag and money. Level reads
 * and writes Level and Exp here. LevelView uses ExpUpgrade and the exp animation flag to pass a
 * click to its next Update. Stat setters clamp negatives to zero, while maximums, level, exp and
 * money have no checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Abstract with only static members, so all access goes through the type itself.
/// </summary>
public abstract class PlayerCharacter
{
    private static Vector3 positionPlayer;

    private static string name = "Джек";
    private static List<string> enemyDefeated = new List<string>();

    private static float attack = 0f;
    private static float defense = 0f;
    private static float health = 100;
    private static float healthMax = 100;

    private static int mana = 0;
    private static int manaMax = 10;

    private static float speed = 0f;
    private static float intellect = 0f;
    private static float lucky = 0f;
    private static float ratio = 1.00f;

    /// <summary>
    /// Zero-based; Level treats index 9 of its table as the maximum.
    /// </summary>
    private static int level = 0;
    private static int exp = 0;
    /// <summary>
    /// Amount the next AddExp adds; set by LevelView.ClickButtonExp.
    /// </summary>
    private static int expUpgrade = 0;
    /// <summary>
    /// Set by a click and cleared by LevelView.Update when it handles it.
    /// </summary>
    private static bool expAnimation = false;

    private static int money = 0;

    /// <summary>
    /// The list object itself is exposed, so callers can change its contents or replace it.
    /// </summary>
    public static List<string> EnemyDefeated { get => enemyDefeated; set => enemyDefeated = value; }
    public static Vector3 PositionPlayer { get => positionPlayer; set => positionPlayer = value; }
    public static string Name { get => name; }
    public static float Attack
    {
        get => attack; set
        {
            attack = value;
            if (attack < 0)
            {
                attack = 0;
            }
        }
    }
    public static float Defense
    {
        get => defense; set
        {
            defense = value;
            if (defense < 0)
            {
                defense = 0;
            }
        }
    }
    /// <summary>
    /// Only the lower bound is enforced; capping at HealthMax is left to callers such as MagicUse.
    /// </summary>
    public static float Health
    {
        get => health; set
        {
            health = value;
            if (health < 0)
            {
                health = 0;
            }
        }
    }
    public static float HealthMax { get => healthMax; set => healthMax = value; }
    /// <summary>
    /// Clamped at 0 but not checked against ManaMax.
    /// </summary>
    public static int Mana
    {
        get => mana; set
        {
            mana = value;
            if (mana < 0)
            {
                mana = 0;
            }
        }
    }
    public static int ManaMax { get => manaMax; set => manaMax = value; }
    public static float Speed
    {
        get => speed; set
        {
            speed = value;
            if (speed < 0)
            {
                speed = 0;
            }
        }
    }
    public static float Intellect
    {
        get => intellect; set
        {
            intellect = value;
            if (intellect < 0)
            {
                intellect = 0;
            }
        }
    }
    public static float Lucky
    {
        get => lucky; set
        {
            lucky = value;
            if (lucky < 0)
            {
                lucky = 0;
            }
        }
    }
    public static float Ratio
    {
        get => ratio; set
        {
            // Rounded to two decimals on every write, e.g. 1.236 becomes 1.24.
            ratio = (float)Math.Round(value, 2);
        }
    }
    public static int Level { get => level; set => level = value; }
    public static int Exp { get => exp; set => exp = value; }
    public static int ExpUpgrade { get => expUpgrade; set => expUpgrade = value; }

    public static bool GetExpAnimation()
    {
        return expAnimation;
    }
    public static void SetExpAnimation(bool expAnimations)
    {
        expAnimation = expAnimations;
    }
    public static int Money { get => money; set => money = value; }
}
