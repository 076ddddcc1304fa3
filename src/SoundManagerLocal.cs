/*
 * Odin global config asset loaded from Resources/LocalManagers. It holds one required UI click
 * clip.
 */
using LorvaTor;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;

[GlobalConfig("Resources/LocalManagers", UseAsset = true)]
[CreateAssetMenu(menuName = "LocalManagers/SoundManagerLocal")]
[HideReferenceObjectPicker, HideMonoScript]
public class SoundManagerLocal : GlobalConfig<SoundManagerLocal>
{
    [Header("Clips")]
    [NotNull]
    public AudioClip UIClickSFX;
}
