// Engine stand-in: replaces UnityEngine.Object (identity and "destroyed equals null", Destroy, DontDestroyOnLoad,
// Instantiate as a deep clone of a GameObject hierarchy with its serialized fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value ?? ""; }
		public override string ToString() => name + " (" + GetType().FullName + ")";

		static bool Dead(Object o) => o is null || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

		// takes effect at the end of the frame (or t seconds of scaled time later)
		public static void Destroy(Object obj, float t = 0f)
		{
			if (!(obj is null)) Host.pendingDestroy.Add((obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (!(go is null)) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) => Clone(original, null, null, null);
		public static Object Instantiate(Object original, Transform parent) => Clone(original, null, null, parent);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation, null);
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, null, null, parent);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation, null);

		// The clone's Awake/OnEnable run once the whole clone is built and its fields are set.
		static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			// Only a GameObject or a Component can be cloned here. Any other Object, such as a
			// TextAsset, throws this ArgumentException, while Unity's Instantiate copies any
			// Object.
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (Dead(src)) throw new ArgumentException("Instantiate: the object to clone is null or destroyed");
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			Host.deferDepth++;
			try
			{
				GameObject root = CloneTree(src, null, map);
				root.name = src.name + "(Clone)";
				foreach (var pair in map)
					if (pair.Key is Component c && !(c is Transform)) Serialized.Copy(c, pair.Value, map);
				Transform t = root.transform;
				if (parent != null) t.SetParent(parent, false);
				if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
				else if (parent is null) { t.localPosition = src.transform.position; t.localRotation = src.transform.rotation; }
			}
			finally { Host.EndDefer(); }
			return map[original];
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
			g.activeSelfField = s.activeSelfField;
			if (s.transform is RectTransform) g.AddComponent<RectTransform>();
			Transform st = s.transform, t = g.transform;
			t.CopyFrom(st);
			if (parent != null) { t.parentField = parent; parent.children.Add(t); }
			map[s] = g; map[st] = t;
			for (int i = 1; i < s.components.Count; i++)
			{
				Component c = (Component)Activator.CreateInstance(s.components[i].GetType(), true);
				Host.Attach(g, c, false);
				map[s.components[i]] = c;
			}
			foreach (Transform child in st.children.ToArray()) CloneTree(child.gameObject, t, map);
			return g;
		}
	}

	// Unity's serialization rules, for Instantiate (copy) and AddComponent (no null arrays/lists/strings/[Serializable] objects)
	static class Serialized
	{
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] Fields(Type type)
		{
			lock (cache)
			{
				if (cache.TryGetValue(type, out var fs)) return fs;
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsDefined(typeof(SerializeField)) || f.IsPublic && TypeOk(f.FieldType)))
							list.Add(f);
				return cache[type] = list.ToArray();
			}
		}

		static bool TypeOk(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && TypeOk(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return TypeOk(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || PlainSerializable(t);
		}

		// a [Serializable] class or struct of the game or the stand-ins (not a framework collection or delegate)
		static bool PlainSerializable(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType
			&& !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly || t.IsValueType && t.Namespace == "UnityEngine";

		static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
			? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

		internal static void Copy(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Value(f.GetValue(src), map, depth));
			Fill(dst, depth);
		}

		static object Value(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object c) ? c : o;
				case string _: return v;
				case Array a:
					Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map, depth), i);
					return r;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in l) nl.Add(Value(e, map, depth));
					return nl;
			}
			Type t = v.GetType();
			if (t.IsValueType || !PlainSerializable(t) || depth >= 10) return v;
			object copy = New(t);
			Copy(v, copy, map, depth + 1);
			return copy;
		}

		// what a loaded scene never leaves null: serialized strings, arrays, lists and [Serializable] objects
		internal static void Fill(object target, int depth = 0)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(target);
				if (v == null)
				{
					if (t == typeof(string)) v = "";
					else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
					else if (!t.IsValueType && PlainSerializable(t) && depth < 10) v = New(t);
					else continue;
					f.SetValue(target, v);
				}
				if (!t.IsValueType && !(v is Object) && PlainSerializable(t) && depth < 10) Fill(v, depth + 1);
			}
		}
	}
}
