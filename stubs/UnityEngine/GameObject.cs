// Engine stand-in: replaces UnityEngine.GameObject (components, activation, Find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true, keepOnLoad, isAsset;
		/// <summary>
		/// Any string is accepted as a tag in this stub, while Unity rejects a tag that is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			var t = new Transform();
			t.gameObjectField = this;
			this.components.Add(t);
			Host.objects.Add(this);
			foreach (Type c in components) AddComponent(c);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfField;
		public bool activeInHierarchy
		{
			get { for (Transform t = transform; !(t is null); t = t.parentField) if (!t.gameObjectField.activeSelfField) return false; return true; }
		}
		// a prefab asset (Host.RegisterPrefab / Host.Prefab) and what hangs under it: outside every scene
		internal bool InAsset => transform.root.gameObjectField.isAsset;

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			if (was != activeInHierarchy) Host.SyncTree(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) is null) AddComponent(r.type);
			if (type == typeof(RectTransform)) return transform as RectTransform ?? Transform.MakeRect(this);
			if (typeof(Transform).IsAssignableFrom(type) || type.IsAbstract) throw new ArgumentException("AddComponent: can't add " + type.Name);
			var c = (Component)Activator.CreateInstance(type, true);
			Host.Attach(this, c, true);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		// depth first, self included; inactive objects only with includeInactive
		public T GetComponentInChildren<T>(bool includeInactive = false) { var l = GetComponentsInChildren<T>(includeInactive); return l.Length > 0 ? l[0] : default; }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(transform, l, includeInactive);
			return l.ToArray();
		}
		static void Collect<T>(Transform t, List<T> l, bool includeInactive)
		{
			foreach (Component c in t.gameObjectField.components) if (c is T x) l.Add(x);
			foreach (Transform ch in t.children) if (includeInactive || ch.gameObjectField.activeSelfField) Collect(ch, l, includeInactive);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; !(t is null); t = t.parentField)
				if (t.gameObjectField.activeInHierarchy) foreach (Component c in t.gameObjectField.components) if (c is T x) return x;
			return default;
		}

		// the first active scene object of that name
		public static GameObject Find(string name)
		{
			// Matches the whole name only in this stub, while Unity also reads a name containing
			// '/' as a path through the hierarchy.
			foreach (GameObject g in Host.objects) if (!g.destroyed && g.name == name && g.activeInHierarchy && !g.InAsset) return g;
			return null;
		}

		// every script of this active object and its active children having the method (any access modifier)
		public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Host.Send(this, methodName) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
	}
}
