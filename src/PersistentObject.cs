using System.Collections.Generic;

/// <summary>
/// The player's data: diamonds, steering settings and the best stars of each level
/// </summary>
public class PersistentObject
{
    public int diamonds;
    public int steerType;
    public int steerPosition;
    public float steerSensitivity;
    public Dictionary<int, int> levelStars = new Dictionary<int, int>();
}
