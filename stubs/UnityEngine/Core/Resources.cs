// Stand-in for Unity's UnityEngine.Resources (not Unity's code): Load reads <dataPath>/Resources/<path>.json into the saved fields of a new object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>Reads and writes the fields Unity saves (public and [SerializeField]), not properties.</summary>
		private class SavedFieldsResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType) => new List<MemberInfo>(Cloner.SerializedFields(objectType));

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				property.Readable = property.Writable = true;
				return property;
			}
		}

		private static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
		{
			ContractResolver = new SavedFieldsResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace
		};

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(Application.dataPath, "Resources", path + ".json");
			if (!File.Exists(file))
				return null;
			// Each call builds a new object, so two loads of one path give different instances;
			// Unity returns the same loaded asset.
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
			JsonConvert.PopulateObject(File.ReadAllText(file), asset, s_Settings);
			asset.name = Path.GetFileName(path);
			(asset as ScriptableObject)?.Wake();
			return asset;
		}
	}
}
