/*
 * Keeps the player's settings in private fields behind getters and setters, each with a default
 * set at construction. Load and Save move seven of these fields through a byte stream in one fixed
 * order. The terms version goes as an int, then six one-byte values: enums are cast to byte and
 * bools are written as 1 or 0. The three motion visibility fields are not part of that record.
 */
namespace Briletro
{
	/// <summary>
	/// 設定データ: the player's settings and the terms version agreed to, kept in the local save.
	/// </summary>
	public class ConfigData
	{
		//! 同意した利用規約のバージョン (0 = 未同意)
		private int _agreeTermsVersion = 0;
		/// <summary>
		/// These defaults hold until Load overwrites every saved field.
		/// </summary>
		private ShadowType _shadowType = ShadowType.Circle;
		private bool _weaponAvatarVisible = true;
		private bool _footEffectEnabled = true;
		private VisibleHeadAccessoryType _headAvatarVisibleType = VisibleHeadAccessoryType.Visible;
		//! 頭アクセサリー表示の確認を済ませたか
		private bool _headAvatarVisibleConfirm = false;
		//! 絆募集の確認を済ませたか
		private bool _bondRecruitmentConfirm = false;

		public int GetAgreeTermsVersion()
		{
			return _agreeTermsVersion;
		}

		public void SetAgreeTermsVersion(int version)
		{
			_agreeTermsVersion = version;
		}

		public ShadowType GetShadowType()
		{
			return _shadowType;
		}

		public bool IsWeaponAvatarVisible()
		{
			return _weaponAvatarVisible;
		}

		public bool IsFootEffectEnabled()
		{
			return _footEffectEnabled;
		}

		public VisibleHeadAccessoryType GetHeadAvatarVisibleType()
		{
			return _headAvatarVisibleType;
		}

		public void SetHeadAvatarVisibleType(VisibleHeadAccessoryType type)
		{
			_headAvatarVisibleType = type;
		}

		public bool IsHeadAvatarVisibleConfirm()
		{
			return _headAvatarVisibleConfirm;
		}

		public void SetHeadAvatarVisibleConfirm(bool confirm)
		{
			_headAvatarVisibleConfirm = confirm;
		}

		public bool IsBondRecruitmentConfirm()
		{
			return _bondRecruitmentConfirm;
		}

		public void SetBondRecruitmentConfirm(bool confirm)
		{
			_bondRecruitmentConfirm = confirm;
		}

		/// <summary>
		/// Field order must match Save.
		/// </summary>
		public void Load(ByteArrayInputStream stream)
		{
			// The read order is the stored layout. A field added to one method must go at the same
			// place in the other, or every later field reads shifted.
			_agreeTermsVersion = stream.ReadInt();
			// Enums are stored in one byte, so their values must stay within 0..255 to survive a
			// round trip.
			_shadowType = (ShadowType)stream.ReadByte();
			_weaponAvatarVisible = stream.ReadBool();
			_footEffectEnabled = stream.ReadBool();
			_headAvatarVisibleType = (VisibleHeadAccessoryType)stream.ReadByte();
			_headAvatarVisibleConfirm = stream.ReadBool();
			_bondRecruitmentConfirm = stream.ReadBool();
		}

		public void Save(ByteArrayOutputStream stream)
		{
			stream.WriteInt(_agreeTermsVersion);
			stream.WriteByte((byte)_shadowType);
			stream.WriteByte(_weaponAvatarVisible ? (byte)1 : (byte)0);
			stream.WriteByte(_footEffectEnabled ? (byte)1 : (byte)0);
			stream.WriteByte((byte)_headAvatarVisibleType);
			stream.WriteByte(_headAvatarVisibleConfirm ? (byte)1 : (byte)0);
			stream.WriteByte(_bondRecruitmentConfirm ? (byte)1 : (byte)0);
		}

		//--- status: the motion visibility settings the status menu puts back (not saved yet) ---
		private VisibleMotionType _visibleMotionWeaponType = VisibleMotionType.Visible;
		private VisibleMotionType _visibleMotionAccessoryType = VisibleMotionType.Visible;
		private VisibleMotionType _visibleMotionHeadType = VisibleMotionType.Visible;

		/// <summary>
		/// Nothing in the class assigns these fields, so these getters always return Visible.
		/// </summary>
		public VisibleMotionType GetVisibleMotionWeaponType() { return _visibleMotionWeaponType; }
		public VisibleMotionType GetVisibleMotionAccessoryType() { return _visibleMotionAccessoryType; }
		public VisibleMotionType GetVisibleMotionHeadType() { return _visibleMotionHeadType; }
	}
}
