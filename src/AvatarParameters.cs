/*
 * Serializes a character's appearance as a count-prefixed list of code/value pairs.
 * HumanAvatarPacket holds the fields and the one Read that all three classes share; because Read
 * dispatches on each code, entries may arrive in any order or subset, and unknown codes are
 * skipped. The three Write overrides build on each other: the base writes 30 fixed pairs,
 * HumanAvatarPacket2 adds the voice byte under code 0 for 31, and HumanAvatarPacket3 also adds
 * each hair sub-packet that is non-null. Each Write must declare a count equal to the pairs it
 * emits, because the receiving Read loops exactly that many times.
 */
namespace Briletro
{
    /// <summary>
    /// Fields whose code never arrives keep their C# defaults: 0 for ints, null for arrays and
    /// nested packets, and the zero value for gender.
    /// </summary>
    public class HumanAvatarPacket : ParameterPacketBase
    {
        /// <summary>
        /// Sent as a plain int and cast back on read, so the wire carries the enum's numeric value,
        /// not its name.
        /// </summary>
        public GenderType gender;
        public int hairColor;
        /// <summary>
        /// Array fields stay null until they are read or assigned. Every Write below reads each
        /// array's Length, so all of them must be set before any Write is called.
        /// </summary>
        public int[] hairSubColors;
        public int hairShadeAddColor;
        public int leftEyeColor;
        public int rightEyeColor;
        public int browColor;
        public int skinColor;
        public int age;
        public int[] shape;
        public int hairAdjust1;
        public int hairAdjust2;
        public int hairAdjust3;
        public int hairAdjust4;
        public int noseSize;
        public int nosePosition;
        public int[] noseShapes;
        public int mouthSize;
        public int mouthPosition;
        public int eyeHeightSize;
        public int eyeWidthSize;
        public int[] eyePosition;
        public int[] browShapes;
        public int breastSize;
        public int[] accessoryIds;
        public int[] bodyParts;
        public int subWeapon;
        public int mainWeapon;
        public int headAccessory;
        /// <summary>
        /// Nested packets under code 241. Each element is decoded and encoded by
        /// HumanAvatarCustom's own Read and Write.
        /// </summary>
        public HumanAvatarCustom[] customData;

        /// <summary>
        /// Read accepts it under code 0. Only HumanAvatarPacket2 and HumanAvatarPacket3 write it,
        /// so a base HumanAvatarPacket never sends this value.
        /// </summary>
        public byte VoiceType;

        /// <summary>
        /// The three hair parts use codes 211, 221 and 231. Only HumanAvatarPacket3 writes them,
        /// and each only when it is not null, so null means the part is absent.
        /// </summary>
        public HumanAvatarHairCustomParameter frontHair;
        public HumanAvatarHairCustomParameter backHair;
        public HumanAvatarHairCustomParameter addHair;

        public HumanAvatarPacket() { }

