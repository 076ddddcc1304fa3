// Stand-in for Easy Save's ES3File (not Easy Save's code): a cached key/value file under Application.persistentDataPath, kept as JSON through Newtonsoft.Json; Sync writes it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;

public class ES3File
{
	/// <summary>Saves every instance field (public and private, base classes too), not properties; delegates and [NonSerialized] fields are left out.</summary>
	private class FieldsResolver : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers(Type i_Type)
		{
			List<MemberInfo> fields = new List<MemberInfo>();
			for (Type type = i_Type; type != null && type != typeof(object); type = type.BaseType)
			{
				fields.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(field => !field.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(field.FieldType)));
			}
			return fields;
		}

		protected override JsonProperty CreateProperty(MemberInfo i_Member, MemberSerialization i_MemberSerialization)
		{
			JsonProperty property = base.CreateProperty(i_Member, i_MemberSerialization);
			property.PropertyName = i_Member.DeclaringType.Name + "." + i_Member.Name;
			property.Readable = property.Writable = true;
			return property;
		}
	}

	private static readonly JsonSerializer s_Serializer = JsonSerializer.Create(new JsonSerializerSettings
	{
		ContractResolver = new FieldsResolver(),
		ObjectCreationHandling = ObjectCreationHandling.Replace
	});

	private readonly string m_Path;
	private readonly JObject m_Data = new JObject();

	public ES3File(string i_FileName)
	{
		m_Path = Path.Combine(Application.persistentDataPath, i_FileName);
		if (File.Exists(m_Path))
		{
			// Strings stay strings (no date guessing); Load converts each value to the type asked for.
			m_Data = JObject.Load(new JsonTextReader(new StringReader(File.ReadAllText(m_Path))) { DateParseHandling = DateParseHandling.None });
		}
	}

	public void Save<T>(string i_Key, T i_Value)
	{
		m_Data[i_Key] = i_Value == null ? JValue.CreateNull() : JToken.FromObject(i_Value, s_Serializer);
	}

	public T Load<T>(string i_Key, T i_DefaultValue)
	{
		return m_Data.TryGetValue(i_Key, out JToken token) ? token.ToObject<T>(s_Serializer) : i_DefaultValue;
	}

	public void Sync()
	{
		File.WriteAllText(m_Path, m_Data.ToString());
	}
}
