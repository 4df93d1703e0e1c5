// Stands in for the engine's Instantiate: a deep copy of an object tree. Each component gets
// the serialized fields of its original (public ones and [SerializeField] ones); a reference
// to an object or component inside the copied tree points at its copy, other references are
// kept, lists, arrays and serializable classes are copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	static class Cloner
	{
		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject;
			if (source == null)
				source = ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			}
			Player.AddRoot(copy);
			Player.Refresh(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.mAsset = false;
			copy.mActiveSelf = source.mActiveSelf;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			// Only local position and scale are copied, so the copy does not get the original's
			// rotation in this stub. Unity's Instantiate copies the rotation as well.
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null)
			{
				parent.mChildren.Add(copy.transform);
				copy.transform.mParent = parent;
			}
			foreach (Component c in source.mComponents)
			{
				if (c is Transform || c.mDestroyed)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)))
				return false;
			Type type = f.FieldType;
			if (type.IsGenericType && type.GetGenericTypeDefinition() != typeof(List<>) || typeof(Delegate).IsAssignableFrom(type))
				return false;
			// The engine does not serialize arrays of more than one dimension.
			if (type.IsArray && type.GetArrayRank() > 1)
				return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField));
		}

		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsSerialized(f))
						f.SetValue(copy, CopyValue(f.GetValue(source), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array a = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					a.SetValue(CopyValue(array.GetValue(i), map), i);
				return a;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
					list.Add(CopyValue(item, map));
				return list;
			}
			if (value != null && value.GetType().IsClass && value.GetType().Assembly != typeof(object).Assembly && value.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = Activator.CreateInstance(value.GetType());
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (IsSerialized(f))
						f.SetValue(copy, CopyValue(f.GetValue(value), map));
				}
				return copy;
			}
			return value;
		}
	}
}
