using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// How a model file is laid out: under its root, a "mesh" group holds the renderers and a
	/// "bone" group the skeleton. A file without those groups is taken as the root holding both.
	/// </summary>
	public static class Model
	{
		public const string MeshGroupName = "mesh";
		public const string BoneGroupName = "bone";

		public static void GetMeshAndBoneGroup(Transform root, ref Transform meshGroup, ref Transform boneGroup)
		{
			meshGroup = root.Find(MeshGroupName);
			boneGroup = root.Find(BoneGroupName);
			if (meshGroup == null) {
				meshGroup = root;
			}
			if (boneGroup == null) {
				boneGroup = root;
			}
		}

		/// <summary>
		/// The blank stand-in for a model whose file is missing: a root with an empty mesh group
		/// holding one skinned renderer (no mesh, no bones) and a bone group with its root bone.
		/// </summary>
		public static GameObject CreatePlaceholder(string name)
		{
			GameObject root = new GameObject(name);
			GameObject mesh = new GameObject(MeshGroupName);
			mesh.transform.SetParent(root.transform, false);
			GameObject bone = new GameObject(BoneGroupName);
			bone.transform.SetParent(root.transform, false);
			GameObject rootBone = new GameObject("Root");
			rootBone.transform.SetParent(bone.transform, false);
			GameObject shape = new GameObject(name + "_mesh");
			shape.transform.SetParent(mesh.transform, false);
			SkinnedMeshRenderer renderer = shape.AddComponent<SkinnedMeshRenderer>();
			renderer.sharedMesh = new Mesh();
			renderer.rootBone = rootBone.transform;
			renderer.bones = new Transform[] { rootBone.transform };
			renderer.sharedMaterials = new Material[] { new Material(Shader.Find("Standard")) };
			return root;
		}
	}
}
