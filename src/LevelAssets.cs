/*
 * Editor-created asset listing levels, looked up by level number.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "New LevelAsset", menuName = "Level/New LevelAsset")]
public class LevelAssets : ScriptableObject
{
    public List<Level> levels = new List<Level>();

    /// <summary>
    /// Searches linearly and returns the first Level whose levelNum matches, or null when none
    /// does.
    /// </summary>
    public Level CurrentLevel(int levelNum)
    {
        for (int i = 0; i < levels.Count; i++)
        {
            if (levels[i].levelNum == levelNum)
            {
                return levels[i];
            }
        }
        return null;
    }
}
