// Stand-in of the Unity engine, written from the callers in src/: Transform and RectTransform, a real hierarchy
// whose world position, rotation and scale are computed through the parents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public partial class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition = Vector3.zero;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;

		internal Transform() {}

		/// <summary>Copies the local pose (and, for RectTransform, the layout values) onto another transform.</summary>
		internal virtual void CopyLocalTo(Transform other)
		{
			other.m_localPosition = m_localPosition;
			other.m_localRotation = m_localRotation;
			other.m_localScale = m_localScale;
		}

		/// <summary>Appends a child without touching its local pose (used while building copies).</summary>
		internal void AttachTo(Transform parent)
		{
			m_parent = parent;
			parent.m_children.Add(this);
		}

		// ---- hierarchy ---------------------------------------------------------------------------------

		public Transform parent { get => m_parent; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount => m_children.Count;

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_parent) return;
			for (Transform t = p; t != null; t = t.m_parent)
				if (t == this) throw new InvalidOperationException("A transform cannot be its own ancestor.");
			bool wasActive = m_gameObject.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			m_parent?.m_children.Remove(this);
			m_parent = (object)p == null || p.m_destroyed ? null : p;
			m_parent?.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = m_parent != null ? m_parent.lossyScale : Vector3.one;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (wasActive != m_gameObject.activeInHierarchy) EngineLoop.OnActiveChanged(m_gameObject);
		}
		static float Div(float a, float b) => b == 0f ? a : a / b;

		public Transform GetChild(int index) => m_children[index];
		/// <summary>
		/// A transform without a parent answers 0 here, and SetSiblingIndex leaves it alone; in
		/// Unity, root objects have an order among the scene's roots, which these read and change.
		/// </summary>
		public int GetSiblingIndex() => m_parent != null ? m_parent.m_children.IndexOf(this) : 0;
		public void SetSiblingIndex(int index)
		{
			if (m_parent == null) return;
			List<Transform> s = m_parent.m_children;
			s.Remove(this);
			s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
		}
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public void DetachChildren() { foreach (Transform c in m_children.ToArray()) c.SetParent(null, true); }
		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.m_parent) if (t == p) return true;
			return false;
		}

		/// <summary>A descendant by name path ("a/b/c"), or null.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.m_children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

		// ---- local and world pose ----------------------------------------------------------------------

		public virtual Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
		public Quaternion localRotation { get => m_localRotation; set => m_localRotation = Quaternion.Normalize(value); }
		public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
		public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => m_localRotation = Quaternion.Euler(value); }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(localPosition, m_localRotation, m_localScale);
				return m_parent != null ? m_parent.localToWorldMatrix * m : m;
			}
		}
		public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

		public Vector3 position
		{
			get => m_parent != null ? m_parent.TransformPoint(localPosition) : localPosition;
			set => localPosition = m_parent != null ? m_parent.InverseTransformPoint(value) : value;
		}
		public Quaternion rotation
		{
			get => m_parent != null ? m_parent.rotation * m_localRotation : m_localRotation;
			set => m_localRotation = Quaternion.Normalize(m_parent != null ? Quaternion.Inverse(m_parent.rotation) * value : value);
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// Here this is the product of the local scales up the chain, component by component, with
		/// rotations not considered; Unity's value can differ when rotated parents skew the scale.
		/// </summary>
		public Vector3 lossyScale => m_parent != null ? Vector3.Scale(m_parent.lossyScale, m_localScale) : m_localScale;

		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

		public void SetPositionAndRotation(Vector3 position, Quaternion rotation) { this.position = position; this.rotation = rotation; }

		public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
		public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
		public Vector3 TransformVector(Vector3 v) => localToWorldMatrix.MultiplyVector(v);
		public Vector3 InverseTransformVector(Vector3 v) => worldToLocalMatrix.MultiplyVector(v);

		public void Translate(Vector3 translation) => Translate(translation, Space.Self);
		public void Translate(Vector3 translation, Space relativeTo) =>
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = m_localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis(angle, relativeTo == Space.Self ? TransformDirection(axis) : axis);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}

	/// <summary>
	/// The transform of a UI element: its local position follows from anchors, pivot, anchoredPosition and the
	/// parent's rect, as in Unity (a parent that is not a RectTransform counts as a zero-sized rect).
	/// </summary>
	public partial class RectTransform : Transform
	{
		internal Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);
		internal Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);
		internal Vector2 m_anchoredPosition = Vector2.zero;
		internal Vector2 m_sizeDelta = new Vector2(100f, 100f);
		internal Vector2 m_pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform() {}

		internal override void CopyLocalTo(Transform other)
		{
			base.CopyLocalTo(other);
			if (other is RectTransform r)
			{
				r.m_anchorMin = m_anchorMin;
				r.m_anchorMax = m_anchorMax;
				r.m_anchoredPosition = m_anchoredPosition;
				r.m_sizeDelta = m_sizeDelta;
				r.m_pivot = m_pivot;
			}
		}

		public Vector2 anchorMin { get => m_anchorMin; set => m_anchorMin = value; }
		public Vector2 anchorMax { get => m_anchorMax; set => m_anchorMax = value; }
		public Vector2 anchoredPosition { get => m_anchoredPosition; set => m_anchoredPosition = value; }
		public Vector2 sizeDelta { get => m_sizeDelta; set => m_sizeDelta = value; }
		public Vector2 pivot { get => m_pivot; set => m_pivot = value; }
		public Vector3 anchoredPosition3D
		{
			get => new Vector3(m_anchoredPosition.x, m_anchoredPosition.y, m_localPosition.z);
			set { m_anchoredPosition = new Vector2(value.x, value.y); m_localPosition.z = value.z; }
		}

		public Vector2 offsetMin
		{
			get => m_anchoredPosition - Vector2.Scale(m_sizeDelta, m_pivot);
			set
			{
				Vector2 offset = value - offsetMin;
				m_sizeDelta -= offset;
				m_anchoredPosition += Vector2.Scale(offset, Vector2.one - m_pivot);
			}
		}
		public Vector2 offsetMax
		{
			get => m_anchoredPosition + Vector2.Scale(m_sizeDelta, Vector2.one - m_pivot);
			set
			{
				Vector2 offset = value - offsetMax;
				m_sizeDelta += offset;
				m_anchoredPosition += Vector2.Scale(offset, m_pivot);
			}
		}

		Rect parentRect => m_parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);

		/// <summary>The rect in local space: its size from the anchors in the parent rect plus sizeDelta, placed by the pivot.</summary>
		public Rect rect
		{
			get
			{
				Vector2 size = Vector2.Scale(parentRect.size, m_anchorMax - m_anchorMin) + m_sizeDelta;
				return new Rect(-m_pivot.x * size.x, -m_pivot.y * size.y, size.x, size.y);
			}
		}

		public override Vector3 localPosition
		{
			get
			{
				Rect pr = parentRect;
				Vector2 anchor = m_anchorMin + Vector2.Scale(m_anchorMax - m_anchorMin, m_pivot);
				Vector2 p = pr.position + Vector2.Scale(pr.size, anchor) + m_anchoredPosition;
				return new Vector3(p.x, p.y, m_localPosition.z);
			}
			set
			{
				Vector2 offset = new Vector2(value.x, value.y) - (Vector2)localPosition;
				m_anchoredPosition += offset;
				m_localPosition.z = value.z;
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			int i = (int)axis;
			Vector2 sd = m_sizeDelta;
			sd[i] = size - parentRect.size[i] * (m_anchorMax[i] - m_anchorMin[i]);
			m_sizeDelta = sd;
		}

		/// <summary>The four corners (bottom-left, top-left, top-right, bottom-right) in local space.</summary>
		public void GetLocalCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
			fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
			fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
			fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
		}
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			GetLocalCorners(fourCornersArray);
			Matrix4x4 m = localToWorldMatrix;
			for (int i = 0; i < 4; i++) fourCornersArray[i] = m.MultiplyPoint3x4(fourCornersArray[i]);
		}

		public enum Axis { Horizontal = 0, Vertical = 1 }
	}
}
