/*
 * Tests TextUtil's string helpers with literal arguments or with small Message tables. Messages
 * builds each table from lines of an id, a tab and the text, so every case states exactly the
 * texts it reads. Replace keeps its words in numbered slots that outlive a call, which the first
 * test relies on. The command tests read the emotion and stamp masters from GlobalData.
 */
using System;
using Briletro;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	// TextUtil: placeholder tags, place names, time texts, map display names and chat commands.
	public class TextUtilTests
	{
		/// <summary>
		/// Loads table text with one entry per line, id and text split by a tab.
		/// </summary>
		static Message Messages(string table)
		{
			var message = new Message("none");
			message.Load(table);
			return message;
		}

		[Fact]
		public void ReplaceFillsTagsDropsClosingTagsAndKeepsUnknownOnes()
		{
			// Each <xN> takes the Nth argument, and the closing tag </x1> is removed.
			Assert.Equal("A and B.", TextUtil.Replace("<x0> and <x1></x1>.", "A", "B"));
			// A shorter overload empties the later slots, so nothing leaks from the call above.
			Assert.Equal("A-", TextUtil.Replace("<x0>-<x1>", "A"));
			// The unknown tag <y> and the unclosed <x0 both stay as written.
			Assert.Equal("<y> <x0", TextUtil.Replace("<y> <x0", "A"));
			// Slot 2 stays set, so a later Replace without arguments still fills <x2> with C.
			TextUtil.SetReplaceWord(2, "C");
			Assert.Equal("[C]", TextUtil.Replace("[<x2>]"));
			// An unpaired surrogate half turns into the fallback character.
			Assert.Equal("a?", TextUtil.Replace("<x0>", "a\uD83D"));
		}

		[Fact]
		public void PlaceNameFillsTheFloorOnlyWhenThereIsOne()
		{
			// Entry 10 holds a floor tag and entry 11 does not.
			var names = Messages("10\t<x0>F Tower\n11\tTown");
			Assert.Equal("3F Tower", TextUtil.GetPlaceName(10, 3, names));
			// Floor 0 gives the bare name of entry 11.
			Assert.Equal("Town", TextUtil.GetPlaceName(new MapData { nameId = 11, floor = 0 }, names));
		}

		[Fact]
		public void TimeTextsPadAndDatesNameTodayYesterdayAndThisYear()
		{
			Assert.Equal("2024/03/07", TextUtil.GetTimeStringYMD(2024, 3, 7));
			Assert.Equal("09:05", TextUtil.GetTimeStringHM(9, 5));
			// Values are padded to two digits, and minutes above 59 are printed as given: 75:07.
			Assert.Equal("75:07", TextUtil.GetTimeStringMS(75, 7));

			// Only the Monday and Friday weekday names are present.
			var field = Messages("1916\ttoday\n1917\tyesterday\n1918\t<x0>/<x1> <x2>\n1919\t<x0>/<x1>/<x2> <x3>\n1921\tMon\n1925\tFri");
			var now = new DateTime(2024, 3, 1, 10, 0, 0);
			Assert.Equal("today", TextUtil.GetDateString(now, new DateTime(2024, 3, 1, 23, 59, 0), field));
			Assert.Equal("yesterday", TextUtil.GetDateString(now.AddDays(1), now, field));
			// The day before the first of a month is not "yesterday" but a date of this year.
			Assert.Equal("2/29 ", TextUtil.GetDateString(now, new DateTime(2024, 2, 29), field));
			// 1 December 2023 was a Friday, and a year other than now's uses the form with the
			// year.
			Assert.Equal("2023/12/1 Fri", TextUtil.GetDateString(now, new DateTime(2023, 12, 1), field));
		}

		[Fact]
		public void DisplayNameByIndexCountsInFullWidthLetters()
		{
			// Letters count like spreadsheet columns: 26 is AA, 701 = 26 + 26 × 26 − 1 is ZZ, and
			// 702 starts the three-letter names.
			Assert.Equal("Ａ", TextUtil.CreateDisplayNameByIndex(0));
			Assert.Equal("Ｚ", TextUtil.CreateDisplayNameByIndex(25));
			Assert.Equal("ＡＡ", TextUtil.CreateDisplayNameByIndex(26));
			Assert.Equal("ＡＺ", TextUtil.CreateDisplayNameByIndex(51));
			Assert.Equal("ＺＺ", TextUtil.CreateDisplayNameByIndex(701));
			Assert.Equal("ＡＡＡ", TextUtil.CreateDisplayNameByIndex(702));
		}

		[Fact]
		public void ChatCommandsAreRecognisedByTheirPrefix()
		{
			// Emotions come from the shipped table's command column and must match exactly.
			Assert.Equal(2, TextUtil.TextCommandAnalysisForEmotion("/wave", GlobalData.masterEmotionData).id);
			Assert.Null(TextUtil.TextCommandAnalysisForEmotion("/wave now", GlobalData.masterEmotionData));
			Assert.Null(TextUtil.TextCommandAnalysisForEmotion("wave", GlobalData.masterEmotionData));

			Assert.Equal(2, TextUtil.TextCommandAnalysisForStamp("/stamp2", GlobalData.masterStampData).id);
			Assert.Null(TextUtil.TextCommandAnalysisForStamp("/stampX", GlobalData.masterStampData));

			int target;
			// The prefix alone makes it a command; a number that does not parse leaves the target
			// at 0.
			Assert.True(TextUtil.TextCommandAnalysisForActionEvent("/actioneventX", out target));
			Assert.Equal(0, target);
			Assert.True(TextUtil.TextCommandAnalysisForActionEvent("/actionevent12", out target));
			Assert.Equal(12, target);

			Assert.Equal(90f, TextUtil.TextCommandAnalysisForRotate("/rotation90"));
			// -1000 is returned when no angle follows the prefix.
			Assert.Equal(-1000f, TextUtil.TextCommandAnalysisForRotate("/rotationX"));
			Assert.Equal("", TextUtil.TextCommandAnalysisForPvPWin("/pvp_win"));
			// Without the leading slash the text is not a command and null comes back.
			Assert.Null(TextUtil.TextCommandAnalysisForPvPWin("pvp_win"));
			Assert.Equal(3, TextUtil.TextCommandAnalysisForFishingMotion("/fishingMotion3"));
			Assert.Equal(0, TextUtil.TextCommandAnalysisForMiningMotion("/miningMotionX"));
		}
	}
}
