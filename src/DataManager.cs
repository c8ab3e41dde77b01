using System;

/// <summary>
/// Holds the player's progress and settings in memory
/// </summary>
public class DataManager : CustomUnitySingletonPersistent<DataManager>
{
    public int maxHealth;
    //Index of the level being played
    public int currentLevelNormal;
    public PersistentObject persistentObject = new PersistentObject();

    /// <summary>
    /// Keeps the best stars of the current level
    /// </summary>
    public void levelComplete(int stars)
    {
        int best;
        persistentObject.levelStars.TryGetValue(currentLevelNormal, out best);
        persistentObject.levelStars[currentLevelNormal] = Math.Max(best, stars);
    }

    /// <summary>
    /// Moves to the next level, staying on the last
    /// </summary>
    public void setNextLevel()
    {
        currentLevelNormal = Math.Min(currentLevelNormal + 1, LevelContainer.Instance.levels.Length - 1);
    }

    /// <summary>
    /// Forgets the stars and goes back to the first level; diamonds and settings stay
    /// </summary>
    public void resetProgress()
    {
        persistentObject.levelStars.Clear();
        currentLevelNormal = 0;
    }
}
