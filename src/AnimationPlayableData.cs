using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// One child of a blend tree: the tree (id, type and blend parameters) and the animation
	/// group the child plays at its position in the blend space (a 1D tree reads only x, its
	/// threshold).
	/// </summary>
	public class AnimationPlayableData
	{
		public int id;
		public AnimationBlendTreeType blendTreeType;
		public AnimationBlendParameterType blendParamType1;
		public AnimationBlendParameterType blendParamType2;
		public int animGroupId;
		public Vector2 position;

		public float threshold
		{
			get { return position.x; }
		}
	}
}
