/*
 * Tests standalone helpers that need no shared setup. They cover CharCode's width, surrogate, kana
 * and hex handling, FloatInt's shared bits, ArrayExtension's in-place edits, and both state
 * machines. The rest cover the crypt value types, the element cycle, PvPWarpInfo's byte layout and
 * FixedString's reuse of one string.
 */
using System.Collections.Generic;
using Briletro;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	public class UtilityTests
	{
		[Fact]
		public void CharCodeMeasuresHalfAndFullWidth()
		{
			Assert.True(CharCode.IsHankaku('a'));
			Assert.True(CharCode.IsHankaku('\uFF71'));	// half-width katakana a
			Assert.False(CharCode.IsHankaku('ア'));
			// Half-width characters count 1 byte and full-width 2: 1 + 1 + 2 = 4.
			Assert.Equal(4, CharCode.GetStringLengthByte("a\uFF71ア"));
			// With 3 bytes, あ would need bytes 3 and 4, so it is left out; with 4 it fits.
			Assert.Equal("ab", CharCode.GetLeftByteString("abあ", 3));
			Assert.Equal("abあ", CharCode.GetLeftByteString("abあ", 4));
		}

		[Fact]
		public void CharCodeJoinsAndSplitsSurrogatePairs()
		{
			string smile = "\uD83D\uDE00";
			// 0x10000 + (0xD83D - 0xD800) * 0x400 + (0xDE00 - 0xDC00) = 0x10000 + 0xF400 + 0x200 =
			// 0x1F600.
			Assert.Equal(0x1F600, CharCode.GetSurrogatePair(smile, 0));
			Assert.Equal('\uD83D', CharCode.GetHighSurrogate(0x1F600));
			Assert.Equal('\uDE00', CharCode.GetLowSurrogate(0x1F600));
			// Emoji and variation selectors go; a lone surrogate half becomes '?'.
			Assert.Equal("ab?c\U00020BB7", CharCode.RemoveEmoji("a" + smile + "\uFE0Fb\uD800c\U00020BB7"));
		}

		[Fact]
		public void CharCodeConvertsKana()
		{
			Assert.Equal('ぁ', CharCode.JapaneseToLower('あ'));
			Assert.Equal('ツ', CharCode.JapaneseToUpper('ッ'));
			Assert.Equal('が', CharCode.ToVoicedConsonant('か'));
			Assert.Equal('ヅ', CharCode.ToVoicedConsonant('ツ'));
			Assert.Equal('ぽ', CharCode.ToSemiVoicedConsonant('ほ'));
			// Characters with no voiced form come back unchanged.
			Assert.Equal('ん', CharCode.ToVoicedConsonant('ん'));
			// The long-vowel mark is kept, and small kana map to small kana.
			Assert.Equal("ヒラガナーァン", CharCode.HiraganaToKatakana("ひらがなーぁん"));
			Assert.Equal("かたかなー", CharCode.KatakanaToHiragana("カタカナー"));
		}

		[Fact]
		public void CharCodeReadsAndWritesHex()
		{
			// Leading hex digits are read in either case until the first other character: "1fz9"
			// stops at z, and "0x1F" stops at x after 0.
			Assert.Equal(31, CharCode.HexToInt("1F"));
			Assert.Equal(31, CharCode.HexToInt("1fz9"));
			Assert.Equal(0, CharCode.HexToInt("0x1F"));
			// The char overload returns -1 for a non-hex digit.
			Assert.Equal(-1, CharCode.HexToInt('g'));
			Assert.Equal("0xff", CharCode.IntToHex(255));
			// IntToHex prints the two's-complement bits in lower case with a 0x prefix.
			Assert.Equal("0xffffffff", CharCode.IntToHex(-1));
		}

		[Fact]
		public void FloatIntSharesTheBitsOfAFloat()
		{
			var u = new FloatInt();
			u.f = 1.0f;
			// 1.0f has sign 0, exponent 127 and mantissa 0, giving 0x3F800000; 0xC0000000 is sign
			// 1, exponent 128, which is -2.0f.
			Assert.Equal(0x3F800000, u.i);
			u.i = unchecked((int)0xC0000000);
			Assert.Equal(-2.0f, u.f);
		}

		[Fact]
		public void ArrayExtensionInsertsAndRemoves()
		{
			int[] a = { 1, 2, 3, 4 };
			// Inserting at index equal to the length appends.
			ArrayExtension.Insert(ref a, 4, 5);
			ArrayExtension.Insert(ref a, 0, 0);
			Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, a);
			ArrayExtension.RemoveAt(ref a, 2);
			Assert.Equal(new[] { 0, 1, 3, 4, 5 }, a);
			// RemoveRange(1, 3) drops 1, 3 and 4; Resize then fills the new slot with 0.
			ArrayExtension.RemoveRange(ref a, 1, 3);
			Assert.Equal(new[] { 0, 5 }, a);
			ArrayExtension.Resize(ref a, 3);
			Assert.Equal(new[] { 0, 5, 0 }, a);
		}

		[Fact]
		public void UIStateMachineExitsBeforeEntering()
		{
			var log = new List<string>();
			var sm = new UIStateMachine();
			sm.Add(1, () => log.Add("enter1"), () => log.Add("update1"), () => log.Add("exit1"));
			// Null callbacks are allowed: state 2 has no update or exit.
			sm.Add(2, () => log.Add("enter2"), null, null);
			sm.Update();
			Assert.False(sm.IsSetCurrentState);
			sm.SetState(1);
			sm.Update();
			sm.SetState(2);
			sm.Update();
			Assert.Equal(2, sm.CurrentState);
			Assert.Equal(new[] { "enter1", "update1", "exit1", "enter2" }, log);
			// Clear removes the registered states as well as the current one, so SetState(1) then
			// throws.
			sm.Clear();
			Assert.False(sm.IsSetCurrentState);
			Assert.Throws<KeyNotFoundException>(() => sm.SetState(1));
		}

		enum Mode { Load, Talk }

		[Fact]
		public void GenericUIStateMachineKeysByEnum()
		{
			var log = new List<string>();
			var sm = new UIStateMachine<Mode>();
			sm.Add(Mode.Load, () => log.Add("enterLoad"), () => log.Add("updateLoad"), () => log.Add("exitLoad"));
			sm.Add(Mode.Talk, () => log.Add("enterTalk"), () => log.Add("updateTalk"), null);
			sm.SetState(Mode.Load);
			// Here the switch happens inside SetState: Load is entered and left before any Update,
			// and only Talk's update runs.
			sm.SetState(Mode.Talk);
			sm.Update();
			Assert.Equal(Mode.Talk, sm.CurrentState);
			Assert.Equal(new[] { "enterLoad", "exitLoad", "enterTalk", "updateTalk" }, log);
			// Adding a state already present throws.
			Assert.Throws<System.ArgumentException>(() => sm.Add(Mode.Talk, null, null, null));
		}

		[Fact]
		public void CryptorValuesComeBackAsStored()
		{
			var i = new CryptInt(-123456);
			Assert.Equal(-123456, i.GetValue());
			i.SetValue(42);
			Assert.Equal(42, i.GetValue());
			var f = new CryptFloat(3.5f);
			Assert.Equal(3.5f, f.GetValue());
			f.SetValue(-0.125f);
			Assert.Equal(-0.125f, f.GetValue());
			// A value built with no argument still stores and returns what is set later.
			var unset = new CryptFloat();
			unset.SetValue(2.0f);
			Assert.Equal(2.0f, unset.GetValue());
			var s = new CryptString("秘密の名前 name");
			Assert.Equal("秘密の名前 name", s.GetValue());
			s.SetValue("");
			Assert.Equal("", s.GetValue());
			// Encrypt's output differs from its input.
			Assert.NotEqual("abc", CryptString.Encrypt("abc", "12"));
		}

		[Fact]
		public void ElementsBeatEachOtherInACycle()
		{
			// Fire beats wind, wind beats earth, earth beats water, water beats fire.
			var cycle = new[] { ElementalType.Fire, ElementalType.Wind, ElementalType.Earth, ElementalType.Water };
			for (int i = 0; i < cycle.Length; i++)
			{
				// Each element beats the next in the cycle and loses to it in reverse, while the
				// one two steps on is neutral.
				var next = cycle[(i + 1) % cycle.Length];
				Assert.Equal(ElementalWeakType.Weak, ElementalUtil.GetWeak(cycle[i], next));
				Assert.Equal(ElementalWeakType.ReverseWeak, ElementalUtil.GetWeak(next, cycle[i]));
				Assert.Equal(ElementalWeakType.Normal, ElementalUtil.GetWeak(cycle[i], cycle[(i + 2) % cycle.Length]));
			}
			// Ether has no place in the cycle and meets Fire as Normal.
			Assert.Equal(ElementalWeakType.Normal, ElementalUtil.GetWeak(ElementalType.Ether, ElementalType.Fire));
		}

		[Fact]
		public void PvPWarpInfoKeepsEachFieldInItsOwnBytes()
		{
			var info = new PvPWarpInfo();
			info.SetPvPFlag(PvPFlag.Active | PvPFlag.Battle);
			info.SetMapId(63);
			info.SetPosition(new UnityEngine.Vector3(1.5f, -2f, 3.25f));
			info.SetRotation(90f);
			var copy = new PvPWarpInfo();
			// Copying only the work bytes carries every field, so all of them live in that array.
			System.Array.Copy(info.work, copy.work, copy.work.Length);
			Assert.Equal(PvPFlag.Active | PvPFlag.Battle, copy.GetPvPFlag());
			Assert.Equal(63, copy.GetMapId());
			Assert.Equal(new UnityEngine.Vector3(1.5f, -2f, 3.25f), copy.GetPosition());
			Assert.Equal(90f, copy.GetRotation());
		}

		[Fact]
		public void FixedStringRewritesOneStringInPlace()
		{
			var text = new UnityEngine.GameObject("label").AddComponent<UnityEngine.UI.Text>();
			// The string has a fixed length of 16 padded with '\0', and Append(5L, 3) pads with
			// zeros to 3 digits.
			var label = new FixedString(16);
			label.Append("HP ").Append(-42L).Append('/').Append(5L, 3);
			label.Draw(text);
			string first = text.text;
			Assert.Equal("HP -42/005", first.TrimEnd('\0'));
			Assert.Equal(16, first.Length);
			label.Clear();
			label.Append(2.5).Append(' ').Append(-3.25).Append(' ').Append(7.0).Append(' ').Append(2.3f);
			label.Draw(text);
			// The Text keeps the same string object after the rewrite; doubles print without
			// trailing zeros, so 7.0 shows as 7.
			Assert.Same(first, text.text);
			Assert.Equal("2.5 -3.25 7 2.3", text.text.TrimEnd('\0'));
		}
	}
}
