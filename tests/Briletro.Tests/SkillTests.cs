/*
 * Checks skill-related logic in two ways. The first builds a save with card skills and an empty
 * deck, starts a field through FieldHarness and opens the skill menu. The others call
 * StatusSkill's learning and level-up rules, the SkillDeck packet round trip through NetworkWriter
 * and NetworkReader, CharacterJob's refetch flag, and the skill filter's group logic directly. The
 * constructor and Dispose reset the EngineLoop around every test, and a swapped
 * GlobalData.saveData is put back in finally.
 */
using System;
using System.Collections.Generic;
using Briletro;
using UnityEngine;
using Xunit;
using static Briletro.Tests.FieldHarness;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	[Collection("Engine")]
	public class SkillTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance per test, so this reset runs before each test.
		/// </summary>
		public SkillTests()
		{
			EngineLoop.Reset();
			GameMainSingleton.UseInactive();
		}

		public void Dispose()
		{
			EngineLoop.Reset();
		}

		[Fact]
		public void SkillMenuOpensFromTheFieldOnThePlayersDeckAndHeldCards()
		{
			SaveData keep = GlobalData.saveData;
			try
			{
				var cards = new List<HaveSkillPacket>();
				// Up to six card-type skills from the master data become the player's held skills,
				// each at level 1.
				foreach (SkillData skill in GlobalData.masterDatas.masterSkillData.records)
				{
					if (skill.type == SkillData.SkillDataType.CARD && cards.Count < 6)
					{
						cards.Add(new HaveSkillPacket { skillId = skill.id, skillLevel = 1 });
					}
				}
				var save = new SaveData();
				var player = new CharacterData { id = 1 };
				save.characterDatas.Add(player);
				save.playerId = 1;
				player.status.statusSkill.FromPacket(cards.ToArray());
				// One deck with an empty name and eight slots, all holding id 0.
				player.status.statusSkill.skillDecks = new[] { new SkillDeck { deckName = "", skillIds = new int[8] } };
				// The field reads the player from the global save; it is restored in finally
				// because other tests share GlobalData.
				GlobalData.saveData = save;

				FieldMain field = NewField(new FieldContext { sendBuffer = new NetworkCommandBuffer(null) }, null);
				Action frame = () => Frame(field);
				frame();

				// The transition returns true when accepted, but the mode takes frames to set up:
				// after five frames the state and both lists are in place.
				Assert.True(field.sceneDirector.TransitionSkillMenuMode());
				for (int i = 0; i < 5; i++) frame();
				Assert.Equal(FieldState.SkillMenuMode, field.GetState());
				Assert.NotNull(Find("HaveSkillList"));
				Assert.NotNull(Find("SkillDeckList"));
			}
			finally
			{
				GlobalData.saveData = keep;
			}
		}

		[Fact]
		public void LearningIsOnceLevelUpIsInPlaceAndTheDeckComesFromItsPacket()
		{
			var status = new StatusSkill();
			// The packet gives skill 7 at level 2.
			status.FromPacket(new[] { new HaveSkillPacket { skillId = 7, skillLevel = 2 } });
			Assert.Equal(LearnSkillResult.Success, status.LearnSkillId(9));
			// A skill already held returns CompletedSkill even when a higher level is asked for,
			// and its level stays at 2.
			Assert.Equal(LearnSkillResult.CompletedSkill, status.LearnSkillId(7, 5));
			Assert.Equal(2, status.GetSkill(7).level);
			// SkillLevelUp adds to the held level, 2 + 1 = 3, and returns false for skill 8, which
			// is not held.
			Assert.True(status.SkillLevelUp(7, 1));
			Assert.Equal(3, status.GetSkill(7).level);
			Assert.False(status.SkillLevelUp(8, 1));

			// The buffer starts at 4 bytes, smaller than the packet written into it.
			var buffer = new ByteBuffer(4);
			new NetworkWriter(buffer).WriteParameterPacket(new SkillDeckPacket { name = "デッキ1", autoSkillId = 9, skillIds = new[] { 7, 9, 0 } });
			// Only the bytes up to GetPosition are copied, since GetBuffer can be longer than what
			// was written.
			var bytes = new byte[buffer.GetPosition()];
			Array.Copy(buffer.GetBuffer(), bytes, bytes.Length);
			var deck = new SkillDeck();
			deck.FromPacket(new NetworkReader(bytes).ReadParameterPacket<SkillDeckPacket>());
			Assert.Equal("デッキ1", deck.deckName);
			Assert.Equal(9, deck.autoSkillId);
			// Zero ids come back unchanged in their slots.
			Assert.Equal(new[] { 7, 9, 0 }, deck.skillIds);
		}
	
		[Fact]
		public void JobListReplyClearsTheRefetchFlagTheMenusWaitOn()
		{
			// The skill and job weapon menus fetch the jobs while the flag is up and wait until the
			// reply has been read.
			var jobs = new CharacterJob();
			// A new CharacterJob starts with the flag up, which makes the menus fetch the job
			// list.
			Assert.True(jobs.updateJobList);
			// Reading the reply lowers the flag and stores level 12 for job 3.
			jobs.FromPacket(new JobListEvent { JobList = new[] { new JobListParameter { JobId = 3, JobLv = 12 } } });
			Assert.False(jobs.updateJobList);
			Assert.Equal(12, jobs.GetJobStatus(3).jobLv);
		}

		[Fact]
		public void SkillFilterKeepsASkillOnlyWhenEachSelectedGroupHasAMatch()
		{
			var skill = new SkillData();
			var rank2 = new SortFilterTypeData((int)LegacyUISortFilterSkill.SkillFilterType.JobRank2, (int)LegacyUISortFilterSkill.FilterGroup.JobRank, "");
			var rank3 = new SortFilterTypeData((int)LegacyUISortFilterSkill.SkillFilterType.JobRank3, (int)LegacyUISortFilterSkill.FilterGroup.JobRank, "");
			var usable = new SortFilterTypeData((int)LegacyUISortFilterSkill.SkillFilterType.Usable, (int)LegacyUISortFilterSkill.FilterGroup.Usable, "");

			// True means the skill is dropped from the list; with nothing selected, nothing is
			// dropped. The cases below show the third argument checked against the rank filters
			// and the fourth against Usable.
			Assert.False(LegacyUISortFilterSkill.IsSkipSkillFilter(skill, 1, 1, false, null, new SortFilterTypeData[0]));
			// Entries of one group: any may match.
			Assert.False(LegacyUISortFilterSkill.IsSkipSkillFilter(skill, 1, 3, false, null, new[] { rank2, rank3 }));
			// Rank 1 matches neither rank2 nor rank3, so the skill is dropped even though usable
			// is true.
			Assert.True(LegacyUISortFilterSkill.IsSkipSkillFilter(skill, 1, 1, true, null, new[] { rank2, rank3 }));
			// Groups: each must match.
			Assert.False(LegacyUISortFilterSkill.IsSkipSkillFilter(skill, 1, 2, true, null, new[] { rank2, usable }));
			// rank2 matches rank 2, but usable is false, so the Usable group fails and the skill
			// is dropped.
			Assert.True(LegacyUISortFilterSkill.IsSkipSkillFilter(skill, 1, 2, false, null, new[] { rank2, usable }));
		}
	}
}
