// Stand-in for Unity's Instantiate copy (not Unity's code): the whole hierarchy with new components whose serialized fields are copied; references into the copied hierarchy point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		private const BindingFlags k_Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly object s_Skip = new object();

		/// <summary>
		/// Fields Unity saves: public ones and [SerializeField] ones (and Odin's [OdinSerialize]), not
		/// static, readonly or [NonSerialized].
		/// </summary>
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized)
				return false;
			if (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
				return true;
			foreach (CustomAttributeData a in f.CustomAttributes)
				if (a.AttributeType.Name == "OdinSerializeAttribute")
					return true;
			return false;
		}

		/// <summary>Each level of the type's saved fields, stopping at the engine's own object classes.</summary>
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Transform); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(k_Fields))
					if (engine || IsSerialized(f))
						yield return f;
			}
		}

		/// <summary>The engine's stand-in classes keep all their state as serialized, as Unity's native parts do.</summary>
		private static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (original is ScriptableObject so)
			{
				ScriptableObject soCopy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
				map[so] = soCopy;
				CopyFields(so, soCopy, map);
				soCopy.name = so.name + "(Clone)";
				soCopy.Wake();
				return soCopy;
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject root = CreateTree(source, map);
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component c)
					CopyFields(c, pair.Value, map);
			root.name = source.name + "(Clone)";
			Transform t = root.m_Transform;
			if (position.HasValue)
			{
				t.position = position.Value;
				t.rotation = rotation.Value;
			}
			else
			{
				t.position = source.m_Transform.position;
				t.rotation = source.m_Transform.rotation;
			}
			root.m_ActiveSelf = source.m_ActiveSelf;
			if (root.activeInHierarchy)
				EngineLoop.Refresh(root);
			return (Object)map[original];
		}

		/// <summary>New objects and components for the source and its children, all asleep; the root is inactive until placed.</summary>
		private static GameObject CreateTree(GameObject source, Dictionary<object, object> map)
		{
			Transform st = source.m_Transform;
			GameObject go = new GameObject(source.name, false, st.GetType());
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[st] = go.m_Transform;
			go.m_Transform.m_LocalPosition = st.m_LocalPosition;
			go.m_Transform.m_LocalRotation = st.m_LocalRotation;
			go.m_Transform.m_LocalScale = st.m_LocalScale;
			for (int i = 1; i < source.m_Components.Count; i++)
			{
				Component c = source.m_Components[i];
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
				if (c is Behaviour b)
					((Behaviour)copy).m_Enabled = b.m_Enabled;
			}
			foreach (Transform child in st.m_Children)
			{
				GameObject childCopy = CreateTree(child.gameObject, map);
				childCopy.m_Transform.SetParentRaw(go.m_Transform);
				childCopy.m_ActiveSelf = child.gameObject.m_ActiveSelf;
			}
			return go;
		}

		private static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(source.GetType()))
			{
				object value = Copy(f.GetValue(source), map, IsEngineType(f.DeclaringType));
				if (value != s_Skip)
					f.SetValue(target, value);
			}
		}

		/// <summary>
		/// Objects map to their copies (others stay shared); arrays, lists, dictionaries, structs and
		/// serializable classes are copied; other classes are shared by the engine's parts and not saved
		/// for scripts (s_Skip).
		/// </summary>
		private static object Copy(object value, Dictionary<object, object> map, bool keepOther)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
				return value;
			if (value is Object o)
				return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (value is Delegate)
				return keepOther ? value : s_Skip;
			if (map.TryGetValue(value, out object done))
				return done;
			Type type = value.GetType();
			if (value is Array array)
			{
				Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
				map[value] = arrayCopy;
				for (int i = 0; i < array.Length; i++)
					arrayCopy.SetValue(Copy(array.GetValue(i), map, true), i);
				return arrayCopy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				map[value] = list;
				foreach (object item in (IList)value)
					list.Add(Copy(item, map, true));
				return list;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary dict = (IDictionary)Activator.CreateInstance(type);
				map[value] = dict;
				foreach (DictionaryEntry e in (IDictionary)value)
					dict[Copy(e.Key, map, true)] = Copy(e.Value, map, true);
				return dict;
			}
			bool own = type.Assembly != typeof(object).Assembly && !IsEngineType(type);
			if (type.IsValueType ? own : IsEngineType(type) || (own && type.IsSerializable && !(value is Delegate)))
			{
				object copy = type.IsValueType || type.GetConstructor(k_Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) == null
					? RuntimeHelpers.GetUninitializedObject(type) : Activator.CreateInstance(type, true);
				if (!type.IsValueType)
					map[value] = copy;
				CopyFields(value, copy, map);
				return copy;
			}
			return type.IsValueType || keepOther ? value : s_Skip;
		}
	}
}
