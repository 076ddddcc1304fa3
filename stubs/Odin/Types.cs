// Stand-in for Odin's SerializedMonoBehaviour, ValueDropdownList, GlobalConfig and LINQ ForEach (not Odin's code): only what the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sirenix.OdinInspector
{
	/// <summary>Odin's serialization adds nothing here: a plain MonoBehaviour.</summary>
	public class SerializedMonoBehaviour : MonoBehaviour
	{
	}

	/// <summary>The values an inspector dropdown offers.</summary>
	public class ValueDropdownList<T> : List<T>
	{
	}
}

namespace Sirenix.Utilities
{
	public class GlobalConfigAttribute : Attribute
	{
		public GlobalConfigAttribute(string i_AssetPath) { }

		public bool UseAsset { get; set; }
	}

	/// <summary>A settings asset with one shared instance: the Resources asset named after the type, else a new one.</summary>
	public class GlobalConfig<T> : ScriptableObject where T : GlobalConfig<T>, new()
	{
		private static T s_Instance;

		public static T Instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = Resources.Load<T>(typeof(T).Name) ?? CreateInstance<T>();
				}
				return s_Instance;
			}
		}
	}

	public static class LinqExtensions
	{
		public static IEnumerable<T> ForEach<T>(this IEnumerable<T> i_Source, Action<T> i_Action)
		{
			foreach (T item in i_Source)
			{
				i_Action(item);
			}
			return i_Source;
		}
	}
}
