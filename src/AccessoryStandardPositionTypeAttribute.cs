namespace Briletro
{
	/// <summary>
	/// Names the bone an AccessoryStandardPositionType value stands for; IsLeft marks the first
	/// entry of a left (true) or right (false) limb group.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class AccessoryStandardPositionTypeAttribute : System.Attribute
	{
		public BoneName BoneName { get; private set; }
		public bool IsLeft { get; private set; }

		public AccessoryStandardPositionTypeAttribute(BoneName BoneName, bool IsLeft = false)
		{
			this.BoneName = BoneName;
			this.IsLeft = IsLeft;
		}
	}
}
