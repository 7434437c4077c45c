using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A character on the field. Its place and facing are those of selfTransform, its own
	/// GameObject; the model (modelObject) is put under it when loaded and is null until then.
	/// </summary>
	public class Character
	{
		public Transform selfTransform;

		public ModelObject modelObject;

		public Character(string name)
		{
			selfTransform = new GameObject(name).transform;
		}

		public Vector3 Position
		{
			get { return selfTransform.position; }
			set { selfTransform.position = value; }
		}

		public Quaternion Rotation
		{
			get { return selfTransform.rotation; }
			set { selfTransform.rotation = value; }
		}
	}
}
