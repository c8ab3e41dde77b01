using UnityEngine;

/// <summary>
/// Holds the levels in order
/// </summary>
public class LevelContainer : CustomUnitySingleton<LevelContainer>
{
    public LevelClass[] levels;

    /// <summary>
    /// The level at DataManager's currentLevelNormal
    /// </summary>
    public LevelClass currentLevel
    {
        get { return levels[DataManager.Instance.currentLevelNormal]; }
    }

    public void setActiveMap(GameObject map)
    {
        foreach (LevelClass level in levels)
        {
            level.mapObject.SetActive(level.mapObject == map);
        }
    }

    public void setActiveLevel(int index)
    {
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].gameObject.SetActive(i == index);
        }
    }
}