        // Readメソッド
        public override void Read(NetworkReader reader)
        {
            // The event code is consumed and discarded before the count, so the reader must be
            // positioned at the very start of this packet.
            reader.ReadEventCode();

            // Each of the parameterCount entries is a code byte followed by a value whose type the
            // code decides. If a code appears twice, the later value overwrites the earlier one.
            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                byte parameterCode = reader.ReadParameterCode();
                // The cases are not in numeric order; only the code-to-field mapping matters. It
                // must match the codes and value types used by all three Write overrides.
                switch (parameterCode)
                {
                    case 122:
                        // There is no range check on this cast, so an int outside GenderType's
                        // named members is kept as it is.
                        this.gender = (GenderType)reader.ReadPackInt32();
                        break;
                    case 127:
                        this.hairColor = reader.ReadPackInt32();
                        break;
                    case 161:
                        this.hairSubColors = reader.ReadIntArray();
                        break;
                    case 162:
                        this.hairShadeAddColor = reader.ReadPackInt32();
                        break;
                    case 129:
                        this.leftEyeColor = reader.ReadPackInt32();
                        break;
                    case 130:
                        this.rightEyeColor = reader.ReadPackInt32();
                        break;
                    case 131:
                        this.browColor = reader.ReadPackInt32();
                        break;
                    case 132:
                        this.skinColor = reader.ReadPackInt32();
                        break;
                    case 133:
                        this.age = reader.ReadPackInt32();
                        break;
                    case 134:
                        this.shape = reader.ReadIntArray();
                        break;
                    case 135:
                        this.hairAdjust1 = reader.ReadPackInt32();
                        break;
                    case 136:
                        this.hairAdjust2 = reader.ReadPackInt32();
                        break;
                    case 137:
                        this.hairAdjust3 = reader.ReadPackInt32();
                        break;
                    case 138:
                        this.hairAdjust4 = reader.ReadPackInt32();
                        break;
                    case 139:
                        this.noseSize = reader.ReadPackInt32();
                        break;
                    case 140:
                        this.nosePosition = reader.ReadPackInt32();
                        break;
                    case 163:
                        this.noseShapes = reader.ReadIntArray();
                        break;
                    case 141:
                        this.mouthSize = reader.ReadPackInt32();
                        break;
                    case 142:
                        this.mouthPosition = reader.ReadPackInt32();
                        break;
                    case 143:
                        this.eyeHeightSize = reader.ReadPackInt32();
                        break;
                    case 144:
                        this.eyeWidthSize = reader.ReadPackInt32();
                        break;
                    case 145:
                        this.eyePosition = reader.ReadIntArray();
                        break;
                    case 146:
                        this.browShapes = reader.ReadIntArray();
                        break;
                    case 156:
                        this.breastSize = reader.ReadPackInt32();
                        break;
                    case 147:
                        this.accessoryIds = reader.ReadIntArray();
                        break;
                    case 149:
                        this.bodyParts = reader.ReadIntArray();
                        break;
                    case 150:
                        this.subWeapon = reader.ReadPackInt32();
                        break;
                    case 151:
                        this.mainWeapon = reader.ReadPackInt32();
                        break;
                    case 251:
                        this.headAccessory = reader.ReadPackInt32();
                        break;
                    case 241:
                        // Reads a length-prefixed array, with each element parsed by
                        // HumanAvatarCustom's Read.
                        this.customData = reader.ReadParameterPacketArray<HumanAvatarCustom>();
                        break;

                    case 0://声の種類 0が基本で、新しく作られればその都度増えていく
                        // Read as a single byte to match the WriteByte in the subclasses, so the
                        // value can range from 0 to 255.
                        this.VoiceType = reader.ReadByte();
                        break;

                    case 211:
                        // Each hair part is a nested packet with its own count and codes, decoded
                        // by HumanAvatarHairCustomParameter's Read.
                        frontHair = reader.ReadParameterPacket<HumanAvatarHairCustomParameter>();
                        break;
                    case 221:
                        backHair = reader.ReadParameterPacket<HumanAvatarHairCustomParameter>();
                        break;
                    case 231:
                        addHair = reader.ReadParameterPacket<HumanAvatarHairCustomParameter>();
                        break;

                    default:
                        // Skipping an unrecognised code consumes its value, so the pairs that
                        // follow stay aligned and a packet with extra codes still decodes.
                        reader.SkipParameter();
                        break;
                }
            }
        }

