namespace Briletro
{
	/// <summary>
	/// 128-bit MD5 digest held as four words, as the asset manifests store it.
	/// </summary>
	public class MD5Hash
	{
		public static readonly MD5Hash Empty = new MD5Hash(0, 0, 0, 0);

		public uint hash0;
		public uint hash1;
		public uint hash2;
		public uint hash3;

		public MD5Hash(uint hash0, uint hash1, uint hash2, uint hash3)
		{
			this.hash0 = hash0;
			this.hash1 = hash1;
			this.hash2 = hash2;
			this.hash3 = hash3;
		}
	}
}
