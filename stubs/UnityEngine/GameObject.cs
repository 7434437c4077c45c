// Stand-in of the Unity engine, written from the callers in src/: GameObject with its components and a real
// hierarchy (through its Transform), SetActive, GetComponent/AddComponent and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class GameObject : Object
	{
		/// <summary>Every live GameObject, in creation order (for Find and FindObjectsOfType).</summary>
		internal static readonly List<GameObject> s_all = new List<GameObject>();

		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		Transform m_transform;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) : this(name, false) {}
		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type t in components)
				if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		internal GameObject(string name, bool rectTransform)
		{
			this.name = name;
			m_transform = rectTransform ? new RectTransform() : new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			s_all.Add(this);
		}

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted as a tag here, with no list of defined tags, while Unity throws
		/// when a tag that is not defined is assigned.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool isStatic { get; set; }

		public bool activeSelf => m_activeSelf;
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_gameObject.m_activeSelf) return false;
				return !m_destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (was != activeInHierarchy) EngineLoop.OnActiveChanged(this);
		}

		public bool CompareTag(string tag) => this.tag == tag;

		// ---- components --------------------------------------------------------------------------------

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(RectTransform) || componentType == typeof(Transform))
			{
				if (componentType == typeof(RectTransform) && !(m_transform is RectTransform)) ReplaceTransform(new RectTransform());
				return m_transform;
			}
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			m_components.Add(c);
			EngineLoop.OnComponentAdded(c);
			return c;
		}

		void ReplaceTransform(Transform replacement)
		{
			Transform old = m_transform;
			replacement.m_gameObject = this;
			old.CopyLocalTo(replacement);
			replacement.m_parent = old.m_parent;
			if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = replacement;
			replacement.m_children.AddRange(old.m_children);
			foreach (Transform child in old.m_children) child.m_parent = replacement;
			old.m_children.Clear();
			old.m_parent = null;
			old.m_destroyed = true;
			m_components[m_components.IndexOf(old)] = replacement;
			m_transform = replacement;
			replacement.localPosition = old.m_localPosition;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }

		public T[] GetComponents<T>() { var l = new List<T>(); GetComponents(l); return l.ToArray(); }
		public Component[] GetComponents(Type type)
		{
			var l = new List<Component>();
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) l.Add(c);
			return l.ToArray();
		}
		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in m_components)
				if (!c.m_destroyed && c is T t) results.Add(t);
		}

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			CollectInChildren(this, includeInactive, l, true);
			return l.Count > 0 ? l[0] : default(T);
		}
		public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (Component c in GetComponentsInChildren<Component>(includeInactive))
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); CollectInChildren(this, includeInactive, l, false); return l.ToArray(); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); CollectInChildren(this, includeInactive, result, false); }
		public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result, bool firstOnly)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_components)
				if (!c.m_destroyed && c is T t)
				{
					result.Add(t);
					if (firstOnly) return;
				}
			foreach (Transform child in go.m_transform.m_children)
			{
				CollectInChildren(child.m_gameObject, includeInactive, result, firstOnly);
				if (firstOnly && result.Count > 0) return;
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; t != null; t = t.m_parent)
			{
				if (!t.m_gameObject.activeInHierarchy) continue;
				T c = t.m_gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			var l = new List<T>();
			for (Transform t = m_transform; t != null; t = t.m_parent)
				if (includeInactive || t.m_gameObject.activeInHierarchy) l.AddRange(t.m_gameObject.GetComponents<T>());
			return l.ToArray();
		}

		// ---- find --------------------------------------------------------------------------------------

		/// <summary>An active GameObject by name, or by path ("a/b/c", "/root/child") from a root.</summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool fromRoot = name[0] == '/';
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			foreach (GameObject go in s_all.ToArray())
			{
				if (go.m_destroyed || !go.activeInHierarchy) continue;
				if (slash < 0)
				{
					if (go.name == path && (!fromRoot || go.transform.parent == null)) return go;
					continue;
				}
				if (go.name != path.Substring(0, slash) || (fromRoot && go.transform.parent != null)) continue;
				Transform t = go.transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array here, and null from
		/// FindGameObjectWithTag, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			s_all.FindAll(go => !go.m_destroyed && go.activeInHierarchy && go.tag == tag).ToArray();
	}
}
