/*
 * Packs the duel return data into a 21-byte buffer for save data. Byte 0 holds the flags, and
 * 4-byte ints sit at offset 1 (map id), 5, 9 and 13 (position x, y, z) and 17 (rotation).
 */
using UnityEngine;

namespace Briletro
{
	public class PvPWarpInfo
	{
		const int IndexOfFlags	= 0;
		const int IndexOfMapId	= 1;
		const int IndexOfPosX	= 5;
		const int IndexOfPosY	= 9;
		const int IndexOfPosZ	= 13;
		const int IndexOfRot	= 17;

		public byte[] work = new byte[21];

		public PvPWarpInfo()
		{
		}

		public PvPFlag GetPvPFlag()
		{
			// Only one byte is stored, so only the low 8 bits of the flags survive a save and
			// load.
			return (PvPFlag)this.work[IndexOfFlags];
		}

		public void SetPvPFlag(PvPFlag flag)
		{
			this.work[IndexOfFlags] = (byte)flag;
		}

		public void SetMapId(int mapId)
		{
			ByteArrayOutputStream.WriteInt(work, PvPWarpInfo.IndexOfMapId, mapId);
		}

		public int GetMapId()
		{
			return ByteArrayInputStream.ReadInt(work, PvPWarpInfo.IndexOfMapId);
		}

		public Vector3 GetPosition()
		{
			return new Vector3(this.GetFloat(IndexOfPosX), this.GetFloat(IndexOfPosY), this.GetFloat(IndexOfPosZ));
		}

		public void SetPosition(Vector3 pos)
		{
			this.SetFloat(IndexOfPosX,	pos.x);
			this.SetFloat(IndexOfPosY,	pos.y);
			this.SetFloat(IndexOfPosZ,	pos.z);
		}

		public float GetRotation()
		{
			return this.GetFloat(IndexOfRot);
		}

		public void SetRotation(float rot)
		{
			this.SetFloat(IndexOfRot, rot);
		}

		/// <summary>
		/// The float is passed through FloatInt, and the int read back from it is what gets
		/// written. GetFloat reverses this with the same four bytes.
		/// </summary>
		void SetFloat(int index, float value)
		{
			FloatInt	u;
			u		= new FloatInt();
			u.f		= value;
			//前提：リトルエンディアン
			ByteArrayOutputStream.WriteInt(work, index, u.i);
		}

		float GetFloat(int index)
		{
			FloatInt	u;
			u		= new FloatInt();
			//前提：リトルエンディアン
			u.i		= ByteArrayInputStream.ReadInt(work, index);
			return u.f;
		}
	}
}
