namespace Briletro
{
	/// <summary>
	/// 付属エフェクトの取り付け先 (stored as a byte in the attachment effect master).
	/// </summary>
	public enum AvatarAttachmentEffectBoneType : byte
	{
		GripLocator,
		EffectLocator,
	}
}
