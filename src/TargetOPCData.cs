namespace Briletro
{
	/// <summary>
	/// Another player (OPC) as the target menu shows them: name, id, level, job, total power, bond
	/// and the one-line comment (mood). Zero or empty where not known.
	/// </summary>
	public class TargetOPCData
	{
		public int id;
		public string name;
		public int level;
		public int jobId;
		public int totalPower;
		public string bondName;
		public string mood;
	}
}