        // Writeメソッド
        public override void Write(NetworkWriter writer)
        {
            // The header is the request code and then the count. The 30 declared here matches the
            // 30 code/value pairs written below; adding or removing a pair means changing this
            // number too.
            writer.WriteRequestCode(RequestCode.Parameter);
            writer.WriteParameterCount(30);

            writer.WriteParameterCode(122);
            writer.WriteInt((int)this.gender);
            writer.WriteParameterCode(127);
            writer.WriteInt(this.hairColor);

            writer.WriteParameterCode(161);
            // hairSubColors is written in full, from offset 0 to its length. A null array throws
            // here after earlier pairs have already gone to the writer.
            writer.WriteIntArray(this.hairSubColors, 0, hairSubColors.Length);

            writer.WriteParameterCode(162);
            writer.WriteInt(this.hairShadeAddColor);

            writer.WriteParameterCode(129);
            writer.WriteInt(this.leftEyeColor);
            writer.WriteParameterCode(130);
            writer.WriteInt(this.rightEyeColor);
            writer.WriteParameterCode(131);
            writer.WriteInt(this.browColor);
            writer.WriteParameterCode(132);
            writer.WriteInt(this.skinColor);
            writer.WriteParameterCode(133);
            // Scalar ints go out through WriteInt and come back through ReadPackInt32 in Read; the
            // same pairing is used for every int field in this method.
            writer.WriteInt(this.age);
            writer.WriteParameterCode(134);
            writer.WriteIntArray(this.shape, 0, this.shape.Length);
            writer.WriteParameterCode(135);
            writer.WriteInt(this.hairAdjust1);
            writer.WriteParameterCode(136);
            writer.WriteInt(this.hairAdjust2);
            writer.WriteParameterCode(137);
            writer.WriteInt(this.hairAdjust3);
            writer.WriteParameterCode(138);
            writer.WriteInt(this.hairAdjust4);
            writer.WriteParameterCode(139);
            writer.WriteInt(this.noseSize);
            writer.WriteParameterCode(140);
            writer.WriteInt(this.nosePosition);
            writer.WriteParameterCode(163);
            writer.WriteIntArray(this.noseShapes, 0, this.noseShapes.Length);
            writer.WriteParameterCode(141);
            writer.WriteInt(this.mouthSize);
            writer.WriteParameterCode(142);
            writer.WriteInt(this.mouthPosition);
            writer.WriteParameterCode(143);
            writer.WriteInt(this.eyeHeightSize);
            writer.WriteParameterCode(144);
            writer.WriteInt(this.eyeWidthSize);
            writer.WriteParameterCode(145);
            writer.WriteIntArray(this.eyePosition, 0, this.eyePosition.Length);
            writer.WriteParameterCode(146);
            writer.WriteIntArray(this.browShapes, 0, this.browShapes.Length);
            writer.WriteParameterCode(156);
            writer.WriteInt(this.breastSize);
            writer.WriteParameterCode(147);
            writer.WriteIntArray(this.accessoryIds, 0, this.accessoryIds.Length);
            writer.WriteParameterCode(149);
            writer.WriteIntArray(this.bodyParts, 0, this.bodyParts.Length);
            writer.WriteParameterCode(150);
            writer.WriteInt(this.subWeapon);
            writer.WriteParameterCode(151);
            writer.WriteInt(this.mainWeapon);
            writer.WriteParameterCode(251);
            writer.WriteInt(this.headAccessory);
            writer.WriteParameterCode(241);
            // customData is the last of the 30 pairs and is written in full; a null array throws
            // just like the int arrays above.
            writer.WriteParameterPacketArray<HumanAvatarCustom>(this.customData, 0, this.customData.Length);
        }

