// Stand-in of the Unity engine, written from the callers in src/: the base Object, with Unity's null
// semantics (a destroyed object compares equal to null), Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61,
	}

	public partial class Object
	{
		static int s_nextInstanceID;
		int m_instanceID = System.Threading.Interlocked.Increment(ref s_nextInstanceID);
		string m_name = "";
		internal bool m_destroyed;
		internal bool m_destroyPending;

		public virtual string name { get => m_name; set => m_name = value; }
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() => m_instanceID;

		static bool IsNull(Object o) => (object)o == null || o.m_destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object exists) => !IsNull(exists);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
		public override int GetHashCode() => m_instanceID;
		public override string ToString() => $"{name} ({GetType().FullName})";

		// ---- Instantiate -------------------------------------------------------------------------------

		public static Object Instantiate(Object original) => Clone(original, null, false, null);
		public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null);
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, true, (position, rotation));
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, true, (position, rotation));
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, (position, rotation));
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, true, (position, rotation));

		/// <summary>A copy of a plain asset (material, mesh, text...): all its fields, a new identity.</summary>
		internal virtual Object CloneAsset()
		{
			var copy = (Object)MemberwiseClone();
			copy.m_instanceID = System.Threading.Interlocked.Increment(ref s_nextInstanceID);
			copy.m_destroyPending = false;
			return copy;
		}

		static Object Clone(Object original, Transform parent, bool worldSpace, (Vector3, Quaternion)? pose)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceRoot = original is GameObject g ? g : original is Component c ? c.gameObject : null;
			if (sourceRoot == null)
			{
				Object asset = original.CloneAsset();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneHierarchy(sourceRoot, map);
			foreach (var pair in map)
				if (pair.Value is Component comp && !(comp is Transform))
					CopyFields(pair.Key, comp, map);
			copy.name = sourceRoot.name + "(Clone)";
			Transform t = copy.transform;
			if (pose.HasValue)
			{
				t.SetParent(parent, false);
				t.position = pose.Value.Item1;
				t.rotation = pose.Value.Item2;
			}
			else if (parent != null)
			{
				t.SetParent(parent, false);
				// Only world position and rotation are restored here, so world scale follows the
				// new parent, while Unity also keeps the world scale when the world pose stays.
				if (worldSpace)
				{
					t.position = sourceRoot.transform.position;
					t.rotation = sourceRoot.transform.rotation;
				}
			}
			EngineLoop.OnInstantiated(copy);
			return map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, source.transform.GetType() == typeof(RectTransform));
			copy.m_activeSelf = source.m_activeSelf;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			source.transform.CopyLocalTo(copy.transform);
			foreach (Component c in source.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_gameObject = copy;
				copy.m_components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.m_children)
			{
				GameObject childCopy = CloneHierarchy(child.gameObject, map);
				childCopy.transform.AttachTo(copy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Copies what Unity would serialize: every field of the stand-in's own classes, and the public or
		/// [SerializeField] fields of serializable types in game classes (others keep their fresh value).
		/// References into the copied hierarchy point at the copies.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engineType = t.Assembly == engine;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engineType)
					{
						if (!f.IsDefined(typeof(NonCopiedAttribute), false)) f.SetValue(to, Remap(f.GetValue(from), map));
						continue;
					}
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
					if (!IsSerializable(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map) =>
			value is Object o && map.TryGetValue(o, out Object m) ? m : value;

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Nested containers such as int[][] or List<List<int>> count as serializable here and
			// get copied, while Unity does not serialize nested containers.
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
			return t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>A copy of a serialized value: containers and [Serializable] classes are copied, depth-limited as in Unity.</summary>
		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			if (value is Object || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return Remap(value, map);
			// Past this depth the original object is shared, not copied, while Unity stops at a
			// depth of 10 and leaves deeper values unserialized.
			if (depth > 7) return value;
			if (value is Array a)
			{
				var arr = (Array)a.Clone();
				for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
				return arr;
			}
			if (value is System.Collections.IList list && value.GetType().IsGenericType)
			{
				var copy = (System.Collections.IList)Activator.CreateInstance(value.GetType());
				foreach (object e in list) copy.Add(CopyValue(e, map, depth + 1));
				return copy;
			}
			// A struct is copied as a whole, but any list, array or class instance inside it stays
			// shared with the original, while Unity gives the clone its own copies.
			if (value.GetType().IsValueType || value.GetType().Assembly == typeof(Object).Assembly) return value;
			// Every field of a nested class instance keeps its value in the clone, private and
			// [NonSerialized] ones too, while Unity leaves fields it does not serialize at their
			// fresh value.
			object clone = s_memberwiseClone.Invoke(value, null);
			foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.FieldType.IsValueType && !f.IsInitOnly)
					f.SetValue(clone, IsSerializable(f.FieldType) ? CopyValue(f.GetValue(value), map, depth + 1) : f.GetValue(value));
			return clone;
		}

		// ---- Destroy -----------------------------------------------------------------------------------

		/// <summary>Destroys at the end of the current frame (or after t seconds).</summary>
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineLoop.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
		/// <summary>
		/// allowDestroyingAssets is ignored here, while Unity refuses to destroy an asset unless it
		/// is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj)) return;
			EngineLoop.DestroyNow(obj);
		}
		/// <summary>
		/// Does nothing here, while Unity keeps the object alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {}

		// ---- Find --------------------------------------------------------------------------------------

		/// <summary>The first active loaded component of the type (or null).</summary>
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in GameObject.s_all)
			{
				if (go.m_destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_components)
					if (!c.m_destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
			}
			return found.ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
	}

	/// <summary>Marks a stand-in field that Instantiate leaves at its fresh value (hierarchy bookkeeping).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	internal sealed class NonCopiedAttribute : Attribute {}
}
