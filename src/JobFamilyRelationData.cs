namespace Briletro
{
	/// <summary>
	/// ジョブ系統に含まれるジョブ1件
	/// </summary>
	public class JobFamilyRelationData : IdData
	{
		public int jobId;
	}
}
