using System;
using System.Collections.Generic;
using UnityEngine;

namespace ColorTwist {
	/// <summary>
	/// Character models by name. _GameManager.SetCharacter falls back to CharacterDefault's model
	/// for a name it does not hold.
	/// </summary>
	public class CharactersDictionary : ScriptableObject {
		[Serializable]
		public class Character {
			public GameObject CharacterModel;
		}

		public Dictionary<string, GameObject> Dict = new Dictionary<string, GameObject>();
		public Character CharacterDefault;
	}
}
