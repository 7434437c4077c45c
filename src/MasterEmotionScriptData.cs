using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// エモーションスクリプトマスタデータ (master/emotion_script): per script id its lines, each a
	/// kind (EmotionScriptExecuteType) and its arguments as texts.
	/// </summary>
	public class MasterEmotionScriptData
	{
		public EmotionScriptData[] records = new EmotionScriptData[0];

		/// <summary>
		/// A null or non-TextAsset resource leaves records empty and returns false.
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

		/// <summary>
		/// A length int and a version int (1), then the scripts: id, line count, and per line the
		/// kind (int), the argument count and the arguments (compressed UTF-8).
		/// </summary>
		public bool LoadBinary(byte[] data)
		{
			ByteArrayInputStream stream = new ByteArrayInputStream(data);
			stream.ReadInt();
			int version = stream.ReadInt();
			if (version != 1)
			{
				Unload();
				return false;
			}
			int recsLength = stream.ReadInt();
			EmotionScriptData[] recs = new EmotionScriptData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				EmotionScriptData script = new EmotionScriptData();
				script.id = stream.ReadInt();
				script.executeDatas = new EmotionScriptExecuteData[stream.ReadInt()];
				for (int j = 0; j < script.executeDatas.Length; j++)
				{
					EmotionScriptExecuteData execute = new EmotionScriptExecuteData();
					execute.executeType = (EmotionScriptExecuteType)stream.ReadInt();
					execute.stack = new string[stream.ReadInt()];
					for (int k = 0; k < execute.stack.Length; k++)
					{
						execute.stack[k] = stream.ReadCompressedUTF8();
					}
					script.executeDatas[j] = execute;
				}
				recs[i] = script;
			}
			records = recs;
			return true;
		}

		public void Unload()
		{
			records = new EmotionScriptData[0];
		}

		/// <summary>
		/// Binary search by id, so the table is stored by ascending id; null when absent.
		/// </summary>
		public EmotionScriptData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, records);
		}
	}
}
