// Stand-in of the Unity engine, written from the callers in src/: renderers, meshes, Graphics and SystemInfo.
// Renderers hold their materials and settings; nothing draws. SystemInfo answers as a capable device.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}

namespace UnityEngine
{
	public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }

	public partial class Renderer : Component
	{
		Material[] m_materials = new Material[0];
		bool m_instanced;

		public bool enabled { get; set; } = true;
		/// <summary>
		/// Only the enabled flag and the object's active state decide visibility in this stub,
		/// whereas Unity's isVisible is true only while some camera actually renders the renderer.
		/// </summary>
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool receiveShadows { get; set; } = true;
		public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
		public bool useLightProbes { get; set; } = true;
		public Transform probeAnchor { get; set; }
		/// <summary>
		/// A zero-size box at the transform's position in this stub, whereas Unity's bounds enclose
		/// the renderer's geometry in world space.
		/// </summary>
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

		public Material[] sharedMaterials { get => (Material[])m_materials.Clone(); set { m_materials = (Material[])(value ?? new Material[0]).Clone(); m_instanced = false; } }
		public Material sharedMaterial { get => m_materials.Length > 0 ? m_materials[0] : null; set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; m_instanced = false; } }

		/// <summary>This renderer's own copies of its materials (made on first use, as in Unity).</summary>
		public Material[] materials
		{
			get
			{
				if (!m_instanced)
				{
					for (int i = 0; i < m_materials.Length; i++)
						if (m_materials[i] != null) m_materials[i] = new Material(m_materials[i]) { name = m_materials[i].name + " (Instance)" };
					m_instanced = true;
				}
				return (Material[])m_materials.Clone();
			}
			set { m_materials = (Material[])(value ?? new Material[0]).Clone(); m_instanced = true; }
		}
		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
		}

		MaterialPropertyBlock m_block;
		public void SetPropertyBlock(MaterialPropertyBlock properties) { m_block = properties; }
		public void GetPropertyBlock(MaterialPropertyBlock dest) { dest.Clear(); if (m_block != null) dest.CopyFrom(m_block); }
		public bool HasPropertyBlock() => m_block != null;
	}

	public partial class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public SkinQuality quality { get; set; }
		public bool updateWhenOffscreen { get; set; }
		public Bounds localBounds { get; set; }
		public override Bounds bounds => new Bounds((rootBone != null ? rootBone : transform).TransformPoint(localBounds.center), localBounds.size);

		readonly Dictionary<int, float> m_weights = new Dictionary<int, float>();
		public float GetBlendShapeWeight(int index) => m_weights.TryGetValue(index, out float w) ? w : 0f;
		public void SetBlendShapeWeight(int index, float value) { m_weights[index] = value; }
	}

	public sealed partial class Mesh : Object
	{
		/// <summary>
		/// These arrays are stored and handed back as the same objects, so editing a returned array
		/// changes the mesh in this stub, whereas Unity's getters return copies and only assignment
		/// changes the mesh.
		/// </summary>
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		/// <summary>
		/// Assigning triangles leaves bounds as they were in this stub, whereas Unity recalculates
		/// the bounding volume on assignment.
		/// </summary>
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }
		public int vertexCount => vertices.Length;
		readonly List<string> m_blendShapeNames = new List<string>();
		public int blendShapeCount => m_blendShapeNames.Count;
		public string GetBlendShapeName(int shapeIndex) => m_blendShapeNames[shapeIndex];
		public int GetBlendShapeIndex(string blendShapeName) => m_blendShapeNames.IndexOf(blendShapeName);
		/// <summary>Stand-in: a frame's vertex deltas are not kept, only the shape's name.</summary>
		public void AddBlendShapeFrame(string shapeName, float frameWeight, Vector3[] deltaVertices, Vector3[] deltaNormals, Vector3[] deltaTangents) { if (!m_blendShapeNames.Contains(shapeName)) m_blendShapeNames.Add(shapeName); }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors32 = new Color32[0]; triangles = new int[0]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = default(Bounds); return; }
			var b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		/// <summary>
		/// Empty in this stub, so normals keep their old values, whereas Unity recomputes them from
		/// the vertices and triangles.
		/// </summary>
		public void RecalculateNormals() {}
	}

	/// <summary>Per-renderer property values, kept so that they read back.</summary>
	public sealed partial class MaterialPropertyBlock
	{
		readonly Dictionary<int, object> m_values = new Dictionary<int, object>();
		public bool isEmpty => m_values.Count == 0;
		public void Clear() => m_values.Clear();
		internal void CopyFrom(MaterialPropertyBlock other) { foreach (var kv in other.m_values) m_values[kv.Key] = kv.Value; }
		T Get<T>(int id) => m_values.TryGetValue(id, out object v) && v is T t ? t : default(T);
		public void SetColor(string name, Color value) => m_values[Shader.PropertyToID(name)] = value;
		public void SetColor(int nameID, Color value) => m_values[nameID] = value;
		public Color GetColor(string name) => Get<Color>(Shader.PropertyToID(name));
		public Color GetColor(int nameID) => Get<Color>(nameID);
		public void SetFloat(string name, float value) => m_values[Shader.PropertyToID(name)] = value;
		public void SetFloat(int nameID, float value) => m_values[nameID] = value;
		public float GetFloat(string name) => Get<float>(Shader.PropertyToID(name));
		public float GetFloat(int nameID) => Get<float>(nameID);
		public void SetVector(string name, Vector4 value) => m_values[Shader.PropertyToID(name)] = value;
		public void SetVector(int nameID, Vector4 value) => m_values[nameID] = value;
		public Vector4 GetVector(string name) => Get<Vector4>(Shader.PropertyToID(name));
		public Vector4 GetVector(int nameID) => Get<Vector4>(nameID);
		public void SetTexture(string name, Texture value) => m_values[Shader.PropertyToID(name)] = value;
		public void SetTexture(int nameID, Texture value) => m_values[nameID] = value;
		public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name));
		public Texture GetTexture(int nameID) => Get<Texture>(nameID);
		public void SetMatrix(int nameID, Matrix4x4 value) => m_values[nameID] = value;
	}

	/// <summary>Drawing calls: nothing draws.</summary>
	public static partial class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) {}
		public static void Blit(Texture source, RenderTexture dest, Material mat) {}
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) {}
		public static void Blit(Texture source, Material mat) {}
		public static void Blit(Texture source, Material mat, int pass) {}
	}

	public static partial class SystemInfo
	{
		public static bool supportsImageEffects => true;
		public static bool supportsRenderTextures => true;
		public static bool supportsComputeShaders => true;
		public static int graphicsShaderLevel => 50;
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => true;
		public static string deviceUniqueIdentifier { get; set; } = "0000000000000000";
		public static string deviceModel => "Stand-in device";
		public static string deviceName => Environment.MachineName;
		public static int systemMemorySize => 4096;
		public static int graphicsMemorySize => 1024;
		public static int processorCount => Environment.ProcessorCount;
	}
}
