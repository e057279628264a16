using System;

/// <summary>
/// Stands between Level and the views: reports that Level's level, experience and bar fraction,
/// and raises its own events when Level raises them.
/// </summary>
public class LevelAnimation
{
    public event EventHandler OnExperienceChanged;
    public event EventHandler OnLevelChanged;

    private readonly Level level;

    public LevelAnimation(Level level)
    {
        this.level = level;
        level.OnExperienceChanged += (sender, e) => OnExperienceChanged?.Invoke(this, e);
        level.OnLevelChanged += (sender, e) => OnLevelChanged?.Invoke(this, e);
    }

    public int GetLevel()
    {
        return level.GetLevel();
    }

    public int GetExp()
    {
        return level.GetExp();
    }

    public float GetExpNormalize()
    {
        return level.GetExpNormalize();
    }
}
