using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// One drawn mesh of a model: its renderer, its materials and the morph targets (blend
	/// shapes) of its mesh, by index.
	/// </summary>
	public class Shape
	{
		private Renderer _renderer;

		public Shape(Renderer renderer)
		{
			_renderer = renderer;
		}

		public Renderer GetRenderer()
		{
			return _renderer;
		}

		public SkinnedMeshRenderer GetSkinnedMeshRenderer()
		{
			return _renderer as SkinnedMeshRenderer;
		}

		public string GetName()
		{
			return _renderer.gameObject.name;
		}

		/// <summary>
		/// The renderer's own materials (instanced on first use).
		/// </summary>
		public Material[] GetMaterials()
		{
			return _renderer.materials;
		}

		private Mesh GetMesh()
		{
			SkinnedMeshRenderer skinned = GetSkinnedMeshRenderer();
			return skinned != null ? skinned.sharedMesh : null;
		}

		public int GetMorphCount()
		{
			Mesh mesh = GetMesh();
			return mesh != null ? mesh.blendShapeCount : 0;
		}

		public string GetMorphName(int index)
		{
			return GetMesh().GetBlendShapeName(index);
		}

		/// <summary>
		/// The index of the morph of this name, or -1.
		/// </summary>
		public int GetMorphIndex(string name)
		{
			Mesh mesh = GetMesh();
			return mesh != null ? mesh.GetBlendShapeIndex(name) : -1;
		}

		public float GetMorphWeight(int index)
		{
			return index >= 0 ? GetSkinnedMeshRenderer().GetBlendShapeWeight(index) : 0.0f;
		}

		/// <summary>
		/// An index of -1 (a morph the mesh does not have) is ignored.
		/// </summary>
		public void SetMorphWeight(int index, float weight)
		{
			if (index >= 0) {
				GetSkinnedMeshRenderer().SetBlendShapeWeight(index, weight);
			}
		}
	}
}
