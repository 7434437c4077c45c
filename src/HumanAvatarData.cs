/*
 * Holds a human character's look in the form the model loader reads, and converts it to and from
 * server packets. FromPacket first resets every body part. It then fills ids, colours, sliders,
 * weapons and accessories, and last applies the per-slot dyes and accessory placements, which
 * write into the weapon and accessory objects it has just made. ToPacket picks the packet type by
 * network version, writes the same fields back and rebuilds the dye list slot by slot. Hair and
 * body colours pass as packed ints, dyes as four bytes per colour.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ヒューマンアバター: how a human character looks, as the model loader applies it (body part
	/// ids by BodyPartsType, colours, face and body sliders, hair layers, weapons, accessories and
	/// the dyeing of each equipped slot). FromPacket and ToPacket convert it from and to the
	/// HumanAvatarPacket family that the server exchanges.
	/// </summary>
	public class HumanAvatarData
	{
		//! 色の数 (染色スロット)
		public const int SubColorCount = 4;
		//! 髪の調整値の数
		public const int HairAdjustCount = 4;
		//! アクセサリーの数 (EquipsIndex.Accessory1..3)
		public const int AccessoryCount = 3;

		public GenderType gender = GenderType.Male;
		//! 声の種類 0が基本
		public byte voiceType;

		//! 体パーツのID (BodyPartsType)
		public int faceId;
		public int hairId;
		public int frontHairId;
		public int backHairId;
		public int addHairId;
		public int topId;
		public int bottomId;
		public int headId;
		public int rightHandId;
		public int leftHandId;

		//! 色
		public Color skinColor = Color.white;
		public Color leftEyeColor = Color.white;
		public Color rightEyeColor = Color.white;
		public Color eyebrowColor = Color.white;

		//! 髪 (髪、前髪、後髪、耳・尾)
		public Color hairColor = Color.white;
		public Color hairShadeAddColor = Color.black;
		/// <summary>
		/// Each field calls NewColors, so every slot owns its own array of SubColorCount white
		/// entries, and dyeing one slot never changes another.
		/// </summary>
		public Color[] hairSubColors = NewColors();
		/// <summary>
		/// The four slots match the packet's hairAdjust1 to hairAdjust4. ToPacket reads them
		/// through GetAt, so a shorter array sends 0 for the missing ones.
		/// </summary>
		public int[] hairAdjusts = new int[HairAdjustCount];
		public Color frontHairColor = Color.white;
		public Color frontHairShadeAddColor = Color.black;
		public Color[] frontHairSubColors = NewColors();
		public int[] frontHairAdjusts = new int[HairAdjustCount];
		public Color backHairColor = Color.white;
		public Color backHairShadeAddColor = Color.black;
		public Color[] backHairSubColors = NewColors();
		public int[] backHairAdjusts = new int[HairAdjustCount];
		public Color addHairColor = Color.white;
		public Color addHairShadeAddColor = Color.black;
		public Color[] addHairSubColors = NewColors();
		public int[] addHairAdjusts = new int[HairAdjustCount];

		//! 体型 (-100..100)
		public int age;
		public int weight;
		public int height;
		public int muscleMass;
		public int breastSize;

		//! 顔 (-100..100)
		public int noseSize;
		public int nosePosition;
		/// <summary>
		/// Kept non-null, since FromPacket swaps a missing array for an empty one, because ToPacket
		/// clones it without a check.
		/// </summary>
		public int[] noseShapes = new int[0];
		public int mouthWidthSize;
		public int mouthPosition;
		public int eyeHeightSize;
		public int eyeWidthSize;
		public int eyeDistance;
		public int eyeHeight;
		public int[] eyebrowShapes = new int[0];

		//! 装備の染色
		public Color[] headSubColors = NewColors();
		public Color[] topSubColors = NewColors();
		public Color[] bottomSubColors = NewColors();
		public Color[] rightHandSubColors = NewColors();
		public Color[] leftHandSubColors = NewColors();

		//! 武器、アクセサリー
		public AvatarWeaponInfo mainWeapon = NewWeapon();
		public AvatarWeaponInfo subWeapon = NewWeapon();
		public AvatarAccessoryInfo headAccessory = new AvatarAccessoryInfo();
		/// <summary>
		/// Holds at least AccessoryCount entries, so FromCustom can index the three accessory slots
		/// directly; FromPacket grows the array when the packet sends more ids.
		/// </summary>
		public AvatarAccessoryInfo[] accessories = NewAccessories(AccessoryCount);

		public HumanAvatarData()
		{
		}

		/// <summary>
		/// The body part id of a slot, by BodyPartsType; 0 for none.
		/// </summary>
		public int GetBodyPartsId(BodyPartsType partsType)
		{
			switch (partsType) {
			case BodyPartsType.Face:		return faceId;
			case BodyPartsType.Hair:		return hairId;
			case BodyPartsType.FrontHair:	return frontHairId;
			case BodyPartsType.BackHair:	return backHairId;
			case BodyPartsType.AddHair:		return addHairId;
			case BodyPartsType.Top:			return topId;
			case BodyPartsType.Bottom:		return bottomId;
			case BodyPartsType.Head:		return headId;
			case BodyPartsType.RightHand:	return rightHandId;
			case BodyPartsType.LeftHand:	return leftHandId;
			default:						return 0;
			}
		}

		/// <summary>
		/// Slot types other than the ten listed are ignored, so FromPacket's reset loop up to
		/// BodyPartsType.Max only touches these fields.
		/// </summary>
		public void SetBodyPartsId(BodyPartsType partsType, int id)
		{
			switch (partsType) {
			case BodyPartsType.Face:		faceId = id; break;
			case BodyPartsType.Hair:		hairId = id; break;
			case BodyPartsType.FrontHair:	frontHairId = id; break;
			case BodyPartsType.BackHair:	backHairId = id; break;
			case BodyPartsType.AddHair:		addHairId = id; break;
			case BodyPartsType.Top:			topId = id; break;
			case BodyPartsType.Bottom:		bottomId = id; break;
			case BodyPartsType.Head:		headId = id; break;
			case BodyPartsType.RightHand:	rightHandId = id; break;
			case BodyPartsType.LeftHand:	leftHandId = id; break;
			}
		}

		/// <summary>
		/// Takes every field from a received packet. Its bodyParts list is in the packet's own slot
		/// order (HumanAvatarPacket.BodyPartsType: no hair layers); a hair layer the packet does not
		/// carry (only HumanAvatarPacket3 sends them) has none and takes the main hair's adjusts and
		/// colours. Arrays the packet leaves out come as empty or default.
		/// </summary>
		public void FromPacket(HumanAvatarPacket packet)
		{
			gender = packet.gender;
			voiceType = packet.VoiceType;

			// A missing list counts as empty, so every part stays at 0 after the reset below.
			int[] bodyParts = packet.bodyParts ?? new int[0];
			// Zeroes every slot first, the hair layers included, because the packet list has no
			// entry for them. A hair layer then stays 0 unless its own hair parameter sets the id.
			for (int i = 0; i < (int)BodyPartsType.Max; i++) {
				SetBodyPartsId((BodyPartsType)i, 0);
			}
			// Stops at the shorter of the list and the packet's slot count. A list of 3 fills the
			// first three packet slots and leaves the rest at 0; extra entries are dropped.
			for (int i = 0; i < bodyParts.Length && i < (int)HumanAvatarPacket.BodyPartsType.Max; i++) {
				SetBodyPartsId(ToBodyPartsType((HumanAvatarPacket.BodyPartsType)i), bodyParts[i]);
			}

			skinColor = IntToColor(packet.skinColor);
			leftEyeColor = IntToColor(packet.leftEyeColor);
			rightEyeColor = IntToColor(packet.rightEyeColor);
			eyebrowColor = IntToColor(packet.browColor);

			hairColor = IntToColor(packet.hairColor);
			hairShadeAddColor = IntToColor(packet.hairShadeAddColor);
			hairSubColors = IntsToColors(packet.hairSubColors);
			hairAdjusts = new int[] { packet.hairAdjust1, packet.hairAdjust2, packet.hairAdjust3, packet.hairAdjust4 };
			// These run after the main hair is read, because a layer the packet does not carry
			// copies the main hair's colours and adjusts.
			FromHairParameter(packet.frontHair, ref frontHairId, out frontHairAdjusts, out frontHairColor, out frontHairShadeAddColor, out frontHairSubColors);
			FromHairParameter(packet.backHair, ref backHairId, out backHairAdjusts, out backHairColor, out backHairShadeAddColor, out backHairSubColors);
			FromHairParameter(packet.addHair, ref addHairId, out addHairAdjusts, out addHairColor, out addHairShadeAddColor, out addHairSubColors);

			age = packet.age;
			// shape carries weight, height and muscle mass in that order, and entries past its end
			// read as 0. A one-entry array {20} gives weight 20, height 0 and muscle mass 0.
			int[] shape = packet.shape ?? new int[0];
			weight = shape.Length > 0 ? shape[0] : 0;
			height = shape.Length > 1 ? shape[1] : 0;
			muscleMass = shape.Length > 2 ? shape[2] : 0;
			breastSize = packet.breastSize;

			noseSize = packet.noseSize;
			nosePosition = packet.nosePosition;
			noseShapes = packet.noseShapes ?? new int[0];
			mouthWidthSize = packet.mouthSize;
			mouthPosition = packet.mouthPosition;
			eyeHeightSize = packet.eyeHeightSize;
			eyeWidthSize = packet.eyeWidthSize;
			// eyePosition holds distance, then height, the same order ToPacket writes.
			int[] eyePosition = packet.eyePosition ?? new int[0];
			eyeDistance = eyePosition.Length > 0 ? eyePosition[0] : 0;
			eyeHeight = eyePosition.Length > 1 ? eyePosition[1] : 0;
			eyebrowShapes = packet.browShapes ?? new int[0];

			// Weapon and accessory objects are made fresh before the dyes are read, because
			// FromCustom below writes dye colours and placements into them. If they were made
			// afterwards, those values would be lost.
			mainWeapon = NewWeapon();
			mainWeapon.id = packet.mainWeapon;
			subWeapon = NewWeapon();
			subWeapon.id = packet.subWeapon;
			headAccessory = new AvatarAccessoryInfo();
			headAccessory.id = packet.headAccessory;
			int[] accessoryIds = packet.accessoryIds ?? new int[0];
			// There are at least AccessoryCount slots even if fewer ids arrive. Two ids give three
			// slots, the last with a fresh AvatarAccessoryInfo; five ids give five slots.
			accessories = NewAccessories(System.Math.Max(AccessoryCount, accessoryIds.Length));
			for (int i = 0; i < accessoryIds.Length; i++) {
				accessories[i].id = accessoryIds[i];
			}

			// Dyes reset to white before customData is applied, so a slot with no entry does not
			// keep the previous look's colours.
			headSubColors = NewColors();
			topSubColors = NewColors();
			bottomSubColors = NewColors();
			rightHandSubColors = NewColors();
			leftHandSubColors = NewColors();
			if (packet.customData != null) {
				for (int i = 0; i < packet.customData.Length; i++) {
					HumanAvatarCustom custom = packet.customData[i];
					// Entries without base data are skipped and leave that slot at its white
					// default.
					if (custom != null && custom.BaseData != null) {
						FromCustom((EquipsIndex)custom.equipIndex, custom.BaseData);
					}
				}
			}
		}

		/// <summary>
		/// The packet to send, in the newest form the client's network version speaks: from 3 with
		/// the hair layers (HumanAvatarPacket3), from 2 with the voice (HumanAvatarPacket2), else
		/// the first form.
		/// </summary>
		public HumanAvatarPacket ToPacket(GameConfigData gameConfigData)
		{
			// All three packet types are handled through the HumanAvatarPacket reference, so the
			// shared fields below are set the same way whichever type was chosen.
			HumanAvatarPacket packet;
			if (gameConfigData.IsNetworkVersionLater(3)) {
				packet = new HumanAvatarPacket3();
				packet.frontHair = ToHairParameter(frontHairId, frontHairAdjusts, frontHairColor, frontHairShadeAddColor, frontHairSubColors);
				packet.backHair = ToHairParameter(backHairId, backHairAdjusts, backHairColor, backHairShadeAddColor, backHairSubColors);
				packet.addHair = ToHairParameter(addHairId, addHairAdjusts, addHairColor, addHairShadeAddColor, addHairSubColors);
			} else if (gameConfigData.IsNetworkVersionLater(2)) {
				packet = new HumanAvatarPacket2();
			} else {
				packet = new HumanAvatarPacket();
			}
			packet.gender = gender;
			packet.VoiceType = voiceType;

			// The list is sized and ordered by the packet's own slots, and each slot is looked up
			// by name among the model's slots. Hair layer ids travel only in the hair parameters
			// of the version 3 branch.
			packet.bodyParts = new int[(int)HumanAvatarPacket.BodyPartsType.Max];
			for (int i = 0; i < packet.bodyParts.Length; i++) {
				packet.bodyParts[i] = GetBodyPartsId(ToBodyPartsType((HumanAvatarPacket.BodyPartsType)i));
			}

			packet.skinColor = ColorToInt(skinColor);
			packet.leftEyeColor = ColorToInt(leftEyeColor);
			packet.rightEyeColor = ColorToInt(rightEyeColor);
			packet.browColor = ColorToInt(eyebrowColor);

			packet.hairColor = ColorToInt(hairColor);
			packet.hairShadeAddColor = ColorToInt(hairShadeAddColor);
			packet.hairSubColors = ColorsToInts(hairSubColors);
			packet.hairAdjust1 = GetAt(hairAdjusts, 0);
			packet.hairAdjust2 = GetAt(hairAdjusts, 1);
			packet.hairAdjust3 = GetAt(hairAdjusts, 2);
			packet.hairAdjust4 = GetAt(hairAdjusts, 3);

			packet.age = age;
			packet.shape = new int[] { weight, height, muscleMass };
			packet.breastSize = breastSize;

			packet.noseSize = noseSize;
			packet.nosePosition = nosePosition;
			// The arrays are cloned so the packet does not share them with this object; later
			// edits here leave a packet already built unchanged.
			packet.noseShapes = (int[])noseShapes.Clone();
			packet.mouthSize = mouthWidthSize;
			packet.mouthPosition = mouthPosition;
			packet.eyeHeightSize = eyeHeightSize;
			packet.eyeWidthSize = eyeWidthSize;
			// These are fixed two-entry and three-entry arrays, in the order FromPacket reads
			// them.
			packet.eyePosition = new int[] { eyeDistance, eyeHeight };
			packet.browShapes = (int[])eyebrowShapes.Clone();

			packet.mainWeapon = mainWeapon.id;
			packet.subWeapon = subWeapon.id;
			packet.headAccessory = headAccessory.id;
			// Every accessory id is sent, but the dye list below stops at AccessoryCount, so a
			// fourth or later accessory carries only its id.
			packet.accessoryIds = new int[accessories.Length];
			for (int i = 0; i < accessories.Length; i++) {
				packet.accessoryIds[i] = accessories[i].id;
			}

			List<HumanAvatarCustom> customs = new List<HumanAvatarCustom>();
			// A weapon with no dyes of its own sends the matching hand's dyes instead: the right
			// hand for the main weapon, the left hand for the sub weapon.
			customs.Add(ToCustom(EquipsIndex.MainWeapon, mainWeapon.subColors ?? rightHandSubColors));
			customs.Add(ToCustom(EquipsIndex.SubWeapon, subWeapon.subColors ?? leftHandSubColors));
			// With a head accessory worn, its dyes, placement, scale and mirror are sent; without
			// one, the plain head dyes go with a neutral placement.
			if (headAccessory.id != 0) {
				customs.Add(ToCustom(EquipsIndex.Head, headAccessory));
			} else {
				customs.Add(ToCustom(EquipsIndex.Head, headSubColors));
			}
			customs.Add(ToCustom(EquipsIndex.Top, topSubColors));
			customs.Add(ToCustom(EquipsIndex.Bottom, bottomSubColors));
			for (int i = 0; i < accessories.Length && i < AccessoryCount; i++) {
				customs.Add(ToCustom(EquipsIndex.Accessory1 + i, accessories[i]));
			}
			packet.customData = customs.ToArray();
			return packet;
		}

		////////////////////////////////////////////////////////////////////
		// 変換

		/// <summary>
		/// A slot of the packet's bodyParts list as the model's slot of the same name.
		/// </summary>
		private static BodyPartsType ToBodyPartsType(HumanAvatarPacket.BodyPartsType slot)
		{
			// Matches by enum name, not by number, so the two enums may order their slots
			// differently. A packet slot name that BodyPartsType lacks makes Enum.Parse throw.
			return (BodyPartsType)System.Enum.Parse(typeof(BodyPartsType), slot.ToString());
		}

		/// <summary>
		/// A colour travels as one int, its RGBA bytes from the highest byte down
		/// (0xRRGGBBAA).
		/// </summary>
		public static int ColorToInt(Color color)
		{
			Color32 c = color;
			// Converting to Color32 gives bytes from 0 to 255, and each is shifted into place. Red
			// 255, green 128, blue 0 and alpha 255 give 0xFF8000FF, which is negative as an int;
			// IntToColor turns it back into the same bytes.
			return (c.r << 24) | (c.g << 16) | (c.b << 8) | c.a;
		}

		public static Color IntToColor(int value)
		{
			// Each shift brings one byte to the bottom, and the byte cast drops the higher bits,
			// so a negative value decodes correctly.
			return new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
		}

		private static int[] ColorsToInts(Color[] colors)
		{
			int[] values = new int[colors.Length];
			for (int i = 0; i < colors.Length; i++) {
				values[i] = ColorToInt(colors[i]);
			}
			return values;
		}

		private static Color[] IntsToColors(int[] values)
		{
			// A missing list becomes four white colours, whereas BytesToColors returns an empty
			// array for missing input.
			if (values == null) {
				return NewColors();
			}
			Color[] colors = new Color[values.Length];
			for (int i = 0; i < values.Length; i++) {
				colors[i] = IntToColor(values[i]);
			}
			return colors;
		}

		/// <summary>
		/// Dyed sub colours travel as bytes, four (R, G, B, A) per colour.
		/// </summary>
		private static byte[] ColorsToBytes(Color32[] colors)
		{
			// Colour i takes bytes 4i to 4i+3, so two colours make eight bytes.
			byte[] bytes = new byte[colors.Length * 4];
			for (int i = 0; i < colors.Length; i++) {
				bytes[i * 4 + 0] = colors[i].r;
				bytes[i * 4 + 1] = colors[i].g;
				bytes[i * 4 + 2] = colors[i].b;
				bytes[i * 4 + 3] = colors[i].a;
			}
			return bytes;
		}

		private static Color32[] BytesToColors(byte[] bytes)
		{
			if (bytes == null) {
				return new Color32[0];
			}
			// Integer division drops a trailing partial colour: ten bytes give two colours, and
			// the last two bytes are ignored.
			Color32[] colors = new Color32[bytes.Length / 4];
			for (int i = 0; i < colors.Length; i++) {
				colors[i] = new Color32(bytes[i * 4 + 0], bytes[i * 4 + 1], bytes[i * 4 + 2], bytes[i * 4 + 3]);
			}
			return colors;
		}

		private static Color[] ToColors(Color32[] colors)
		{
			Color[] result = new Color[colors.Length];
			for (int i = 0; i < colors.Length; i++) {
				result[i] = colors[i];
			}
			return result;
		}

		private static Color32[] ToColor32s(Color[] colors)
		{
			Color32[] result = new Color32[colors.Length];
			for (int i = 0; i < colors.Length; i++) {
				result[i] = colors[i];
			}
			return result;
		}

		private void FromHairParameter(HumanAvatarHairCustomParameter param, ref int id, out int[] adjusts, out Color color, out Color shadeAddColor, out Color[] subColors)
		{
			if (param == null) {
				// With no parameter the layer copies the main hair, using cloned arrays so a later
				// edit to one layer leaves the other alone. id is left as it was, which FromPacket
				// has already reset to 0.
				adjusts = (int[])hairAdjusts.Clone();
				color = hairColor;
				shadeAddColor = hairShadeAddColor;
				subColors = (Color[])hairSubColors.Clone();
				return;
			}
			id = param.hairId;
			// A missing adjust list becomes four zeros, and a missing sub colour list becomes four
			// white colours through IntsToColors.
			adjusts = param.hairAdjusts ?? new int[HairAdjustCount];
			color = IntToColor(param.hairColor);
			shadeAddColor = IntToColor(param.hairShadeAddColor);
			subColors = IntsToColors(param.hairSubColors);
		}

		private static HumanAvatarHairCustomParameter ToHairParameter(int id, int[] adjusts, Color color, Color shadeAddColor, Color[] subColors)
		{
			HumanAvatarHairCustomParameter param = new HumanAvatarHairCustomParameter();
			param.hairId = id;
			param.hairAdjusts = (int[])adjusts.Clone();
			param.hairColor = ColorToInt(color);
			param.hairShadeAddColor = ColorToInt(shadeAddColor);
			param.hairSubColors = ColorsToInts(subColors);
			return param;
		}

		private void FromCustom(EquipsIndex equipIndex, ItemCustomBase data)
		{
			// Decoded once here; each use below takes its own ToColors copy, so a weapon and its
			// hand never share one array.
			Color32[] colors = BytesToColors(data.SubColor);
			switch (equipIndex) {
			case EquipsIndex.MainWeapon:
				mainWeapon.subColors = ToColors(colors);
				rightHandSubColors = ToColors(colors);
				break;
			case EquipsIndex.SubWeapon:
				subWeapon.subColors = ToColors(colors);
				leftHandSubColors = ToColors(colors);
				break;
			case EquipsIndex.Head:
				// The head slot sets both the head accessory and the plain head dyes, because
				// ToPacket picks one of the two by whether an accessory is worn.
				FromCustom(headAccessory, data, colors);
				headSubColors = ToColors(colors);
				break;
			case EquipsIndex.Top:
				topSubColors = ToColors(colors);
				break;
			case EquipsIndex.Bottom:
				bottomSubColors = ToColors(colors);
				break;
			case EquipsIndex.Accessory1:
			case EquipsIndex.Accessory2:
			case EquipsIndex.Accessory3:
				// The offset from Accessory1 picks the accessory slot, and the array FromPacket
				// made has at least AccessoryCount entries.
				FromCustom(accessories[equipIndex - EquipsIndex.Accessory1], data, colors);
				break;
			}
		}

		private static void FromCustom(AvatarAccessoryInfo info, ItemCustomBase data, Color32[] colors)
		{
			info.subColors = colors;
			// A missing position or rotation defaults to zero and a missing scale to one, so an
			// accessory without placement data gets a neutral placement.
			info.position = ToVector3(data.Position, Vector3.zero);
			info.rotation = ToVector3(data.Rotation, Vector3.zero);
			info.scale = ToVector3(data.Scale, Vector3.one);
			info.mirror = data.Mirror;
			// Without standard position data, the standard position is
			// AccessoryStandardPositionType.None.
			info.standardPosition = data.AccessoryStandardPosition != null ? data.AccessoryStandardPosition.Type : AccessoryStandardPositionType.None;
		}

		private static HumanAvatarCustom ToCustom(EquipsIndex equipIndex, Color[] colors)
		{
			// Plain dyes go with a neutral placement: zero position and rotation, unit scale, no
			// mirror and no standard position.
			ItemCustomBase data = new ItemCustomBase(ColorsToBytes(ToColor32s(colors)), Vector3.zero, Vector3.zero, Vector3.one, false, AccessoryStandardPositionType.None);
			return new HumanAvatarCustom((int)equipIndex, data);
		}

		private static HumanAvatarCustom ToCustom(EquipsIndex equipIndex, AvatarAccessoryInfo info)
		{
			ItemCustomBase data = new ItemCustomBase(ColorsToBytes(info.subColors), info.position, info.rotation, info.scale, info.mirror, info.standardPosition);
			return new HumanAvatarCustom((int)equipIndex, data);
		}

		private static Vector3 ToVector3(Vector3Packet packet, Vector3 defaultValue)
		{
			return packet != null ? new Vector3(packet.x, packet.y, packet.z) : defaultValue;
		}

		private static int GetAt(int[] values, int index)
		{
			// Indices past the end read as 0.
			return index < values.Length ? values[index] : 0;
		}

		private static Color[] NewColors()
		{
			Color[] colors = new Color[SubColorCount];
			for (int i = 0; i < colors.Length; i++) {
				colors[i] = Color.white;
			}
			return colors;
		}

		private static AvatarWeaponInfo NewWeapon()
		{
			AvatarWeaponInfo info = new AvatarWeaponInfo();
			info.Clear();
			return info;
		}

		private static AvatarAccessoryInfo[] NewAccessories(int count)
		{
			// Each entry is a separate new object and never null, so FromPacket and ToPacket can
			// read or set id in any slot.
			AvatarAccessoryInfo[] infos = new AvatarAccessoryInfo[count];
			for (int i = 0; i < count; i++) {
				infos[i] = new AvatarAccessoryInfo();
			}
			return infos;
		}
	}
}
