/*
 * Holds a level name as text. The int constructor stores the number's string form, so 3 becomes
 * "3".
 */
using LorvaTor;
using Sirenix.OdinInspector;
using UnityEngine;

public class LevelData
{
    public string Name;

    public LevelData(string i_LevelName)
    {
        Name = i_LevelName;
    }

    public LevelData(int i_LevelName)
    {
        Name = i_LevelName.ToString();
    }
}
