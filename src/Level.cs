/*
 * Tracks level progression, keeping level and experience on the static PlayerCharacter and reading
 * per-level thresholds from a fixed table. AddExp adds ExpUpgrade, then levels up as long as the
 * surplus covers the current threshold. It raises OnLevelChanged for each level gained and
 * OnExperienceChanged once at the end.
 */
using System;

public class Level
{
    public event EventHandler OnExperienceChanged;
    public event EventHandler OnLevelChanged;

    /// <summary>
    /// Indexed by the current level: level 0 needs 50 exp to reach level 1.
    /// </summary>
    private static readonly int[] expPerLevel = new int[] { 50, 120, 200, 250, 300, 350, 500, 600, 800, 1000 };

    public void AddExp()
    {
        bool isMaxLevel = IsMaxLevel();
        if (!isMaxLevel)
        {
            PlayerCharacter.Exp += PlayerCharacter.ExpUpgrade;
            // Example: level 0, Exp 30, ExpUpgrade 150 gives Exp 180; 180 ≥ 50 leaves 130 at level
            // 1; 130 ≥ 120 leaves 10 at level 2; 10 < 200 stops.
            while (!isMaxLevel && PlayerCharacter.Exp >= GetExpToNextLevel(PlayerCharacter.Level))
            {
                PlayerCharacter.Exp -= GetExpToNextLevel(PlayerCharacter.Level);
                PlayerCharacter.Level++;
                isMaxLevel = IsMaxLevel();
                if (OnLevelChanged != null)
                {
                    OnLevelChanged(this, EventArgs.Empty);

                }
            }
            if (OnExperienceChanged != null)
            {
                OnExperienceChanged(this, EventArgs.Empty);
            }
        }
    }

    public int GetLevel()
    {
        return PlayerCharacter.Level;
    }

    public int GetExp()
    {
        return PlayerCharacter.Exp;
    }

    public bool IsMaxLevel()
    {
        return IsMaxLevel(PlayerCharacter.Level);
    }

    public bool IsMaxLevel(int level)
    {
        // The last index, 9, counts as the maximum, and AddExp does nothing once it is reached.
        return level == expPerLevel.Length - 1;
    }

    public int GetExpToNextLevel(int level)
    {
        if (level < expPerLevel.Length)
        {
            return expPerLevel[level];
        }
        else
        {
            // Levels past the table fall back to a threshold of 100.
            return 100;
        }
    }

    public float GetExpNormalize()
    {
        if (IsMaxLevel())
        {
            return 1f;
        }
        else
        {
            // Fraction of the current threshold filled, e.g. 60 exp at level 1 gives 60 / 120 =
            // 0.5.
            return (float)PlayerCharacter.Exp / GetExpToNextLevel(PlayerCharacter.Level);
        }
    }
}
