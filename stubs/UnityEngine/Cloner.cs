// Plain stand-in for the Unity engine: Instantiate (hierarchy clone with serialized field copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly object Skip = new object();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Anything that is neither a GameObject nor a Component gets a shallow copy of all its
			// fields in this stub, unlike Unity, which clones such an object through
			// serialization.
			if (source == null) return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject clone = CloneTree(source, map, made);
			clone.objectName = source.name + "(Clone)";
			Func<object, object> remap = v => v is Object o && map.ContainsKey(o) ? map[o] : v;
			foreach (var pair in map)
				if (pair.Key is Component c) c.CopyTo((Component)pair.Value, remap);
			if (position.HasValue) { clone.transform.localPos = position.Value; clone.transform.localRot = rotation.Value; }
			foreach (GameObject go in made) World.Register(go);
			foreach (GameObject go in made) if (go.activeSelf && !go.destroyed) World.Activate(go);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(source.name, false) { layer = source.layer, tag = source.tag };
			go.activeSelf = source.activeSelf;
			made.Add(go);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map, made).transform.SetParent(go.transform);
			return go;
		}

		internal static void CopyField(FieldInfo f, object from, object to, Func<object, object> remap)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return;
			object v = Copy(f.GetValue(from), remap);
			if (v != Skip) f.SetValue(to, v);
		}

		// Unity's serialization rules: engine objects by reference, plain values as they are,
		// arrays, lists and [Serializable] classes deep; anything else is not serialized.
		static object Copy(object v, Func<object, object> remap)
		{
			if (v == null) return null;
			if (v is Object) return remap(v);
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e = Copy(a.GetValue(i), remap); copy.SetValue(e == Skip ? null : e, i); }
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { object c = Copy(e, remap); copy.Add(c == Skip ? null : c); }
				return copy;
			}
			if (!IsSerializableClass(t)) return Skip;
			object n = NewInstance(t);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public)) CopyField(f, v, n, remap);
			return n;
		}

		internal static object NewInstance(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
		}
	}
}
