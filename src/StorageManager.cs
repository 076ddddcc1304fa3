/*
 * Adds character-unlock helpers over StorageManagerBase's data: unlocking adds a name only once
 * but bumps the counter on every call, and an inspector button adds a million diamonds.
 */
using LorvaTor;
using Sirenix.OdinInspector;
using UnityEngine;

public class StorageManager : StorageManagerBase
{
    public void UnLockCharacter(string i_CharacterName)
    {
        if (!StorageData.UnlockedCharactersList.Contains(i_CharacterName))
        {
            StorageData.UnlockedCharactersList.Add(i_CharacterName);
        }

        StorageData.UnlockedCharactersCounter++;
    }

    public bool IsCharacterUnLocked(string i_CharacterName)
    {
        return StorageData.UnlockedCharactersList.Contains(i_CharacterName);
    }

    [Button]
    public void UnlimitedDiamonds()
    {
        StorageData.Diamonds += 1000000;
    }
}
