/*
 * Reads a binary master table of gacha avatar records into the public records array. Load accepts
 * a Unity asset and passes its bytes to LoadBinary only if it is a TextAsset. LoadBinary reads a
 * leading length int and then a version int, and dispatches to a per-version reader. Both readers
 * expect a record count followed by records laid out field by field, and version 2 adds a trailing
 * icon id that version 1 sets to zero. A non-TextAsset input or an unknown version calls Unload,
 * so records ends up as an empty array rather than keeping old rows.
 */
namespace Briletro {

	public class MasterGachaAvatar
	{
		public GachaAvatarData[] records;

		public MasterGachaAvatar()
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

			// The header must be consumed in this order (length, then version) so that the stream
			// is at the record count when a reader starts.
			int length = stream.ReadInt();
			int version = stream.ReadInt();
			switch (version)
			{
				case 1:
					// The out parameter replaces the whole array, so a successful reload never
					// mixes old rows with new ones.
					LoadForVersion1(stream, out this.records);
				break;

				case 2:
					LoadForVersion2(stream, out this.records);
				break;

				default:
					Unload();

					return false;
			}

			return true;
		}

		public void Unload()
		{
			records = new GachaAvatarData[0];
		}

		/// <summary>
		/// Each read consumes the next bytes in sequence, so this field order must match the file
		/// exactly; reordering or skipping one read shifts every later field.
		/// </summary>
		private static void LoadForVersion1(ByteArrayInputStream stream, out GachaAvatarData[] records)
		{
			int recsLength = stream.ReadInt();
			GachaAvatarData[] recs = new GachaAvatarData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				GachaAvatarData data = new GachaAvatarData();
				data.id = stream.ReadInt();
				data.gachaId = stream.ReadInt();
				data.viewIndex = stream.ReadInt();
				data.name = stream.ReadCompressedUTF16();
				data.desc = stream.ReadCompressedUTF16();
				data.right = stream.ReadInt();
				data.left = stream.ReadInt();
				data.head = stream.ReadInt();
				data.top = stream.ReadInt();
				data.bottom = stream.ReadInt();
				data.ac1 = stream.ReadInt();
				data.ac2 = stream.ReadInt();

				// The version 1 layout carries no icon field, so iconId is set to zero.
				data.iconId = 0;
				recs[i] = data;
			}

			records = recs;
		}

		private static void LoadForVersion2(ByteArrayInputStream stream, out GachaAvatarData[] records)
		{
			int recsLength = stream.ReadInt();
			GachaAvatarData[] recs = new GachaAvatarData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				GachaAvatarData data = new GachaAvatarData();
				data.id = stream.ReadInt();
				data.gachaId = stream.ReadInt();
				data.viewIndex = stream.ReadInt();
				data.name = stream.ReadCompressedUTF16();
				data.desc = stream.ReadCompressedUTF16();
				data.right = stream.ReadInt();
				data.left = stream.ReadInt();
				data.head = stream.ReadInt();
				data.top = stream.ReadInt();
				data.bottom = stream.ReadInt();
				data.ac1 = stream.ReadInt();
				data.ac2 = stream.ReadInt();
				// This extra int at the end of each record is the only difference from the version
				// 1 layout.
				data.iconId = stream.ReadInt();
				recs[i] = data;
			}

			records = recs;
		}
	}

}
