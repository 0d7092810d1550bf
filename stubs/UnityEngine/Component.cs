// Engine stand-in: replaces UnityEngine.Component, Behaviour, Transform and RectTransform (hierarchy and placement).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectField;
		public GameObject gameObject => gameObjectField;
		public Transform transform => gameObjectField.transform;
		public override string name { get => gameObjectField.name; set => gameObjectField.name = value; }
		public string tag { get => gameObjectField.tag; set => gameObjectField.tag = value; }
		public T GetComponent<T>() => gameObjectField.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObjectField.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObjectField.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObjectField.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		[SerializeField] bool enabledField = true;
		public bool enabled
		{
			get => enabledField;
			set { if (enabledField == value) return; enabledField = value; if (this is MonoBehaviour m) Host.Sync(m); }
		}
	}

	// world = parent.position + parent.rotation * (parent.lossyScale (x) local)
	public class Transform : Component
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPositionField, localScaleField = Vector3.one;
		Quaternion localRotationField = Quaternion.identity;

		public Vector3 localPosition { get => localPositionField; set => localPositionField = value; }
		public Quaternion localRotation { get => localRotationField; set => localRotationField = value; }
		public Vector3 localScale { get => localScaleField; set => localScaleField = value; }
		public Vector3 position
		{
			get => parentField is null ? localPositionField : parentField.TransformPoint(localPositionField);
			set => localPositionField = parentField is null ? value : parentField.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentField is null ? localRotationField : parentField.rotation * localRotationField;
			set => localRotationField = parentField is null ? value : Quaternion.Inverse(parentField.rotation) * value;
		}
		/// <summary>
		/// The per-axis product of the local scales up the parent chain, ignoring parent rotation;
		/// Unity derives lossyScale from the world matrix, so results differ under a rotated,
		/// non-uniformly scaled parent.
		/// </summary>
		public Vector3 lossyScale => parentField is null ? localScaleField : Vector3.Scale(parentField.lossyScale, localScaleField);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p) => Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);
		static Vector3 Divide(Vector3 a, Vector3 s) => new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotationField = localRotationField * Quaternion.Euler(xAngle, yAngle, zAngle);

		public Transform parent { get => parentField; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (!(t.parentField is null)) t = t.parentField; return t; } }

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			if (ReferenceEquals(newParent, parentField)) return;
			for (Transform t = newParent; !(t is null); t = t.parentField)
				if (ReferenceEquals(t, this)) throw new InvalidOperationException("SetParent: a transform can't become a child of itself");
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			bool wasActive = gameObjectField.activeInHierarchy;
			parentField?.children.Remove(this);
			parentField = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = p; rotation = r;
				localScaleField = newParent is null ? s : Divide(s, newParent.lossyScale);
			}
			if (wasActive != gameObjectField.activeInHierarchy) Host.SyncTree(gameObjectField);
		}

		internal virtual void CopyFrom(Transform s)
		{
			localPositionField = s.localPositionField; localRotationField = s.localRotationField; localScaleField = s.localScaleField;
		}

		// AddComponent<RectTransform> (or a UI component) turns the object's Transform into a RectTransform in place
		internal static RectTransform MakeRect(GameObject g)
		{
			Transform old = g.transform;
			var rt = new RectTransform { gameObjectField = g, parentField = old.parentField };
			rt.CopyFrom(old);
			rt.children.AddRange(old.children);
			foreach (Transform c in rt.children) c.parentField = rt;
			if (!(old.parentField is null)) old.parentField.children[old.parentField.children.IndexOf(old)] = rt;
			g.components[0] = rt;
			old.destroyed = true;
			return rt;
		}
	}

	// no layout here: anchoredPosition is the local position and the rect is sizeDelta around the centre
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
		public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
		internal override void CopyFrom(Transform s)
		{
			base.CopyFrom(s);
			if (s is RectTransform r) sizeDelta = r.sizeDelta;
		}
	}
}
