/*
 * Persistent player data: score, attempts, achievement values, the selected character, character
 * unlocks and tutorial flags. Every property writes through SetValue from StorageDataBase, passing
 * its backing field by reference. OdinSerialize and ShowInInspector put each property, not its
 * backing field, under Odin's serializer and inspector.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using LorvaTor;
using Sirenix.Serialization;
using UnityEngine;

[Serializable]
public class StorageData : StorageDataBase
{
    private int m_Score;
    [SerializeField, OdinSerialize, ShowInInspector]
    public int Score
    {
        get => m_Score;
        // Each setter hands its backing field to SetValue by reference, so all writes go through
        // the base class.
        set => SetValue(ref m_Score, value);
    }
    
    private int m_Attempts;
    [SerializeField, OdinSerialize, ShowInInspector]
    public int Attempts
    {
        get => m_Attempts;
        set => SetValue(ref m_Attempts, value);
    }
    
    /// <summary>
    /// The achievement values are stored as ints, not bools, and each one is set independently of
    /// Score.
    /// </summary>
    private int m_Achievement10Points;
    [SerializeField, OdinSerialize, ShowInInspector]
    public int Achievement10Points
    {
        get => m_Achievement10Points;
        set => SetValue(ref m_Achievement10Points, value);
    }
    
    private int m_Achievement25Points;
    [SerializeField, OdinSerialize, ShowInInspector]
    public int Achievement25Points
    {
        get => m_Achievement25Points;
        set => SetValue(ref m_Achievement25Points, value);
    }

    private int m_Achievement50Points;
    [SerializeField, OdinSerialize, ShowInInspector]
    public int Achievement50Points
    {
        get => m_Achievement50Points;
        set => SetValue(ref m_Achievement50Points, value);
    }

    private int m_Achievement100Points;
    [SerializeField, OdinSerialize, ShowInInspector]
    public int Achievement100Points
    {
        get => m_Achievement100Points;
        set => SetValue(ref m_Achievement100Points, value);
    }
    
    private int m_AchievementRunnerUnlocked;
    [SerializeField, OdinSerialize, ShowInInspector]
    public int AchievementRunnerUnlocked
    {
        get => m_AchievementRunnerUnlocked;
        set => SetValue(ref m_AchievementRunnerUnlocked, value);
    }

    private int m_Achievement50Games;
    [SerializeField, OdinSerialize, ShowInInspector]
    public int Achievement50Games
    {
        get => m_Achievement50Games;
        set => SetValue(ref m_Achievement50Games, value);
    }

    private int m_Achievement100Games;
    [SerializeField, OdinSerialize, ShowInInspector]
    public int Achievement100Games
    {
        get => m_Achievement100Games;
        set => SetValue(ref m_Achievement100Games, value);
    }
    
    private int m_Achievement500Games;
    [SerializeField, OdinSerialize, ShowInInspector]
    public int Achievement500Games
    {
        get => m_Achievement500Games;
        set => SetValue(ref m_Achievement500Games, value);
    }

    private int m_Achievement200Points;
    [SerializeField, OdinSerialize, ShowInInspector]
    public int Achievement200Points
    {
        get => m_Achievement200Points;
        set => SetValue(ref m_Achievement200Points, value);
    }
    
    private int m_Achievement500Points;
    [SerializeField, OdinSerialize, ShowInInspector]
    public int Achievement500Points
    {
        get => m_Achievement500Points;
        set => SetValue(ref m_Achievement500Points, value);
    }
    
    /// <summary>
    /// Fresh data starts with this character selected even though UnlockedCharactersList starts
    /// empty, so IsCharacterUnLocked returns false for it until it is unlocked.
    /// </summary>
    private string m_SelectedCharacter= "Adventurer Male 01";
    [SerializeField, OdinSerialize, ShowInInspector]
    public string SelectedCharacter
    {
        get => m_SelectedCharacter;
        set => SetValue(ref m_SelectedCharacter, value);
    }
    
    /// <summary>
    /// This counter is kept apart from the list: StorageManager.UnLockCharacter increments it even
    /// for a name already in the list, so it can exceed the list's length.
    /// </summary>
    private int m_UnlockedCharactersCounter;
    [SerializeField, OdinSerialize, ShowInInspector]
    public int UnlockedCharactersCounter
    {
        get => m_UnlockedCharactersCounter;
        set => SetValue(ref m_UnlockedCharactersCounter, value);
    }

    /// <summary>
    /// Both tutorial flags default to false on fresh data.
    /// </summary>
    private bool m_IsColorCubeTutorialActivated;
    [SerializeField, OdinSerialize, ShowInInspector]
    public bool IsColorCubeTutorialActivated
    {
        get => m_IsColorCubeTutorialActivated;
        set => SetValue(ref m_IsColorCubeTutorialActivated, value);
    }
    
    private bool m_IsPowerUpCubeTutorialActivated;
    [SerializeField, OdinSerialize, ShowInInspector]
    public bool IsPowerUpCubeTutorialActivated
    {
        get => m_IsPowerUpCubeTutorialActivated;
        set => SetValue(ref m_IsPowerUpCubeTutorialActivated, value);
    }
    
    /// <summary>
    /// The list starts empty rather than null, so Contains and Add work on fresh data. Adding to it
    /// in place does not pass through the setter, so SetValue runs only when the whole list is
    /// replaced.
    /// </summary>
    private List<string> m_UnlockedCharactersList = new List<string>();
    [SerializeField, OdinSerialize, ShowInInspector]
    public List<string> UnlockedCharactersList
    {
        get => m_UnlockedCharactersList;
        set => SetValue(ref m_UnlockedCharactersList, value);
    }
}
