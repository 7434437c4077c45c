/*
 * Defines a record of an id with current and maximum wave counts, and a table that loads those
 * records from a binary TextAsset and looks them up by id. Only version 1 is accepted, and any
 * other version or input that is not a TextAsset empties the table.
 */
namespace Briletro {

	public class SequenceBattleData : IdData
	{
		public int nowWave;
		public int maxWave;

		public SequenceBattleData() : base()
		{
		}

		/// <summary>
		/// This constructor has no explicit base call, so C# runs the parameterless IdData
		/// constructor before these assignments.
		/// </summary>
		public SequenceBattleData(int _id, int _nowWave, int _maxWave)
		{
			this.id = _id;
			this.nowWave = _nowWave;
			this.maxWave = _maxWave;
		}
	}

	public class MasterSequenceBattleData
	{
		public SequenceBattleData[] records;

		public MasterSequenceBattleData() : base()
		{
		}

		public bool Load(UnityEngine.Object res)
		{
			UnityEngine.TextAsset textAsset = (res as UnityEngine.TextAsset);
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
			this.records = new SequenceBattleData[0];
		}

		/// <summary>
		/// The lookup goes through MasterHelper.BinarySearch over records, and the loader keeps
		/// rows in file order without sorting them.
		/// </summary>
		public SequenceBattleData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out SequenceBattleData[] records)
		{
			int recsLength = stream.ReadInt();
			SequenceBattleData[] recs = new SequenceBattleData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				// Each record is three ints, read in the order id, nowWave, maxWave.
				SequenceBattleData data = new SequenceBattleData();
				data.id = stream.ReadInt();
				data.nowWave = stream.ReadInt();
				data.maxWave = stream.ReadInt();
				recs[i] = data;
			}

			records = recs;
		}
	}

}
