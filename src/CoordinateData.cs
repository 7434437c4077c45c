namespace Briletro
{
	/// <summary>
	/// コーディネート: a whole model by its resource paths (a monster, a mount or an NPC); a
	/// human coordinate also carries the human avatar it is dressed as, else humanAvatar is null.
	/// </summary>
	public class CoordinateData : IdData
	{
		public string modelPath = string.Empty;
		public string texturePath = string.Empty;
		public string utilityTexturePath = string.Empty;
		public string physicsBonePath = string.Empty;
		public string motionPath = string.Empty;
		public string animationGroupPath = string.Empty;
		public string skeletonPath = string.Empty;
		public string hitBoneName = string.Empty;
		public HumanAvatarData humanAvatar;

		public bool IsHuman()
		{
			return humanAvatar != null;
		}
	}
}
