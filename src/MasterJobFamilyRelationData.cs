/*
 * Holds pairs that link a job family id to a job id, decoded from a Unity TextAsset, and answers
 * whether a job belongs to a family. Load and LoadBinary fill records for version 1 only and empty
 * it otherwise. CheckUsableJob then scans those pairs.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ジョブ系統とジョブの対応マスタデータ
	/// </summary>
	public class MasterJobFamilyRelationData
	{
		public JobFamilyRelationData[] records;

		public MasterJobFamilyRelationData()
		{
		}

		/// <summary>
		/// A null or non-TextAsset resource leaves records as an empty array and returns false.
		/// </summary>
		public bool Load(UnityEngine.Object res)
		{
			TextAsset textAsset = res as TextAsset;
			if (textAsset == null)
			{
				Unload();
				return false;
			}

			return LoadBinary(textAsset.bytes);
		}

		public bool LoadBinary(byte[] data)
		{
			ByteArrayInputStream stream = new ByteArrayInputStream(data);

			int length = stream.ReadInt();
			int version = stream.ReadInt();

			switch (version)
			{
			case 1:
				LoadForVersion1(stream, out this.records);
				break;

			default:
				Unload();
				return false;
			}

			return true;
		}

		public void Unload()
		{
			this.records = new JobFamilyRelationData[0];
		}

		/// <summary>
		/// ジョブ系統で使えるジョブか (0 = 制限なし)
		/// </summary>
		public bool CheckUsableJob(int jobFamilyId, int jobId)
		{
			// Family 0 means no restriction. It returns before records is touched, so this branch
			// works even before anything is loaded.
			if (jobFamilyId == 0)
			{
				return true;
			}
			// This is a linear scan for an exact (family, job) pair, and duplicate pairs do no
			// harm. With pairs (5,10) and (5,11), CheckUsableJob(5, 11) is true and
			// CheckUsableJob(5, 12) is false.
			for (int i = 0; i < this.records.Length; i++)
			{
				if (this.records[i].id == jobFamilyId && this.records[i].jobId == jobId)
				{
					return true;
				}
			}
			return false;
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out JobFamilyRelationData[] records)
		{
			int recsLength = stream.ReadInt();
			JobFamilyRelationData[] recs = new JobFamilyRelationData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				JobFamilyRelationData data = new JobFamilyRelationData();
				data.id = stream.ReadInt();
				data.jobId = stream.ReadInt();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