        /// <summary>
        /// Max follows the seven part names, so its value is 7, the number of members declared
        /// before it.
        /// </summary>
        public enum BodyPartsType
        {
            Face,
            Hair,
            Top,
            Bottom,
            Head,
            RightHand,
            LeftHand,
            Max,
        }
    }

    /// <summary>
    /// Inherits every field and the base Read unchanged. Only Write differs: it writes the same 30
    /// pairs in the same order, then appends the voice byte.
    /// </summary>
    public class HumanAvatarPacket2 : HumanAvatarPacket
    {
        public HumanAvatarPacket2() { }

        public override void Write(NetworkWriter writer)
        {
            writer.WriteRequestCode(RequestCode.Parameter);
            // 31 is the base class's 30 pairs plus the voice pair under code 0.
            writer.WriteParameterCount(31);

            writer.WriteParameterCode(122);
            writer.WriteInt((int)this.gender);
            writer.WriteParameterCode(127);
            writer.WriteInt(this.hairColor);

            writer.WriteParameterCode(161);
            // Like the base Write, every array field here must be non-null because its Length is
            // read.
            writer.WriteIntArray(this.hairSubColors, 0, hairSubColors.Length);

            writer.WriteParameterCode(162);
            writer.WriteInt(this.hairShadeAddColor);

            writer.WriteParameterCode(129);
            writer.WriteInt(this.leftEyeColor);
            writer.WriteParameterCode(130);
            writer.WriteInt(this.rightEyeColor);
            writer.WriteParameterCode(131);
            writer.WriteInt(this.browColor);
            writer.WriteParameterCode(132);
            writer.WriteInt(this.skinColor);
            writer.WriteParameterCode(133);
            writer.WriteInt(this.age);
            writer.WriteParameterCode(134);
            writer.WriteIntArray(this.shape, 0, this.shape.Length);
            writer.WriteParameterCode(135);
            writer.WriteInt(this.hairAdjust1);
            writer.WriteParameterCode(136);
            writer.WriteInt(this.hairAdjust2);
            writer.WriteParameterCode(137);
            writer.WriteInt(this.hairAdjust3);
            writer.WriteParameterCode(138);
            writer.WriteInt(this.hairAdjust4);
            writer.WriteParameterCode(139);
            writer.WriteInt(this.noseSize);
            writer.WriteParameterCode(140);
            writer.WriteInt(this.nosePosition);
            writer.WriteParameterCode(163);
            writer.WriteIntArray(this.noseShapes, 0, this.noseShapes.Length);
            writer.WriteParameterCode(141);
            writer.WriteInt(this.mouthSize);
            writer.WriteParameterCode(142);
            writer.WriteInt(this.mouthPosition);
            writer.WriteParameterCode(143);
            writer.WriteInt(this.eyeHeightSize);
            writer.WriteParameterCode(144);
            writer.WriteInt(this.eyeWidthSize);
            writer.WriteParameterCode(145);
            writer.WriteIntArray(this.eyePosition, 0, this.eyePosition.Length);
            writer.WriteParameterCode(146);
            writer.WriteIntArray(this.browShapes, 0, this.browShapes.Length);
            writer.WriteParameterCode(156);
            writer.WriteInt(this.breastSize);
            writer.WriteParameterCode(147);
            writer.WriteIntArray(this.accessoryIds, 0, this.accessoryIds.Length);
            writer.WriteParameterCode(149);
            writer.WriteIntArray(this.bodyParts, 0, this.bodyParts.Length);
            writer.WriteParameterCode(150);
            writer.WriteInt(this.subWeapon);
            writer.WriteParameterCode(151);
            writer.WriteInt(this.mainWeapon);
            writer.WriteParameterCode(251);
            writer.WriteInt(this.headAccessory);
            writer.WriteParameterCode(241);
            writer.WriteParameterPacketArray<HumanAvatarCustom>(this.customData, 0, this.customData.Length);

            //声の種類 0が基本で、新しく作られればその都度増えていく
            writer.WriteParameterCode(0);
            // Written as one byte, matching the ReadByte under code 0 in the inherited Read.
            writer.WriteByte(this.VoiceType);
        }
    }
    /// <summary>
    /// Extends HumanAvatarPacket2's output with the optional hair parts. It still relies on the
    /// inherited Read, which already decodes codes 211, 221 and 231.
    /// </summary>
    public class HumanAvatarPacket3 : HumanAvatarPacket2
    {
        public HumanAvatarPacket3() { }

        public override void Write(NetworkWriter writer)
        {
            // Starts from the 31 pairs that are written unconditionally and adds one for each hair
            // part present. For example, with frontHair and addHair set and backHair null, the
            // count is 31 + 2 = 33.
            int cnt = 31;
            if (this.frontHair != null)
            {
                cnt++;
            }

            if (this.backHair != null)
            {
                cnt++;
            }

            if (this.addHair != null)
            {
                cnt++;
            }


            // The header is written only after cnt is final, because the count precedes every pair
            // on the wire.
            writer.WriteRequestCode(RequestCode.Parameter);
            writer.WriteParameterCount(cnt);

            writer.WriteParameterCode(122);
            writer.WriteInt((int)this.gender);
            writer.WriteParameterCode(127);
            writer.WriteInt(this.hairColor);

            writer.WriteParameterCode(161);
            writer.WriteIntArray(this.hairSubColors, 0, hairSubColors.Length);

            writer.WriteParameterCode(162);
            writer.WriteInt(this.hairShadeAddColor);

            writer.WriteParameterCode(129);
            writer.WriteInt(this.leftEyeColor);
            writer.WriteParameterCode(130);
            writer.WriteInt(this.rightEyeColor);
            writer.WriteParameterCode(131);
            writer.WriteInt(this.browColor);
            writer.WriteParameterCode(132);
            writer.WriteInt(this.skinColor);
            writer.WriteParameterCode(133);
            writer.WriteInt(this.age);
            writer.WriteParameterCode(134);
            writer.WriteIntArray(this.shape, 0, this.shape.Length);
            writer.WriteParameterCode(135);
            writer.WriteInt(this.hairAdjust1);
            writer.WriteParameterCode(136);
            writer.WriteInt(this.hairAdjust2);
            writer.WriteParameterCode(137);
            writer.WriteInt(this.hairAdjust3);
            writer.WriteParameterCode(138);
            writer.WriteInt(this.hairAdjust4);
            writer.WriteParameterCode(139);
            writer.WriteInt(this.noseSize);
            writer.WriteParameterCode(140);
            writer.WriteInt(this.nosePosition);
            writer.WriteParameterCode(163);
            writer.WriteIntArray(this.noseShapes, 0, this.noseShapes.Length);
            writer.WriteParameterCode(141);
            writer.WriteInt(this.mouthSize);
            writer.WriteParameterCode(142);
            writer.WriteInt(this.mouthPosition);
            writer.WriteParameterCode(143);
            writer.WriteInt(this.eyeHeightSize);
            writer.WriteParameterCode(144);
            writer.WriteInt(this.eyeWidthSize);
            writer.WriteParameterCode(145);
            writer.WriteIntArray(this.eyePosition, 0, this.eyePosition.Length);
            writer.WriteParameterCode(146);
            writer.WriteIntArray(this.browShapes, 0, this.browShapes.Length);
            writer.WriteParameterCode(156);
            writer.WriteInt(this.breastSize);
            writer.WriteParameterCode(147);
            writer.WriteIntArray(this.accessoryIds, 0, this.accessoryIds.Length);
            writer.WriteParameterCode(149);
            writer.WriteIntArray(this.bodyParts, 0, this.bodyParts.Length);
            writer.WriteParameterCode(150);
            writer.WriteInt(this.subWeapon);
            writer.WriteParameterCode(151);
            writer.WriteInt(this.mainWeapon);
            writer.WriteParameterCode(251);
            writer.WriteInt(this.headAccessory);
            writer.WriteParameterCode(241);
            writer.WriteParameterPacketArray<HumanAvatarCustom>(this.customData, 0, this.customData.Length);

            //声の種類 0が基本で、新しく作られればその都度増えていく
            writer.WriteParameterCode(0);
            writer.WriteByte(this.VoiceType);

            // Each hair pair is written under the same null test that increased cnt, so the
            // declared count always equals the number of pairs emitted.
            if (this.frontHair != null)
            {
                writer.WriteParameterCode(211);
                // The nested packet carries its own request code and count, written by
                // HumanAvatarHairCustomParameter's Write.
                writer.WriteParameterPacket(this.frontHair);
            }
            if (this.backHair != null)
            {
                writer.WriteParameterCode(221);
                writer.WriteParameterPacket(this.backHair);
            }
            if (this.addHair != null)
            {
                writer.WriteParameterCode(231);
                writer.WriteParameterPacket(this.addHair);
            }
        }
    }
}
