namespace Briletro
{
	/// <summary>
	/// A job weapon: the unique id of its item and its abilities. A field that is not sent keeps its default.
	/// </summary>
	public class JobWeaponParameter : ParameterPacketBase
	{
		public long uniqueId;
		public JobWeaponAbilityParameter[] abilities;

		public JobWeaponParameter() { }

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0: uniqueId = reader.ReadPackInt64(); break;
					case 1: abilities = reader.ReadParameterPacketArray<JobWeaponAbilityParameter>(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}

		/// <summary>
		/// Records left null are not written.
		/// </summary>
		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(1 + (abilities != null ? 1 : 0));
			writer.WriteParameterCode(0);
			writer.WritePackInt64(uniqueId);
			if (abilities != null)
			{
				writer.WriteParameterCode(1);
				writer.WriteParameterPacketArray(abilities, 0, abilities.Length);
			}
		}
	}
}
