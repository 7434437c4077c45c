namespace Briletro
{
	/// <summary>
	/// One swinging bone of a physics bone chain: its bone, the index of its parent particle (-1
	/// for a chain's root), how stiffly it keeps its pose (0..1) and how much outside force moves
	/// it (0..1).
	/// </summary>
	public class PhysicsBoneParticle
	{
		public Bone bone;
		public int parentIndex = -1;
		public float stiffnessWeight = 1.0f;
		public float forceRate = 1.0f;
	}
}
