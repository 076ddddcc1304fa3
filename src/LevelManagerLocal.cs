/*
 * Odin global config asset loaded from Resources/LocalManagers. It holds the list of level objects
 * and a read-only Score field that is drawn first in the inspector.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;
using LorvaTor;

[GlobalConfig("Resources/LocalManagers", UseAsset = true)]
[CreateAssetMenu(menuName = "LocalManagers/LevelManagerLocal")]
[HideReferenceObjectPicker, HideMonoScript]
public class LevelManagerLocal : GlobalConfig<LevelManagerLocal>
{
	[ReadOnly, PropertyOrder(-10)]
	public float Score;

	[Header("Levels")]
	public List<Level> Levels = new List<Level>();
}
